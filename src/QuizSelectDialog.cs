/*
 * Runs a quiz selection dialog with three choice buttons, a confirm button and a close button,
 * each found by scene object name in Awake. The owner calls SetDefaultStatus and slides the panels
 * in, then calls DialogUpdate every frame. Confirm is lit only while a choice has focus, and
 * touching confirm or close calls the yes or no callback. SlideOutStart moves everything down and
 * then invokes the slide-out callback.
 */
using UnityEngine;


public class QuizSelectDialog : MonoBehaviour
{
	public DialogResultFunc[] funcs;
	public DialogResultFunc slideOutFinishFunc;
	//******************************************************************
	// GameObject
	//******************************************************************
	public GameObject gObjParentHeader;
	public GameObject gObjParentConfirmButton;
	public GameObject[] gObjParentSelectButton;
	public GameObject close_btn;
	public GameObject confirm_btn_2;
	public CButton[] btn;

	public int quiz_sel_category;
	public int select_index_num;
	
	public bool enable;
	public float[] btn_spd_tbl;

	public void Awake()
	{
		//初期化
		gObjParentHeader = GameObject.Find("HEADER");
		gObjParentConfirmButton = GameObject.Find("CONFIRM_BUTTON");
		gObjParentSelectButton = new GameObject[3];
		gObjParentSelectButton[0] = GameObject.Find("BUTTON_1");
		gObjParentSelectButton[1] = GameObject.Find("BUTTON_2");
		gObjParentSelectButton[2] = GameObject.Find("BUTTON_3");
		confirm_btn_2 = GameObject.Find("btm_stat_on_2");
		// btn holds the three choices first and the confirm button last. The loops below rely on
		// this order, using Length - 1 as the number of choices and the last index as confirm.
		btn = new CButton[gObjParentSelectButton.Length + 1];
		btn[0] = gObjParentSelectButton[0].GetComponent<CButton>();
		btn[1] = gObjParentSelectButton[1].GetComponent<CButton>();
		btn[2] = gObjParentSelectButton[2].GetComponent<CButton>();
		btn[3] = gObjParentConfirmButton.GetComponent<CButton>();
		select_index_num = 0;
		btn[0].Off();
		btn[1].Off();
		btn[2].Off();
		btn[3].Off();

		close_btn = gObjParentHeader.transform.FindChild("close").gameObject;
		funcs = new DialogResultFunc[2];
		// Per-choice slide-in durations in seconds, indexed like the choices.
		btn_spd_tbl = new float[]{0.75f, 0.375f, 0.5f};

		enable = false;
	}

	public void SetDialogCallBack(DialogResultFunc yes, DialogResultFunc no)
	{
		funcs[0] = yes;
		funcs[1] = no;
	}
	public void SetSlideOutCallBack(DialogResultFunc func)
	{
		slideOutFinishFunc = func;
	}

	/// <summary>
	/// Disables choices based on the saved QuizSelectCondition. For category 0, 3 or more leaves
	/// all enabled, 2 disables the third, and lower values disable the second and third. For
	/// category 1, 4 is needed for all, 3 disables the third, and lower values disable the second
	/// and third. Other categories change nothing.
	/// </summary>
	public void CheckQuizSelectCondition()
	{
		ConfigData config = ConfigDataManager.Load();

		if(quiz_sel_category == 0)
		{
			if(config.QuizSelectCondition >= 3)
			{
			}
			else if(config.QuizSelectCondition >= 2)
			{
				btn[2].SetDisableStatus();
			}
			else
			{
				btn[1].SetDisableStatus();
				btn[2].SetDisableStatus();
			}
		}

		
		if(quiz_sel_category == 1)
		{
			if(config.QuizSelectCondition >= 4)
			{
			}
			else if(config.QuizSelectCondition >= 3)
			{
				btn[2].SetDisableStatus();
			}
			else if(config.QuizSelectCondition >= 1)
			{
				btn[1].SetDisableStatus();
				btn[2].SetDisableStatus();
			}
			else
			{
				btn[1].SetDisableStatus();
				btn[2].SetDisableStatus();
			}
		}
	}

	public void InitSelectCondition()
	{
		int i = 0;

		for(i=0; i < (btn.Length - 1) ; i++) 
		{
			btn[i].SetEnableStatus();
		}
	}

	public void DialogUpdate()
	{
		if(CanConfirm())
		{
			CheckTouchConfirmButton();
		}
		CheckTouchCloseButton();
	}

	public void CheckTouchCloseButton()
	{
		// Matches the released object by name. Choices are re-enabled before the no callback runs,
		// so the next opening starts with none disabled.
		if(Input.GetMouseButtonUp(0) && close_btn.name == Common2D.GetTouchObjectName())
		{
			SoundManager.Instance.PlaySE(17);
			InitSelectCondition();
			funcs[1]();
		}
	}

