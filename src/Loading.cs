/*
 * Shows a loading screen while the scene named in GameController.NextSceneName loads
 * asynchronously; Awake sets the fade background and hides the loading animation for special
 * transitions, and Start begins the load.
 */
using UnityEngine;

public class Loading : MainSceneBase {

	private AsyncOperation	async_operation = null;
	public delegate void ActiveScene();
	public ActiveScene[] scene;
	public uint	crt_scene;
	
	// Use this for initialization
	protected override void SceaneAwake(){
		// A negative index means the next scene is not in the white-fade list, so the background
		// is made black.
		if( Common._IndexOf(GameDefine.WHITE_FADE_SCENE_LIST , GameController.NextSceneName) < 0){
			GameObject.Find("fade_bg").GetComponent<SpriteRenderer>().color = Color.black;
		}
		
		// A negative bank means no special transition; bank 0 hides the loading animation.
		int bank = CheckSpSceneChange(GameController.PrevSceneName ,GameController.NextSceneName );
		
		if(bank >= 0){
			switch(bank){
			case 0:		/*決戦ムービー*/
				GameObject.Find("loading00_anime_1_ssa").GetComponent<MeshRenderer>().enabled = false;
				break;
				
			}
		}
	}
	protected override void SceaneStart(){
		async_operation = Application.LoadLevelAsync( GameController.NextSceneName);
	}
	// Update is called once per frame
	protected override void SceaneUpdate(){
	
		if (async_operation != null && async_operation.isDone == false){
		}
	}
	protected override void SceaneOnGUI(){
	
	}
    protected override void SceaneOnDestroy(){
	
	}
}
