/*
 * Applies a finished quiz result to the saved character. The constructor computes experience from
 * the result's points and bonus ratios, adds it to the subject played, checks whether the
 * character can revolve into another, and saves the character and config data. The scene then
 * reads IsRevolution, IsLastRevolution and GetRevolutionCharacterId. Building an instance saves at
 * once, and GameController.sel_info must already hold the round's selection.
 */
using UnityEngine;

public class QuizResultController : ControllerBase
{

	//クイズ結果情報
	public QuizResultInfo result_info;

	//レベルアップ回数
	public uint level_up_count;

	//ユーザーのキャラクター情報
	public CharacterInfo character_info;

	//コンフィグファイル
	public ConfigData configData;

	//タイムを測るタイマー
	public float timer;

	//現在のシーン
	public byte crt_sceane;

	//シーンの初期化フラグ
	public bool scene_init_flg;

	//革命できるかどうか
	public bool is_revolution;

	//最終革命したかどうか
	public bool is_last_revolution;

	//次に革命するキャラクターのID
	public uint rev_character_id;

	//ゲーム情報
	public CategorySelectInfo select_info;

	// Constructor
	public QuizResultController( QuizResultInfo result_info) {

		//ゲームコントローラーから情報をセットする
		this.result_info = result_info;
		this.select_info = GameController.sel_info;

		//キャラクターの情報を取得する
		character_info = SaveDataManager.LoadSaveDataSlot(0).c_info;

		//設定情報を一旦ゲットしてゲットしてくる
		configData = GetConfigData();

		//レベルアップ回数
		level_up_count = 0;

		//開始時間
		timer = 0.0f;

		//現在シーン
		crt_sceane = 0;

		//シーン初期化
		scene_init_flg = false;

		//革命フラグ
		is_revolution = false;
		rev_character_id = 0;

		//キャラクターレベル上げ処理
		CharacterLevelUp ();

		return;
	}

	//キャラクターのレベル上げ処理
	public void CharacterLevelUp()
	{
		uint before_id;
		uint subject;
		uint subject_after_level;
		float after_value;
		
		//取得ポイント計算
		after_value = Mathf.Floor(CalcGetExpPoint());
		
		//ゲーム選択したカテゴリ
		subject = (uint)select_info.GetQuizCategory();
		
		//一応０初期化
		subject_after_level = 0;
		// Kept so the id can be put back when the final revolution is reached below.
		before_id=character_info.id;
		
		//ポイントに＋した情報追加
		level_up_count = CharacterLogic.AddExp( ref character_info, subject, after_value );
		// Once the last revolution is saved, experience still accrues but no further revolution or
		// config change happens.
		if (GetIsLastRevolution()) {
			//最終進化が完了している場合はレベルを上げて保存して終了する
			SaveCharacterInfo(character_info);
			return;
		}

		//科目レベルを取得する
		subject_after_level = CharacterLogic.GetSubjectLevelBySubjectNumber( character_info, subject );
		
		//革命可能かチェック
		rev_character_id=CharacterLogic.CanRevolution( character_info, subject_after_level, subject );
		// CanRevolution returns 0 when there is no target, so any non-zero id means a revolution.
		is_revolution = (rev_character_id > 0 )? true:false;
		
		//革命キャラクターがいれば革命
		if( is_revolution ){
			
			//スキルを入手
			CharacterLogic.Revolution( ref character_info, rev_character_id);
			
			//配列に変更　trueで渡す
			configData.SetCharacterGetInfo(rev_character_id,true);
			
			//レベルアップしたのでレベルアップ情報を更新
			configData.UpdateDifficultLevel(CharacterLogic.GetDifficultLevel(subject_after_level));
			
			//configファイルを上書き保存
			SaveConfigData(configData);
		}
		
		//上限に達していたら下の処理
		if (is_revolution && CharacterLogic.MAX_LEVEL <= subject_after_level) {
			
			//革命をさせない
			is_revolution = false;
			
			//最終進化は完了した
			this.is_last_revolution = true;

			//最後のキャラクター以外は取れないようにする
			character_info.id = before_id;
			
			//最終進化したか判定を上書きする
			SaveIsLastRevolution(true);
			
			// By this point the revolution and the config save have already run. At the maximum
			// level the new character is recorded as obtained in config, while the saved character
			// gets its previous id back.
			Debug.Log("本番:進化上限です");
		}
		
		//キャラクター情報をセーブデータへ保存	
		SaveCharacterInfo(character_info);
	}