	/// <summary>
	/// As a side effect this lights or dims the confirm button, so calling it each frame keeps
	/// confirm in step with focus. It returns at the first focused choice.
	/// </summary>
	public bool CanConfirm()
	{
		int i = 0;
		for(i=0; i < (btn.Length - 1) ; i++) 
		{
			if(btn[i].IsFocus())
			{
				btn[btn.Length - 1].On();
				return true;
			}
		}
		btn[btn.Length - 1].Off();
		return false;
	}
	public void CheckTouchConfirmButton()
	{
		btn[btn.Length - 1].OnTouchEvent();
		if(btn[btn.Length - 1].OnMouseButtonUp())
		{
			confirm_btn_2.GetComponent<SpriteRenderer>().enabled = true;	// そのままTRUEが良い
			btn[btn.Length - 1].SetColorOnButton(new Color(0.8f, 0.8f, 0.3f, 1));
			funcs[0]();
		}
	}
	/// <summary>
	/// Polls every choice rather than stopping at the first hit, so each still handles its touch;
	/// returns true if any reported one.
	/// </summary>
	public bool CheckTouchButton()
	{
		int i = 0;
		bool isDownFlag = false;
		
		for(i=0; i < (btn.Length - 1) ; i++) 
		{
			if(btn[i].OnTouchEvent2())
			{
				isDownFlag = true;
			}
		}
		
		return isDownFlag;
	}
	//初期状態設定
	public void SetDefaultStatus(int selected_category)
	{
		btn[0].On();
		SetSelectCategory(selected_category);
		CheckQuizSelectCondition();
	}

	//選択しているボタンのインデックス返す
	public int GetTouchButtonIndex()
	{
		int i = 0;
		
		for(i=0; i < (btn.Length - 1) ; i++) 
		{
			if(btn[i].IsFocus())
			{
				return i;
			}
		}
		return -1;
	}

	//アクセサ
	public bool IsEnable() { return enable; }
	public void SetEnable(bool enable) { this.enable = enable; }

	public void SetFunc(DialogResultFunc yesFunc, DialogResultFunc noFunc)
	{
		funcs[0] = yesFunc;
		funcs[1] = noFunc;
	}

	public void SetText(string title_text, string header_text, string footer_text)
	{
	}

	public delegate void DialogResultFunc();

	public void SlideInStart()
	{
		int i = 0;
		for(i=0; i < (btn.Length - 1) ; i++) 
		{
			if(btn[i].IsFocus())
			{
				// The focused choice stops at y -1 and the others at -1.5, each using its own
				// duration from btn_spd_tbl.
				iTween.MoveTo 
					(
						gObjParentSelectButton[i], iTween.Hash(
						"y", -1,
						"time", btn_spd_tbl[i],
						"easetype", iTween.EaseType.easeOutCirc
					)
						);
			}
			else
			{
				iTween.MoveTo 
					(
						gObjParentSelectButton[i], iTween.Hash(
						"y", -1.5f,
						"time", btn_spd_tbl[i],
						"easetype", iTween.EaseType.easeOutCirc
					)
						);
			}
		}
		iTween.MoveTo 
			(
				gObjParentHeader, 	iTween.Hash(
					"y", -1.5f,
					"time", 0.5f,
					"easetype", iTween.EaseType.easeOutCirc
				)
			);
		iTween.MoveTo 
			(
				gObjParentConfirmButton, 	iTween.Hash(
					"y", -1.5f,
					"time", 0.5f,
					"easetype", iTween.EaseType.easeOutCirc
				)
			);
	}

	public void SlideOutStart()
	{
		int i = 0;
		for(i=0; i < (btn.Length - 1) ; i++) 
		{
			iTween.MoveTo 
				(
					gObjParentSelectButton[i], 	iTween.Hash(
						"y", -8.5f,
						"time", 0.5f,
						"easetype", iTween.EaseType.easeOutCirc
					)
					);
		}
		// Only the header tween carries the completion callback, so SlideOutFinish runs once, when
		// the header's 0.5 s move ends.
		iTween.MoveTo 
			(
				gObjParentHeader, 	iTween.Hash(
						"y", -8.5f,
						"time", 0.5f,
						"easetype", iTween.EaseType.easeOutCirc,
						"oncomplete", "SlideOutFinish",
						"oncompletetarget",  this.gameObject
					)
					);
		iTween.MoveTo 
			(
				gObjParentConfirmButton, 	iTween.Hash(
					"y", -8.5f,
					"time", 0.5f,
					"easetype", iTween.EaseType.easeOutCirc
				)
			);

	}
	public void SlideOutFinish()
	{
		slideOutFinishFunc();
	}
	/// <summary>
	/// Stops running tweens on every panel but leaves their positions where they are.
	/// </summary>
	public void SlideReset()
	{
		int i = 0;
		for(i=0; i < (btn.Length - 1) ; i++) 
		{
			iTween.Stop(gObjParentSelectButton[i]);
		}
		iTween.Stop(gObjParentHeader);
		iTween.Stop(gObjParentConfirmButton);
	}
	public void PositionReset(GameObject obj)
	{
		Vector3 pos = obj.transform.localPosition;
		pos.x = -6.5f;
		obj.transform.localPosition = pos;
	}

	public void SetSelectCategory(int quiz_sel_category)
	{
		this.quiz_sel_category = quiz_sel_category;
	}
}
