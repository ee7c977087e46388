
/// <summary>
/// データ受け渡し用のキー（CallBackFuncの別名でのみ使う）
/// </summary>
public class Data
{
	public enum Key
	{
	}
}
