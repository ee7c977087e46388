/*
 * Holds one quiz selection as four ints: character type, quiz category, sub-category and
 * difficulty. All start at 0 and are stored and returned exactly as given, with no range checks,
 * either all at once or one at a time.
 */
using UnityEngine;

public class CategorySelectInfo {

	//キャラクター種類
	public int				character_type;
	
	//クイズカテゴリ
	public int				quiz_category;
	
	//サブクイズカテゴリ
	public int				quiz_sel_category;
	
	//クイズ難易度
	public int				difficult;
	


	//コンストラクタ
	public CategorySelectInfo()
	{
		character_type		= 0;
		quiz_category		= 0;
		quiz_sel_category	= 0;
		difficult			= 0;
	}



	//選択したカテゴリを設定
	public void SetCategoryInfo( int in_character_type , int in_quiz_category , int in_quiz_sel_category , int in_difficult )
	{
		// Overwrites all four fields together, so changing only one of them goes through the
		// single setters below.
		character_type	= in_character_type;
		quiz_category	= in_quiz_category;
		quiz_sel_category	= in_quiz_sel_category;
		difficult		= in_difficult;
	}

	//キャラクター種類を取得
	public int GetCharacterType()
	{
		return character_type;
	}
	
	//クイズ種類を取得
	public int GetQuizCategory()
	{
		return quiz_category;
	}
	
	//おまけクイズ種類を取得
	public int GetQuizSelCategory()
	{
		return quiz_sel_category;
	}
	
	//難易度を取得
	public int GetDifficult()
	{
		return difficult;
	}
	


	public void SetCharacterType( int in_character_type )
	{
		character_type = in_character_type;
	}
	
	public void SetQuizCategory( int in_quiz_category )
	{
		quiz_category = in_quiz_category;
	}
	
	public void SetQuizSelCategory( int in_quiz_sel_category )
	{
		quiz_sel_category = in_quiz_sel_category;
	}
	
	public void SetDifficult( int in_difficult )
	{
		difficult = in_difficult;
	}


}
