/*
 * Captures the screen into a texture, either by rendering the assigned camera offscreen or by
 * reading the finished frame buffer, then shows a dialog offering to save the image to the gallery
 * or share it. The texture lives in one field that both capture paths, the dialog callbacks and
 * the share coroutine all use. Each new capture destroys the previous texture, and HideDialog
 * destroys it when the dialog closes. Sharing adds coins, records an achievement and logs an
 * analytics event from two places: FacebookPost after a fixed delay, and OnFacebookPostResult on
 * reported success. Start subscribes to the post-result event and OnDestroy removes the
 * subscription.
 */
using System.Collections;
using System.Collections.Generic;
using SA.Common.Models;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShareManager : MonoBehaviour
{
    public GameObject canvas;
    public Camera cam;
    public Dialog dialog;
    public RawImage rawImage;

    private Texture2D texture2D;

    private GameObject turnOffScr2;
	// Use this for initialization
	void Start ()
	{
	    IOSSocialManager.OnFacebookPostResult += OnFacebookPostResult;
	}

    void OnDestroy()
    {
        IOSSocialManager.OnFacebookPostResult -= OnFacebookPostResult;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void MakeScreenshot()
    {
        // Renders the camera into a screen-sized offscreen target with a 24-bit depth buffer, then
        // sets the camera's target back to null so it resumes drawing to the screen.
        var rt = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.Default);
        rt.Create();
        cam.targetTexture = rt;
        cam.Render();
        cam.targetTexture = null;
        // ReadPixels reads from the active render texture, so the offscreen target has to be
        // active before the read below.
        RenderTexture.active = rt;
        // Textures are not freed by garbage collection alone, so the previous capture is destroyed
        // before a new one replaces it.
        if (texture2D != null)
        {
            Destroy(texture2D);
            texture2D = null;
        }

        texture2D = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture2D.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);

        Destroy(rt);

        // The callbacks read the texture2D field when the button is pressed, so they act on
        // whatever texture the field holds at that moment.
        UnityAction saveAction = () =>
        {
            AndroidCamera.Instance.SaveImageToGallery(texture2D, "Screenshot");
            HideDialog();
        };

        UnityAction fbAction = () =>
        {
            dialog.ShowLoading();
            StartCoroutine(FacebookPost());
        };

        UnityAction closeAction = () =>
        {
            HideDialog();
        };


        dialog.ShowDialog("Screenshot taken.", "Save",
			saveAction, "Share on FB", fbAction, closeAction, true);

        Analytics.CustomEvent("share", new Dictionary<string, object>
        {
            {"type", "screenshot"},
        });
    }

    public void MakeScreenshot2(GameObject turnOff)
    {
        AchievementHelper.SelfieMade();
        turnOffScr2 = turnOff;
        StartCoroutine(MakeScreenshotCoroutine());
    }

    /// <summary>
    /// The object passed to MakeScreenshot2 is deactivated before the frame finishes drawing, so it
    /// is missing from the captured image, and it is reactivated once the pixels are read.
    /// </summary>
    private IEnumerator MakeScreenshotCoroutine()
    {
        if (turnOffScr2 != null)
        {
            turnOffScr2.SetActive(false);
        }
        // With no render texture active, ReadPixels reads the screen buffer, which is only
        // complete after WaitForEndOfFrame.
        yield return new WaitForEndOfFrame();
        if (texture2D != null)
        {
            Destroy(texture2D);
            texture2D = null;
        }

        texture2D = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture2D.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);


        UnityAction saveAction = () =>
        {
            AndroidCamera.Instance.SaveImageToGallery(texture2D, "Screenshot");
            HideDialog();
        };

        UnityAction fbAction = () =>
        {
            dialog.ShowLoading();
            StartCoroutine(FacebookPost());
        };

        UnityAction closeAction = () =>
        {
            HideDialog();
        };
        if (turnOffScr2 != null)
        {
            turnOffScr2.SetActive(true);
        }
        turnOffScr2 = null;
        dialog.ShowDialog("Screenshot taken.", "Save",
			saveAction, "Share on FB", fbAction, closeAction, true);

        Analytics.CustomEvent("share", new Dictionary<string, object>
        {
            {"type", "selfie screenshot"},
        });
    }

    /// <summary>
    /// Waits 0.05 s after the loading indicator appears, then starts the share intent with the
    /// captured texture. After 5 s it closes the dialog, which destroys the texture, and adds one
    /// coin whatever the outcome.
    /// </summary>
    private IEnumerator FacebookPost()
    {
        yield return new WaitForSeconds(0.05f);
        AndroidSocialGate.StartShareIntent("Share", "Screenshot", texture2D, "facebook.katana");
        yield return new WaitForSeconds(5f);
        HideDialog();
        SerializableSingleton<ShopState>.instance.Coins++;
        AchievementHelper.FacebookPost();

        Analytics.CustomEvent("share", new Dictionary<string, object>
        {
            {"type", "facebook"},
        });
    }

    /// <summary>
    /// On success this closes the dialog and adds 10 coins. On failure it only removes the loading
    /// indicator and leaves the dialog open.
    /// </summary>
    public void OnFacebookPostResult(Result result)
    {
        if (result.IsSucceeded)
        {
            HideDialog();
            SerializableSingleton<ShopState>.instance.Coins += 10;
            AchievementHelper.FacebookPost();

            Analytics.CustomEvent("share", new Dictionary<string, object>
            {
                {"type", "facebook"},
            });
        }
        else dialog.HideLoading();
    }

    /// <summary>
    /// Every way of leaving the dialog runs through here, so the texture is destroyed and the field
    /// nulled before the next capture.
    /// </summary>
    void HideDialog()
    {
        if (texture2D != null)
        {
            Destroy(texture2D);
            texture2D = null;
        }
        dialog.Hide();
    }
}
