/*
 * Runs a scripted tutorial that spans several scenes, kept as a static queue of TutorialElement
 * steps whose head, index 0, is the step on screen. CreateList seeds the home-screen steps. The
 * Add* methods append later segments as play reaches them, and several of them also drop the stale
 * head. Each frame a caller invokes CheckTutorial: on an accepted mouse release it calls
 * DestroyWindow, then NextTutorial to pop the head, then CreateTutorialObject to build the
 * dialogue window and pointer arrow for the new head. IsEnd marks that the queue has run down to
 * its last step, and Finish records completion in the saved config.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// チュートリアルの進行を管理するクラス
/// </summary>
public class TutorialManager
{
    /// <summary>
    /// Ordered queue of steps. Index 0 is the current step: NextTutorial pops from the front and
    /// the Add* methods append at the back. It is only ever allocated in the private constructor,
    /// which runs from the Instance initialiser before any static member can be used.
    /// </summary>
    private static List<TutorialElement>		tutorial_list;
    /// <summary>
    /// Set to true once NextTutorial finds at most one step left. CheckTutorial then returns true
    /// at once without waiting for a touch, and each Add* method sets it back to false.
    /// </summary>
    private static bool is_end;
    

	// 矢印の向きのEnum
	enum ARROW_DIR
	{
		/// <summary>
		/// Degree values for the Z-axis Euler rotation that CreateTutorialObject applies to the
		/// pointer arrow. The halved expressions are constant-folded, so RIGHT_DOWN is 45 and
		/// LEFT_UP is 225.
		/// </summary>
		DOWN   = 0,		// 下
		RIGHT  = 90,	// 右90
		UP     = 180,	// 上
		LEFT   = 270,	// 左270
		RIGHT_DOWN  = 90 / 2,
		RIGHT_UP   = 125,
		LEFT_UP  = (270 + 180) / 2,
		LEFT_DOWN = 315
	};
	
    
    // singletonパターン
    private TutorialManager() {
        // Runs from the static initialiser of Instance, which comes before NAME_LIST in the text,
        // so NAME_LIST is still null here and this constructor must not read it.
        IsEnd = false;

        // The list has to exist before CreateList runs, because CreateList's first step is Clear
        // on it.
        tutorial_list = new List<TutorialElement>();

		// 初期化処理
		CreateList();
    }
    /// <summary>
    /// Static field initialisers run in textual order, so this line is what allocates tutorial_list
    /// and seeds the home segment before any static method touches the queue.
    /// </summary>
    private static TutorialManager Instance = new TutorialManager();

    // キャラクターの名前
    private static string[] NAME_LIST = {
        "ハインツ",		// 自分
        "ダッタン",		// 妖精
        "女の子",		// 女の子

		""
    };

    public static bool IsEnd {
        get { return is_end; }
        set { is_end = value;}
    }
    
	// 初期化
	public static void Init() {
        // Restarts from the home-screen segment. Because CreateList clears first, calling this
        // repeatedly never duplicates steps.
        IsEnd = false;
		CreateList();
	}
	
    // インスタンスを返す
    public static TutorialManager GetInstance()
    {
        return Instance;
    }

	// チュートリアルリスト作成
	public static void CreateList(){
		// Clearing makes the list exactly the home segment, whatever segments were appended or
		// popped before.
		tutorial_list.Clear();
        IsEnd = false;

        // In these entries the first argument is either the token "null" or a space-separated list
        // of names, the form IsMatchTouchObject splits on spaces. The byte 0, 1 or 2 is the kind
        // of value CreateTutorialObject uses as FaceId to pick the speaker name and face icon.
        // This first step starts the window at x -7.0, so the move in CreateTutorialObject slides
        // it in to x 0.
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "まずは\nこの娘の名前を\n決めてほしいんだ",
            "Home",
            new Vector2(-7.0f, -2.2f),
            false,
            new Vector2(0.3f, -0.5f),
            (short)210
        ));
        // From here on the window position is already at x 0, so the slide to x 0 in
        // CreateTutorialObject produces no visible movement for these steps.
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)0,
            "そうだなあ……\nマリオネットから取って、\nマリンってのはどうだ？",
            "Home",
            new Vector2(0.0f, -2.2f),
            false,
            new Vector2(0.3f, -0.5f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "安直だ！？",
            "Home",
            new Vector2(0.0f, -2.2f),
            false,
            new Vector2(0.3f, -0.5f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)2,
            "マリン、マリン、マリーン！",
            "Home",
            new Vector2(0.0f, -2.2f),
            false,
            new Vector2(0.3f, -0.5f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)0,
            "本人は喜んでるみたいだぞ",
            "Home",
            new Vector2(0.0f, -2.2f),
            false,
            new Vector2(0.3f, -0.5f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "うーん……じゃあいいか……。\nお祖父様に聞いていたのと\n同じ展開だよ。",
            "Home",
            new Vector2(0.0f, -2.2f),
            false,
            new Vector2(0.3f, -0.5f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "人間ってほんとにもう……",
            "Home",
            new Vector2(0.0f, -2.2f),
            false,
            new Vector2(0.3f, -0.5f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)0,
            "ほれほれ、説明するんだろ？",
            "Home",
            new Vector2(0.0f, -2.2f),
            false,
            new Vector2(0.3f, -0.5f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "くっ……それじゃあ、\nマリン様を育てる方法を\n説明するからね。",
            "Home",
            new Vector2(0.0f, -2.2f),
            false,
            new Vector2(0.3f, -0.5f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "マリン様の成長は\n全てこのスフィアが\n集中管理してるんだ",
            "Home",
            new Vector2(0.0f, -2.2f),
            true,
            new Vector2(-1.0f, 2.7f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)0,
            "すごい魔力が\n詰まってるみたいだな",
            "Home",
            new Vector2(0.0f, -2.2f),
            false,
            new Vector2(0.3f, -0.5f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "わかるんだ？\nさすが元宮廷魔導師だね",
            "Home",
            new Vector2(0.0f, -2.2f),
            false,
            new Vector2(-1.0f, 2.7f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)0,
            "あれ？\nそんな説明したっけ？",
            "Home",
            new Vector2(0.0f, -2.2f),
            false,
            new Vector2(0.3f, -0.5f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "エエト……とにかく、\nキミにはマリン様にクイズ形式\nで教育を施してもらうよ",
            "Home",
            new Vector2(0.0f, -2.2f),
            false,
            new Vector2(-1.0f, 2.7f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "キミには、\nマリン様にクイズ形式で\n教育を施してもらうよ。",
            "Home",
            new Vector2(0.0f, -2.2f),
            false,
            new Vector2(-1.0f, 2.7f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)0,
            "何をごまかし……まあいい。\nクイズなんて俺には出せないぞ",
            "Home",
            new Vector2(0.0f, -2.2f),
            false,
            new Vector2(0.3f, -0.5f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "大丈夫！\nスフィアがこの魔法の本から",
            "Home",
            new Vector2(0.0f, -2.2f),
            false,
            new Vector2(-1.0f, 2.7f),
            (short)210
        ));
		tutorial_list.Add(new TutorialElement(
		    "null",
		    (byte)1,
		    "問題を読み込んで\n出題してくれるんだ。",
		    "Home",
		    new Vector2(0.0f, -2.2f),
		    false,
		    new Vector2(-1.0f, 2.7f),
		    (short)210
		));
		tutorial_list.Add(new TutorialElement(
		    "null",
		    (byte)1,
		    "キミはマリン様と一緒に\n考えてくれればいいだけだよ。",
		    "Home",
		    new Vector2(0.0f, -2.2f),
		    false,
		    new Vector2(-1.0f, 2.7f),
		    (short)210
		));
		// This step lists "album" instead of "null", so IsMatchTouchObject advances only when the
		// released touch lands on an object reported under that name, and CheckTutorial then
		// returns true for it.
		tutorial_list.Add(new TutorialElement(
		    "album",
		    (byte)1,
		    "じゃあ早速、\n魔法の本をタッチしてみて",
		    "Home",
		    new Vector2(-7.0f, -2.2f),
		    true,
		    new Vector2(-0.4f, -0.5f),
		    (short)210
		));
		tutorial_list.Add(new TutorialElement(
		    "null",
		    (byte)1,
		    "ここにあるオブジェクトは、\n１回触ると説明が出るから\n色々触ってみてね。",
		    "Home",
		    new Vector2(0.0f, -2.2f),
		    false,
		    new Vector2(0.3f, -0.5f),
		    (short)210
		));
		tutorial_list.Add(new TutorialElement(
		    "null",
		    (byte)1,
		    "同じものを\nもう一回タッチしたら、\n画面が変わるよ。",
		    "Home",
		    new Vector2(0.0f, -2.2f),
		    false,
		    new Vector2(0.3f, -0.5f),
		    (short)210
		));
		tutorial_list.Add(new TutorialElement(
		    "album",
		    (byte)1,
		    "今回は魔法の本を\nもう一回タッチしてみよう",
		    "Home",
		    new Vector2(0.0f, -2.2f),
		    true,
		    new Vector2(-0.4f, -0.5f),
		    (short)210
		));
        
	}

    // チュートリアル一覧に追加
    public static void AddQuizSelectTutorial()
    {

        tutorial_list.Add(new TutorialElement(
        "null",
            (byte)1,
        "ジャンルと難易度を選ぶだけで\nあとはスフィアと魔法の本が\n全てやってくれるよ。",
        "QuizSelect",
        new Vector2(-7.0f, 3.0f),
        false,
        new Vector2(2.3f, -2.0f),
        (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "正解したジャンルによって、\nマリン様の成長ルートが\n決まるんだ。",
            "QuizSelect",
            new Vector2(0.0f, 3.0f),
            false,
            new Vector2(2.3f, -2.0f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "ある程度成長すると\n成長ルートが決まって\nしまうから慎重に選んでね。",
            "QuizSelect",
            new Vector2(0.0f, 3.0f),
            false,
            new Vector2(2.3f, -2.0f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "特に最初の問題はとっても\n重要だよ！",
            "QuizSelect",
            new Vector2(0.0f, 3.0f),
            false,
            new Vector2(2.3f, -2.0f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "マリン様がどう育つかは\nキミにかかっているんだからね",
            "QuizSelect",
            new Vector2(0.0f, 3.0f),
            false,
            new Vector2(2.3f, -2.0f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "まずはジャンルとクイズ形式\nを選んでね。",
            "QuizSelect",
            new Vector2(0.0f, 3.0f),
            false,
            new Vector2(2.3f, -2.0f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "今は○×クイズからしか\n選べないけど、",
            "QuizSelect",
            new Vector2(0.0f, 3.0f),
            false,
            new Vector2(2.3f, -2.0f),
            (short)210
        ));
		// Four names are accepted here: a release on any one of them, for example "1_3", is found
		// among the split tokens and advances the step. ARROW_DIR.RIGHT gives the arrow 90 degrees
		// of Z rotation.
		tutorial_list.Add(new TutorialElement(
		    "1_1 1_2 1_3 1_4",
		    (byte)1,
		    "マリン様が成長すれば\n他の種類も選べるように\nなるから頑張って！",
		    "QuizSelect",
		    new Vector2(0.0f, 3.0f),
		    true,
		    new Vector2(-0.75f, -2.0f),
		    (short)((int)ARROW_DIR.RIGHT)
		));
		tutorial_list.Add(new TutorialElement(
		    "null",
		    (byte)1,
		    "次は、\n問題の難易度を選択してね。",
		    "QuizSelect",
		    new Vector2(0.0f, 3.0f),
		    false,
		    new Vector2(1.25f, -4.0f),
		    (short)210
		));
		tutorial_list.Add(new TutorialElement(
		    "null",
		    (byte)1,
		    "最初は、\n『やさしい』が\n選択されてるよ。",
		    "QuizSelect",
		    new Vector2(0.0f, 3.0f),
		    false,
		    new Vector2(1.25f, -4.0f),
		    (short)210
		));
		tutorial_list.Add(new TutorialElement(
		    "null",
		    (byte)1,
		    "マリン様が成長すれば\n他の難易度も\n選べるようになるから、",
		    "QuizSelect",
		    new Vector2(0.0f, 3.0f),
		    false,
		    new Vector2(1.25f, -4.0f),
		    (short)210
		));
		tutorial_list.Add(new TutorialElement(
		    "null",
		    (byte)1,
		    "そしたら\nしおりをタッチしてみてね。",
		    "QuizSelect",
		    new Vector2(0.0f, 3.0f),
		    false,
		    new Vector2(1.25f, -4.0f),
		    (short)210
		));
		// DOWN is 0, so the arrow keeps its unrotated orientation while it points at the start
		// button.
		tutorial_list.Add(new TutorialElement(
		    "btm_stat_on",
		    (byte)1,
		    "今回は『やさしい』でやるので\nそのまま『始める！』ボタン\nをタッチだ",
		    "QuizSelect",
		    new Vector2(0.0f, 3.0f),
		    true,
		    new Vector2(0.0f, -1.75f),
		    (short)((int)ARROW_DIR.DOWN)
		));

        // バトル
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "いよいよクイズ開始だよ。\nマリン様と一緒に考えてね。\nこれが残り時間バーだよ。",
            "QuizGame",
            new Vector2(-7.0f, -3.0f),
            true,
            new Vector2(0.5f, -1.4f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
		    "問題が表示されたら、\n残り時間がなくなる前に\n回答ボタンをタッチしてね。",
            "QuizGame",
            new Vector2(-7.0f, 1.0f),
            false,
            new Vector2(0.5f, -1.2f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
		    "素早く回答するほど、\n高得点だよ！",
            "QuizGame",
            new Vector2(0.0f, 1.0f),
            true,
            new Vector2(-0.7f, -3.5f),
            (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
		    "それじゃあ、\nさっそく回答してみよう！",
            "QuizGame",
            new Vector2(0.0f, 1.0f),
            false,
            new Vector2(2.5f, 0.5f),
            (short)210
        ));



        // Removing index 0 after appending drops the step still sitting at the head, which
        // NextTutorial never pops when it is the last one. If the list was empty on entry, this
        // removes the first of the steps just added instead.
        tutorial_list.RemoveAt(0);

        // Clears the end flag so that CheckTutorial waits for touches again instead of returning
        // true at once.
        IsEnd = false;
    }

    // チュートリアル一覧に追加
    public static void AddSkillTutorial()
    {

        // バトル
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "はいストーップ！\n次はスキルを使ってみよう",
            "QuizGame",
			new Vector2(-7.0f, -2.0f),
            false,
            new Vector2(0.0f, 0.0f),
            (short)210
        ));
		tutorial_list.Add(new TutorialElement(
		    "null",
		    (byte)1,
		    "マリン様は\n１ゲーム中に１回だけ\nスキルを使えるんだ",
		    "QuizGame",
			new Vector2(0.0f, -2.0f),
		    false,
		    new Vector2(0.0f, 0.0f),
		    (short)210
		));
		tutorial_list.Add(new TutorialElement(
		    "null",
		    (byte)1,
		    "この石が光っているのが\nスキルを使える印だよ",
		    "QuizGame",
		    new Vector2(0.0f, -2.0f),
		    true,
		    new Vector2(1.4f, 3.3f),
		    (short)210
		));
		// Only a release on the character touch object advances this step. ARROW_DIR.UP turns the
		// arrow 180 degrees.
		tutorial_list.Add(new TutorialElement(
		    "character_touch_object",
		    (byte)1,
		    "スキルを使うには、\nマリン様をタッチしてね！",
		    "QuizGame",
		    new Vector2(0.0f, -2.0f),
		    true,
		    new Vector2(2.5f, -0.27f),
		    (short)((int)ARROW_DIR.UP)
		));
        tutorial_list.Add(new TutorialElement(
            "btm_01",
            (byte)1,
            "「はい」を押すと\nスキルが発動するんだ！",
            "QuizGame",
            new Vector2(-7.0f, 2.5f),
            true,
            new Vector2(1.75f, -2.25f),
			(short)210
        ));
        

        // There is no RemoveAt here, so the step at the head when this is called stays current and
        // the five new steps follow it.
        IsEnd = false;

    }

    // チュートリアル一覧に追加
    public static void AddUsedSkillTutorial()
    {

        // バトル
		tutorial_list.Add(new TutorialElement(
		    "null",
		    (byte)1,
		    "残り時間の減少速度が\n下がったのがわかるかい？",
		    "QuizGame",
            new Vector2(-7.0f, 0.0f),
		    false,
		    new Vector2(0.0f, 0.0f),
		    (short)210
		));
		tutorial_list.Add(new TutorialElement(
		    "null",
		    (byte)1,
		    "残り時間の減少速度が\n下がったのがわかるかい？",
		    "QuizGame",
            new Vector2(-7.0f, 0.0f),
		    false,
		    new Vector2(0.0f, 0.0f),
		    (short)210
		));
		tutorial_list.Add(new TutorialElement(
		    "null",
		    (byte)1,
		    "スキルの効果については\nステータス画面で\n確認できるからね",
		    "QuizGame",
            new Vector2(0.0f, 0.0f),
		    false,
		    new Vector2(0.0f, 0.0f),
		    (short)210
		));
        tutorial_list.Add(new TutorialElement(
		    "null",
		    (byte)1,
		    "ホームに戻った時に、\nスフィアをタッチしてみよう！",
		    "QuizGame",
            new Vector2(0.0f, 0.0f),
		    false,
		    new Vector2(0.0f, 0.0f),
		    (short)210
		));
        tutorial_list.Add(new TutorialElement(
		    "null",
		    (byte)1,
		    "それじゃあ、\nこのままクイズを続けてみてね。",
		    "QuizGame",
            new Vector2(0.0f, 0.0f),
		    false,
		    new Vector2(0.0f, 0.0f),
		    (short)210
		));
        tutorial_list.Add(new TutorialElement(
		    "null",
		    (byte)1,
		    "クイズは１回５問だよ！",
		    "QuizGame",
            new Vector2(0.0f, 0.0f),
		    false,
		    new Vector2(0.0f, 0.0f),
		    (short)210
		));


		// Drops the head after appending, as AddQuizSelectTutorial does. The appended steps stay
		// queued behind whatever else remained.
		tutorial_list.RemoveAt(0);

        IsEnd = false;

    }

    // チュートリアル一覧に追加
    public static void AddGameResultTutorial()
    {

        // バトル
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "クイズに正解したとき、\nキラキラがスフィアに\n飛んでいったのが見えたかい？",
            "QuizGame",
            new Vector2(-7.0f, 0.0f),
            false,
            new Vector2(0.0f, 0.0f),
		    (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "あれは『妖精の粉』と言って、\nマリン様が知識を\n蓄えるのに反応して、",
            "QuizGame",
            new Vector2(0.0f, 0.0f),
            false,
            new Vector2(0.0f, 0.0f),
		    (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "スフィアが大気中から集めてくる\n不思議な粉なんだ。",
            "QuizGame",
            new Vector2(0.0f, 0.0f),
            false,
            new Vector2(0.0f, 0.0f),
		    (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "妖精の粉は\nスフィアのエネルギー源\nになるんだよ。",
            "QuizGame",
            new Vector2(0.0f, 0.0f),
            false,
            new Vector2(0.0f, 0.0f),
		    (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "だから、どんどん\nクイズに正解して、『妖精の粉』\nを集めてほしいんだ。",
            "QuizGame",
            new Vector2(0.0f, 0.0f),
            false,
            new Vector2(0.0f, 0.0f),
            (short)210
        ));


        // There is no RemoveAt here either: the current head is kept and the five steps follow it.
        IsEnd = false;

    }

    public static void AddResultTutorial()
    {
        // Removes before appending, so on an empty list this throws ArgumentOutOfRangeException.
        // With a single leftover step, the first QuizResult step becomes the head straight away.
        tutorial_list.RemoveAt(0);

        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "お疲れ様！\nここでは勉強の成果が\n見られるよ。",
            "QuizResult",
            new Vector2(-7.0f, 0.0f),
            false,
            new Vector2(0.0f, 0.0f),
		    (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "難易度の高い問題ほど\nたくさんの経験値が\nもらえるから頑張って！",
            "QuizResult",
            new Vector2(0.0f, 0.0f),
            false,
            new Vector2(0.0f, 0.0f),
		    (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "各種ボーナスもあるよ！",
            "QuizResult",
            new Vector2(0.0f, 0.0f),
            false,
            new Vector2(0.0f, 0.0f),
		    (short)210
        ));


        IsEnd = false;
    }



    // チュートリアル一覧に追加
    public static void AddRevolutionTutorial()
    {

        // Appended behind any steps already queued. The head is not removed, so these show only
        // after the earlier steps are popped.
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "やった！\nレベルアップだね！",
            "QuizResult",
            new Vector2(-7.0f, 0.0f),
            false,
            new Vector2(0.0f, 0.0f),
		    (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "マリン様が成長するよ！",
            "QuizResult",
            new Vector2(0.0f, 0.0f),
            false,
            new Vector2(0.0f, 0.0f),
		    (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "森の女王になるためには、\n知識に合わせてその器も\n成長しなければならないからね",
            "QuizResult",
            new Vector2(0.0f, 0.0f),
            false,
            new Vector2(0.0f, 0.0f),
		    (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "十分な知識を得たと\n女王の育成装置であるスフィア\nが判断したら、",
            "QuizResult",
            new Vector2(0.0f, 0.0f),
            false,
            new Vector2(0.0f, 0.0f),
		    (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "集めた妖精の粉を\nエネルギー源にして、\nマリン様を成長させるんだ！",
            "QuizResult",
            new Vector2(0.0f, 0.0f),
            false,
            new Vector2(0.0f, 0.0f),
		    (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)0,
            "森の女王って\nそんな風に成長するのか",
            "QuizResult",
            new Vector2(0.0f, 0.0f),
            false,
            new Vector2(0.0f, 0.0f),
		    (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "うん。\n３００年後にやってくる\n千年に１回の女王交代に向けて",
            "QuizResult",
            new Vector2(0.0f, 0.0f),
            false,
            new Vector2(0.0f, 0.0f),
		    (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "頑張って教育してね！",
            "QuizResult",
            new Vector2(0.0f, 0.0f),
            false,
            new Vector2(0.0f, 0.0f),
		    (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)0,
            "気の長い話だなおい！",
            "QuizResult",
            new Vector2(0.0f, 0.0f),
            false,
            new Vector2(0.0f, 0.0f),
		    (short)210
        ));
        tutorial_list.Add(new TutorialElement(
            "null",
            (byte)1,
            "さぁ、成長が始まるよ",
            "QuizResult",
            new Vector2(0.0f, 0.0f),
            false,
            new Vector2(0.0f, 0.0f),
		    (short)210
        ));


        IsEnd = false;
    }


	// 次のチュートリアル要素を取得する
	public TutorialElement GetNextTutorialElement(int step,string scene_name){
		TutorialElement te = new TutorialElement();

		// Indexes by absolute position in the queue as it is now. That position shifts by one at
		// every pop, so the same step number maps to a different element after NextTutorial. A
		// step outside 0 to Count-1 throws.
		te = tutorial_list[step];
		
		return te;
	}


	// チュートリアルの閉じる処理
	public static bool CheckTutorial(){
		// Read before NextTutorial pops, so te is the step being closed, and the final test below
		// is about that step rather than the next one. On an empty queue this indexing throws.
		TutorialElement te = GetMainTutorialElement ();
		// Once the queue has run out, every call returns true without needing a touch.
		if(IsEnd){
			return true;
		}
        // タッチオブジェクトの判定
        if (!IsMatchTouchObject()){
			// Either there was no mouse release this frame, or the release hit an object this step
			// doesn't accept. Nothing changes and the step stays on screen.
			return false;
		}

		// Must come before NextTutorial, because DestroyWindow reads the head and the queue length
		// to decide whether the window is kept for reuse.
		DestroyWindow ();

        // 次のチュートリアル取得
        if (NextTutorial())
        {
            // 次のチュートリアルがある場合は生成
            CreateTutorialObject();
        }

		// nullの時はブロックしない
		if (Common._IndexOf(Common.GetStringSplitBySepareter (te.TouchObjectName, ' '), "null") >= 0) {
			// A closed step that accepted any tap gives false, and one that required specific
			// objects gives true. For example, the "album" step gives true and the steps before it
			// give false.
			return false;
		}

		// 通すためにオブジェクト破棄
		return true;
	}

	// チュートリアルを参照する
	public static bool NextTutorial(){

		// With Count 2 the head is popped, leaving 1, and play continues. With Count 1 the last
		// step is kept at index 0 and IsEnd is set, which is why some Add* methods remove index 0
		// themselves. Count 0 also lands here.
		if (tutorial_list.Count - 1 <= 0) {
            IsEnd = true;
			return false;
		}

        IsEnd = false;

        Debug.Log("チュートリアルリスト数 : " + tutorial_list.Count);
        Debug.Log("word : " + tutorial_list[0].Word);

        // Popping the head makes the following step current.
        tutorial_list.RemoveAt(0);

        TutorialElement te = GetMainTutorialElement();

        // When the new head belongs to another scene, returning false makes CheckTutorial skip
        // building the window. The step then waits at the head until a window is built for it in
        // that scene.
        if (Application.loadedLevelName != te.SceneName)
        {
			Debug.Log("チュートリアルは次のシーンで");
			return false;
		}

        return true;
	}

	// メインのチュートリアル要素を取得する
	public static TutorialElement GetMainTutorialElement(){
		// Throws ArgumentOutOfRangeException when the queue is empty, so every caller needs at
		// least one step queued.
		return tutorial_list [0];
	}

	// タッチしたオブジェクト名をチェックする
	public static bool IsMatchTouchObject() {
		// Only the frame in which mouse button 0 is released counts, so holding a press never
		// advances a step.
		if(Input.GetMouseButtonUp(0)) {
			TutorialElement te = GetMainTutorialElement();
			string touch_object = Common2D.GetTouchObjectName();
			// A "null" token among the names accepts a release anywhere, without comparing the
			// touched name.
			if (Common._IndexOf(Common.GetStringSplitBySepareter(te.TouchObjectName, ' '), "null") >= 0) {
				return true;
			} else if (Common._IndexOf(Common.GetStringSplitBySepareter(te.TouchObjectName, ' '), touch_object) >= 0) {
				return true;
			}
		}
		return false;
	}

    // シーンにチュートリアルを管理するスクリプトを追加
    public static void AddTutorialSceneScript(string scene_name)
    {
        string script_name = string.Empty;
        // Needs an object tagged GameController. Without one, go is null and the GetComponent call
        // below throws.
        GameObject go = GameObject.FindWithTag("GameController");
        // Scenes listed in GameDefine.TUTORIAL_SCENE_LIST get the component named "Tutorial" plus
        // the scene name, so a listed scene "QuizGame" gets "TutorialQuizGame". Any other scene
        // gets the component named after the scene itself.
        if(Common._IndexOf(GameDefine.TUTORIAL_SCENE_LIST, scene_name) != -1)
        {
            script_name = "Tutorial" + scene_name;
        }
        else
        {
            script_name = scene_name;
        }

        // Checked first so that repeated calls never attach a second copy of the same component.
        if (go.GetComponent(script_name) == null)
        {
            go.AddComponent(script_name);
        }
    }

    // シーンに通常管理するスクリプトを追加
    public static void AddNormalSceneScript(string scene_name)
    {
        string script_name = string.Empty;
        GameObject go = GameObject.FindWithTag("GameController");
        script_name = scene_name;
        if (go.GetComponent(script_name) == null)
        {
            go.AddComponent(script_name);
        }

    }

    // チュートリアル状態を返す
    public static bool IsTutorial()
    {

        // Reports tutorial mode as the inverse of ConfigDataManager.IsPlayTutorial(): it returns
        // true only while that call returns false.
        if (ConfigDataManager.IsPlayTutorial())
        {
            return false;
        }

        return true;
        
    }


    // ウィンドウ生成
    public static void CreateTutorialObject()
    {
        TutorialElement te = GetMainTutorialElement();
        GameObject go_window = null;

        ResourcesCommon.RootDir = "NotAssetBundle/";

        // ウィンドウ生成
        if (GameObject.Find("TUTORIAL_WINDOW(Clone)/fairy_name") == null) {
            // Whether the fairy_name child can be found decides whether a window already exists.
            // Instantiate names the clone with "(Clone)" appended, and every later Find path here
            // and in DestroyWindow depends on that name.
            go_window = (GameObject)UnityEngine.Object.Instantiate(ResourcesCommon.LoadPrefab("Prefabs/Util/TUTORIAL_WINDOW"), te.WindowPos, Quaternion.identity);
        } else {
            go_window = GameObject.Find("TUTORIAL_WINDOW(Clone)");
        }
        // Looked up by path again so a reused window and a newly created one are handled alike.
        // FaceId indexes NAME_LIST directly.
        GameObject named_obj = GameObject.Find("TUTORIAL_WINDOW(Clone)/fairy_name");
        named_obj.GetComponent<TextMesh>().text = NAME_LIST[te.FaceId];
        GameObject wordd_obj = GameObject.Find("TUTORIAL_WINDOW(Clone)/fairy_word");
        wordd_obj.GetComponent<TextMesh>().text = te.Word;

        ChangeFaceIcon(te.FaceId);

        // The window snaps to WindowPos with Z fixed at -2, then iTween moves only x to 0 over 0.5
        // seconds with easeOutCirc. A step at (-7.0, -2.2) therefore slides in from the left,
        // while a step already at x 0 stays put.
        Vector3 window_pos = te.WindowPos;
        window_pos.z = -2f;
        go_window.transform.localPosition = window_pos;

        iTween.MoveTo(go_window, iTween.Hash(
            "x", 0f,
            "time", 0.5f,
            "easetype", iTween.EaseType.easeOutCirc
        ));


        // 指差し矢印生成
        if (te.IsDispArrow)
		{
			// 指差し矢印生成
			GameObject go = SsSprite.CreateGameObject("tutorial_arrow_ssa");
			// The arrow object is created under the name "tutorial_arrow_ssa", the same name
			// DestroyWindow searches for. It plays the hand animation at one hundredth scale.
			go.GetComponent<SsSprite> ().Animation = SsAssetDatabase.Instance.GetAnime ("hand00_anime_1_ssa");
			go.transform.localScale = new Vector3 (0.01f, 0.01f, 0.01f);
			// ArrowDir becomes the Z rotation in degrees, so ARROW_DIR.RIGHT turns the arrow 90
			// and ARROW_DIR.UP turns it 180.
			go.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, te.ArrowDir));
			Vector3 pos = te.ArrowPos;
			// Z is fixed at -7 whatever the stored ArrowPos holds; only its x and y come from the
			// step.
			pos.z = -7;
			go.transform.localPosition = pos;
			
		}

    }

    // ウィンドウにあるキャラクターの顔アイコンを変更する
    public static void ChangeFaceIcon(int face_id)
    {
        // The window holds face icons named "0", "1" and "2" under FACE_ICON. Only the one
        // matching face_id is shown, and a face_id outside 0 to 2 hides all three. Each of the
        // three children must exist, or GetComponent is called on a null result and throws.
        for (int i = 0; i < 3; i++)
        {
            GameObject go = GameObject.Find("TUTORIAL_WINDOW(Clone)/FACE_ICON/" + i);

            if (i == face_id)
            {
                go.GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                go.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }

	// ウィンドウ破棄
	public static void DestroyWindow(){
		// This is still the step being closed, because CheckTutorial calls this before
		// NextTutorial pops it.
		TutorialElement te = GetMainTutorialElement ();
        // ウィンドウ破棄
        if (te.SceneName != Application.loadedLevelName || !IsExistNextTutorial())
        {
            // The window is destroyed when the head's scene differs from the loaded scene or fewer
            // than two steps remain. Otherwise it is kept, and CreateTutorialObject finds its
            // fairy_name child and reuses it instead of instantiating a new one.
            GameObject go = GameObject.Find("TUTORIAL_WINDOW(Clone)");
            UnityEngine.Object.Destroy(go);
        }
        // 指差し矢印破棄
        GameObject go_arrow = GameObject.Find("tutorial_arrow_ssa");
        // The arrow is always removed, since each step creates its own arrow only when IsDispArrow
        // is set.
        UnityEngine.Object.Destroy (go_arrow);
	}

	// 次のチュートリアル要素が存在するかどうか
	public static bool IsExistNextTutorial(){
		// True when Count is 2 or more, the same threshold at which NextTutorial still pops the
		// head.
		if (tutorial_list.Count - 1 > 0) {
			return true;
		}
		return false;
	}

	// チュートリアルを終了する
	public static void Finish(){
		
		// チュートリアルセーブデータ
		ConfigData config_data = ConfigDataManager.Load ();
		// Only the is_play_tutorial flag of the loaded config is changed before the whole config
		// is saved back.
		config_data.is_play_tutorial = true;
		ConfigDataManager.Save (config_data);
	}

	// チュートリアルリストをクリア
	public static void ClearTutorialList(){
		// After clearing, GetMainTutorialElement and CheckTutorial throw until a segment is added
		// again through CreateList, Init or an Add* method.
		tutorial_list.Clear ();
	}
    
}
