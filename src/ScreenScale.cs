/*
 * Lowers the resolution at start so the height does not exceed maxHeight, keeping the aspect
 * ratio.
 */
using UnityEngine;

public class ScreenScale : MonoBehaviour {

    public int maxHeight = 1024;

    void Start () {
        float scale = (float)maxHeight / Screen.height;
        if (scale > 1f)
            scale = 1f;

        int width = (int)(Screen.width * scale);
        int height = (int)(Screen.height * scale);

        // For example, a 1536×2048 screen with maxHeight 1024 gives scale 0.5 and
        // SetResolution(768, 1024, fullscreen). Screens already 1024 or less high keep scale 1 and
        // are left unchanged.
        if (Screen.height != height)
            Screen.SetResolution (width, height, true, 15);
    }
}
