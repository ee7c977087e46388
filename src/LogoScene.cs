/*
 * Logo scene with empty lifecycle hooks; FairyAnimationEnd switches to the "Download" scene.
 */
using UnityEngine;

public class LogoScene : MainSceneBase {
		
	protected override void SceaneAwake() {
	}
	protected override void SceaneStart() {
	}
	protected override void SceaneUpdate() {
	}
	protected override void SceaneOnGUI() {
	}
    protected override void SceaneOnDestroy(){
	
	}
	

	private void FairyAnimationEnd(){
		ChangeScene("Download");		/*ダウンロード*/
	}
}
