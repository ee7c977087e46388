/*
 * Covers the letterbox bars of MainCamera with tiled textures drawn through immediate-mode GUI.
 * Awake loads the textures, Start reads the bar size from MainCamera, and OnGUI paints the bars on
 * every GUI pass.
 */
using UnityEngine;

public class ScreenMarginFiller : MonoBehaviour 
{
	
    public Texture2D heightTexture;
    public Texture2D  widthTexture;
    private float marginWidth;
	private float marginHeight;
	Vector2 marginScale;


    void Awake()
    {
        // アセットバンドルでなく読み込みにする
        ResourcesCommon.RootDir = ResourcesCommon.NOT_ASSET_BUNDLE_ROOT;
        {
            widthTexture = ResourcesCommon.LoadTexture2D("Util/FillScreen/tile_width");
            heightTexture = ResourcesCommon.LoadTexture2D("Util/FillScreen/tile_height");
        }
    }

     void Start()
	 {
		marginScale = MainCamera.Instance.GetMarginScale();
		// Halved because GetMarginScale returns both bars together; 240 spare pixels give two bars
		// of 120.
		marginWidth = marginScale.x / 2;
		marginHeight = marginScale.y / 2;
	}

    // Update is called once per frame
    void Update()
    {

    }
	
	void OnGUI() {
		// Usually only one axis has a margin, so one pair of bars is drawn.
		if (marginHeight > 0)
		{
        GUI.DrawTexture(new Rect(0, 0, Screen.width, marginHeight), widthTexture);
        GUI.DrawTexture(new Rect(0, Screen.height - marginHeight, Screen.width, marginHeight), widthTexture);
		}
		if (marginWidth > 0)
		{
        GUI.DrawTexture(new Rect(0, 0, marginWidth , Screen.height), heightTexture);
        GUI.DrawTexture(new Rect(Screen.width - marginWidth, 0, marginWidth, Screen.height), heightTexture);
		}
    }
}
