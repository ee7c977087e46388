/*
 * Runs the title screen as a three-stage state machine. Each frame, SceaneUpdate calls the
 * delegate at index crt_scene, and a stage moves to the next by incrementing crt_scene when its
 * animation ends. Stage 0 waits for the background opening animation and stage 1 for the title
 * animation. Stage 2 keeps looping the title and watches the start button. The start button and
 * SNS icons stay hidden from SceaneStart until the title animation finishes.
 */
using UnityEngine;


public class Title : MainSceneBase
{
    public delegate void ActiveScene();
    /// <summary>
    /// The order must match the stages: index 0 Animation, 1 Selection, 2 WaitLoop.
    /// </summary>
    public ActiveScene[] scene;
    
    public SsaObject op_anim_bg;
    public SsaObject op_anim_title;
    public CButton start_btn;
    /// <summary>
    /// This only ever grows from 0 to 2, and WaitLoop never increments it, so it stays inside the
    /// three-entry scene array.
    /// </summary>
    public uint crt_scene;
    
    public GameObject[] snsIcons;
    
    public GameObject touch_anim;
    protected override void SceaneAwake()
    {
        SceneAssetLoad("SCENE_TITLE");
        
        this.scene = new ActiveScene[3]{  this.Animation, this.Selection, this.WaitLoop };
        this.crt_scene = 0;

        this.op_anim_bg = GameObject.Find("opening00_anime_1_ssa").GetComponent<SsaObject>();
        this.op_anim_title = GameObject.Find("a_title_anime_1_ssa").GetComponent<SsaObject>();
        this.op_anim_title.SetEnable(false);
        
        
        snsIcons = new GameObject[3]{ GameObject.Find("TwitterIcon"), GameObject.Find("LineIcon"), GameObject.Find("PrevAppLink") };
        
        
        this.touch_anim = GameObject.Find("ssa_touch_effect");
    }

    protected override void SceaneStart()
    {
        this.start_btn =GameObject.Find("START_BUTTOM").GetComponent<CButton>();
        // The button stays disabled and fully transparent until Selection enables it and WaitLoop
        // raises its alpha.
        this.start_btn.SetEnable(false);
        this.start_btn.SetAlpha(0.0f);
        
        SNSIconsSetActive(false);
        SoundManager.Instance.PlayBGM(22u);
    }

    void SNSIconsSetActive(bool enable)
    {
        foreach (GameObject icon in this.snsIcons)
        {
            icon.SetActive(enable);
        }
    }
    protected override void SceaneUpdate()
    {
        
        this.scene[this.crt_scene]();
    }
    
    protected override void SceaneOnGUI()
    {
    
        
    }
    protected override void SceaneOnDestroy()
    {
    
    }

    public void Animation()
    {
        if( this.op_anim_bg.IsAnimationFinished() == true) {

            this.op_anim_bg.Pause();
            this.op_anim_title.SetEnable(true);
            
            this.crt_scene ++;
        }else{
            if(Input.GetMouseButtonUp(0)) {
                // A tap jumps the background to frame 300 instead of waiting for it to play
                // through.
                this.op_anim_bg.SetAnimationFrame(300.0f);
            }
        }

    }

    public void Selection()
    {
        if( this.op_anim_title.IsAnimationFinished() == true) {


            this.start_btn.SetEnable(true);
            
            this.crt_scene ++;
            
            SNSIconsSetActive(true);
            
        }else{
            if(Input.GetMouseButtonUp(0)) {
                // A tap jumps the title to frame 200, the same frame WaitLoop later treats as the
                // end of its loop.
                this.op_anim_title.SetAnimationFrame(200.0f);
            }
        }
    }


    public void WaitLoop()
    {
        // In tutorial mode the "adv_op" scene loads first, with Home stored as the scene to go to
        // after it.
        if (start_btn.IsOffButtonUp()) {
            if (TutorialManager.IsTutorial()) {			
                GameController.AdvNextSceneName = "Home";
                ChangeScene("adv_op");
            } else {			
                ChangeScene("Home");
            }
            SoundManager.Instance.PlaySE(17u);
        }
        
        this.start_btn.OnTouchEvent();
        
        // Once the title reaches frame 200 it is rewound to 100 and played again, so frames 100 to
        // 200 repeat. Each wrap also calls MoveColorAlpha toward full opacity on the button.
        if(op_anim_title.GetAnimationFrame() >= 200.0f) {
            this.start_btn.MoveColorAlpha(1.0f, 1.0f);
            this.op_anim_title.SetAnimationFrame(100.0f);
            this.op_anim_title.Play();
        }

    }
    
    public void OnTouchTweetIcon()
    {
        SNSManager.Instance.IntroductTweet();
    }
    
    public void OnTouchLineIcon()
    {
        Debug.Log("OnTouchLineIcon");
        SNSManager.Instance.SendLINE();
    }
    
    public void OnTouchPrevAppLink()
    {
        SNSManager.Instance.SendPrevApp();
    }
    
}
