/*
 * Loads character rows from a comma-separated text asset into a static array and answers lookups
 * by id. InitCharacterMaster must run first: it creates the array's slots and then fills them
 * through CreateCharacterMaster. The lookup and message methods then read that same shared array.
 */
using UnityEngine;
using System;


public class CharacterMaster
{

    private const string DataName = "CharacterMaster";
    /// <summary>
    /// Shared by every caller; null until InitCharacterMaster runs.
    /// </summary>
    public static CharacterMasterInfo[] m_character;



    public CharacterMaster()
    {
    }


    /// <summary>
    /// The class has no instance fields, so this single instance holds no data; all state lives in
    /// the statics.
    /// </summary>
    private static CharacterMaster c_master = new CharacterMaster();

    public static void InitCharacterMaster()
    {

        int i = 0;
        // Seventeen slots; line i of the data fills slot i, so the data must not have more lines
        // than this.
        m_character = new CharacterMasterInfo[17];
        for (i = 0; i < m_character.Length; i++)
        {
            m_character[i] = new CharacterMasterInfo();
        }
        CreateCharacterMaster();

    }
    //マスターファイルからキャラクター数値を読み取るメソッド
    public static void CreateCharacterMaster()
    {
        //データファイルを読み込む
        //ファイルを読む
        ResourcesCommon.RootDir = "NotAssetBundle/";
        TextAsset DataFile = ResourcesCommon.LoadTextAsset(DataName);
        string[] line = DataFile.text.Split('\n');

        //m_character配列にキャラクター数値を代入する
        for (int i = 0; i < line.Length; i++)
        {
            // Each line needs at least 19 comma-separated fields, indices 0 to 18; the numeric
            // fields go through Parse, which throws on text that is not a number.
            string[] item = line[i].Split(',');
            m_character[i].id = uint.Parse(item[0]);
            m_character[i].next_id_1 = uint.Parse(item[1]);
            m_character[i].next_id_2 = uint.Parse(item[2]);
            m_character[i].is_branch = byte.Parse(item[3]);
            m_character[i].next_character_subject_1 = uint.Parse(item[4]);
            m_character[i].next_character_subject_2 = uint.Parse(item[5]);
            m_character[i].next_revolution_level = uint.Parse(item[6]);
            m_character[i].character_type = uint.Parse(item[7]);
            m_character[i].skill_id = uint.Parse(item[8]);
            m_character[i].skill_type = uint.Parse(item[9]);
            m_character[i].subject_type = uint.Parse(item[10]);
            m_character[i].thumbnail = item[11];
            m_character[i].get_message = item[12];
            m_character[i].message_1 = item[13];
            m_character[i].message_2 = item[14];
            m_character[i].message_3 = item[15];
            m_character[i].message_4 = item[16];
            m_character[i].message_5 = item[17];
            // A backslash in the data marks a line break, so a\b becomes a, a newline, then b.
            m_character[i].StatusComment = item[18].Replace("\\", "\n");
        }
    }


    public static CharacterMasterInfo GetCharacterMasterById(uint id)
    {
        // For a uint this only catches 0, and it only logs; the search still runs and returns null
        // when nothing matches.
        if (id <= 0)
        {
            Debug.Log("指定したIDが0以下でした");
        }
        int i;
        for (i = 0; i < m_character.Length; i++)
        {
            if (m_character[i].id == id)
            {
                return m_character[i];
            }
        }
        return null;
    }

	public static CharacterMaster GetInstance()
	{

		return c_master;

	}
    


    //キャラメッセージをランダム取得するメソッドのキャラID指定版
    public static string GetCharacterMessageRandomById(uint id)
    {
        if (id <= 0)
        {
            Debug.Log("GetCharacterMessageRandomById:指定したIDが0以下でした");
        }
        // Ids start at 1 and the master holds them in order, so id 1 is index 0.
        return m_character[id - 1].GetMessageRandom();
    }

    //キャラメッセージをヘルプ画面から取得するメソッドのキャラID指定版
    public static string GetCharacterHelpMessage(uint id, uint index)
    {
        if (id <= 0)
        {
            Debug.Log("GetCharacterHelpMessage:指定したIDが0以下でした");
        }
        int i;
        // Same linear search by id as GetCharacterMasterById; index goes unchanged to the matched
        // row, and an unknown id gives null.
        for (i = 0; i < m_character.Length; i++)
        {
            if (m_character[i].id == id)
            {
                return m_character[i].GetHelpMessage(index);
            }
        }
        return null;
    }

}
