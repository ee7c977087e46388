/*
 * Wraps four save slots in one BinaryFormatter-serialized object stored under the single key
 * "slot".
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// ゲーム進行状況を保存するデータ
/// </summary>
[Serializable()]
public class SaveData : ISerializable
{
	/// <summary>
	/// セーブデータスロット
	/// </summary>
	public SaveDataSlot[] slot;
	
    public SaveData()
	{
		// 各配列数を指定
		slot = new SaveDataSlot[4];
		
		// 各配列要素の実体を生成
		for(int i = 0; i < slot.Length; i++)
		{
			// Each slot is built with its constructor, which applies default character data, so no
			// element starts null.
			slot[i] = new SaveDataSlot();
		}
	}
	
    public SaveData(SerializationInfo info , StreamingContext ctx )
    {
        slot = (SaveDataSlot[])info.GetValue("slot",typeof(SaveDataSlot[]));
    }
	
    public void GetObjectData( SerializationInfo info , StreamingContext ctx )
    {
        info.AddValue( "slot" , slot );
    }
}