	//【経験値計算】※クイズを消化したあとに呼ばないとねぇ
	public float CalcGetExpPoint(){
		// total_ratio starts at 1 and each bonus earned is added, not multiplied; with ratios of
		// 0.5 and 0.2 both earned it becomes 1.7.
		float total_ratio = 1;
		float ret_exp_point = 0.0f;
		
		//クイズに失敗した場合は実数を返して終わり
		if ( !result_info.IsSuccess) {
			// A failed round gives the raw points with no difficulty or bonus ratios;
			// CharacterLevelUp then floors them.
			return result_info.point;
		}
		
		//クイズ終了時の時点でポイントx難易度ボーナス
		ret_exp_point = ( result_info.Point * GetDifficultBonus() );
		
		//パーフェクト
		if( result_info.IsPerfect ){
			total_ratio += QuizResultDefine.PERFECT_BONUS_RATIO;
		}
		
		//スキル未使用
		if( result_info.IsUnusedSkill ){
			total_ratio += QuizResultDefine.UNUSED_SKILL_BONUS_RATIO;
		}
		
		//全問正解
		if( result_info.IsFullSuccess ){
			total_ratio += QuizResultDefine.FULL_SUCCESS_BONUS_RATIO;
		}
		
		//パーフェクト、スキル未使用、全問正解が重複した時の倍数　基本　１
		ret_exp_point *= total_ratio;
		
		// With 80 points, a difficulty bonus of 1.5 and only a perfect ratio of 0.5, the result is
		// 80 × 1.5 × 1.5 = 180.
		return ret_exp_point;
	}
	
	//パーフェクトボーナス倍率
	public float GetPerfectBonus(){
		
		// Each of these three getters returns 1 plus one bonus ratio, or 1 unless the round was
		// also cleared; CalcGetExpPoint does not use them.
		float perfect_ratio_point = 1.0f;

		//クリアしなければ１で返す
		if( result_info.IsPerfect && result_info.IsSuccess ){
			return perfect_ratio_point + QuizResultDefine.PERFECT_BONUS_RATIO;
		}

		//パーフェクトじゃないなら１で返す
		return perfect_ratio_point;
	}
	
	//未使用スキルボーナス倍率
	public float GetUnUsedSkillBonus(){
		
		float unused_skill_ratio = 1.0f;

		//クリアしなければ１で返す
		if( result_info.IsUnusedSkill && result_info.IsSuccess ){
			return unused_skill_ratio + QuizResultDefine.UNUSED_SKILL_BONUS_RATIO;
		}

		//クリアしていないなら１で返す
		return unused_skill_ratio;
	}
	
	//全問正解ボーナス倍率
	public float GetFullSuccessBonus(){
		
		float full_success_ratio = 1.0f;
		
		//クリアしなければ１で返す
		if( result_info.IsFullSuccess && result_info.IsSuccess ){
			return full_success_ratio + QuizResultDefine.FULL_SUCCESS_BONUS_RATIO;
		}
	
		//クリアしていないなら１で返す
		return full_success_ratio;
	}
	
	//難易度ボーナスの倍率
	public float GetDifficultBonus(){
		
		//クリアしてなければ１で返す
		if ( !result_info.IsSuccess ) {
			// Otherwise the ratio comes from GameController.sel_info, which is the same object as
			// select_info unless it was replaced after construction.
			return 1.0f;
		}
		
		//クリアしていたらクイズ形式と難易度で倍率を返す
		return QuizResultDefine.GetDifficultBonus ((uint)GameController.sel_info.quiz_sel_category, (uint)GameController.sel_info.difficult);
	}
	
	public bool IsRevolution(){
		return is_revolution;
	}

	public bool IsLastRevolution(){
		// True only in the round that reaches the final revolution; if it was already complete
		// before, this stays false.
		return is_last_revolution;
	}
	
	public uint GetRevolutionCharacterId(){
		return rev_character_id;
	}
}
