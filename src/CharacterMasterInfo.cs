/*
 * Holds a character's master data: growth targets and branch subjects, skill, thumbnail, reward
 * text and five message strings. GetMessageRandom and GetHelpMessage return one of the messages
 * with each backslash turned into a line break; GetHelpMessage throws for an index above 4.
 */
using UnityEngine;

//キャラクターマスター情報
public class CharacterMasterInfo {

	public CharacterMasterInfo() {		
	}

	//キャラクターの情報
	public uint id;

	//この子に成長する
	public uint next_id_1;

	//この子に成長する
	public uint next_id_2;

	//キャラクター分岐フラグ
	public byte is_branch;

	//次のキャラクターになるときの科目
	public uint next_character_subject_1;
	public uint next_character_subject_2;

	//次の革命レベル
	public uint next_revolution_level;

	//キャラクター
	//クイズ背景、BGM用
	public uint character_type;

	//スキル情報
	public uint skill_id;
	public uint skill_type;

	//科目
	public uint subject_type;

	//サムネイル画像
	public string thumbnail;

	//報酬表示用メッセージ
	public string get_message;

	//メッセージ
	public string message_1;
	public string message_2;
	public string message_3;
	public string message_4;
	public string message_5;


	//ステータスコメント
	private string status_comment;
	public string StatusComment
	{
		get {
			return status_comment;
		}
		
		set {
			status_comment = value;
		}
	}

	//ランダムでメッセージを返す
	//ゲーム中のヘルプ、ゲームオーバー、ゲームクリアに使います
	public string GetMessageRandom(){
		// Random.Range with int arguments excludes the upper bound, so rand is 0 to 4 and any of
		// the five messages can be picked; a null message among them makes Replace throw.
		int rand = 0;

		//配列に入れて
		string[] messages = new string[]{ message_1, message_2, message_3, message_4, message_5 };

		//ランダムで選んで
		rand = Random.Range(0, messages.Length);

		//改行用の処理を行ってから返す
		return messages[rand].Replace("\\","\n");
	}

	//インデックス指定でメッセージを返す（キャラクターの力を借りる時に使用してるメッセージ）
	public string GetHelpMessage( uint index ){

		//配列に入れて
		string[] messages = new string[] { message_1, message_2, message_3, message_4, message_5 };
		
		//改行用の処理を行ってから返す
		return messages[index].Replace("\\","\n");
	}
}
