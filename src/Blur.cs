/*
 * Draws one blurred frame of Cam into a screen-sized RenderTexture shown by this RawImage, and
 * redraws it each time the object is enabled.
 */
using UnityEngine;

[RequireComponent (typeof (UnityEngine.UI.RawImage))]
public class Blur : MonoBehaviour {

    public Camera Cam;

    UnityEngine.UI.RawImage rawImage;
    UnityEngine.RenderTexture textureTarget;
    UnityStandardAssets.ImageEffects.Blur blur;

	// Use this for initialization
	void Awake () {
        rawImage = GetComponent<UnityEngine.UI.RawImage>();
        textureTarget = new UnityEngine.RenderTexture(Screen.width, Screen.height, 24);
        textureTarget.Create();

        blur = Cam.GetComponent<UnityStandardAssets.ImageEffects.Blur>();
        rawImage.texture = textureTarget;
	}

    /// <summary>
    /// The target texture and the Blur effect are set only for this one manual Render, then undone
    /// so Cam draws unblurred to the screen again.
    /// </summary>
    void renderBlurBackground() {
        Cam.targetTexture = textureTarget;
        blur.enabled = true;
        Cam.Render();
        blur.enabled = false;
        Cam.targetTexture = null;
    }

    void OnEnable() {
        renderBlurBackground();
    }

    void OnDestroy() {
        Destroy(textureTarget);
    }
	
}
