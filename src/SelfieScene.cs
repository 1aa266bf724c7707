/*
 * Shows a live camera preview behind a selectable background frame and refits the preview to a
 * mask every frame. OnEnable creates the camera texture once, preferring the first front-facing
 * device, and plays it; OnDisable stops it, and NextCamera swaps devices. The background index
 * runs from 0 to Backgrounds.Length, where the extra top value means no background: the mask,
 * polaroid and input field are hidden and the preview fits the whole panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelfieScene : MonoBehaviour {

	public RawImage CamImage;
	public RectTransform CamImageRect;
	public Image Background;

	/// <summary>
	/// Created once and reused across enables; only NextCamera replaces it.
	/// </summary>
	WebCamTexture webCamTexture;
	public Sprite[] Backgrounds;
	/// <summary>
	/// Ranges over 0..Backgrounds.Length; the top value is the no-background state.
	/// </summary>
	int currentBackground;
	public GameObject InputField;
	public GameObject Polaroid;

	public Mask Mask;
	public RectTransform MaskRect;

	RectTransform rectTransform;

	public GameObject NextCameraButton;
	int DeviceIndex = 0;
	bool frontFaceCamera;

	void Awake () {
		rectTransform = GetComponent<RectTransform>();
	}

	void OnEnable() {
		if (webCamTexture == null) {
			WebCamDevice[] cameraDevices = WebCamTexture.devices;

			if (cameraDevices != null && cameraDevices.Length > 0) {
				// The switch button only shows when there is another camera to cycle to.
				NextCameraButton.SetActive(cameraDevices.Length > 1);

				// Device 0 is the fallback when no camera is front-facing; frontFaceCamera then
				// keeps its previous value.
				string cameraDeviceName = cameraDevices[0].name;
				DeviceIndex = 0;

				for (int i = 0; i < cameraDevices.Length; i++) {
					if (cameraDevices[i].isFrontFacing) {
						cameraDeviceName = cameraDevices[i].name;
						DeviceIndex = i;
						frontFaceCamera = cameraDevices[i].isFrontFacing;
						break;
					}
				}

				webCamTexture = new WebCamTexture(cameraDeviceName);
			}
		}

		if (webCamTexture != null) {
			webCamTexture.Play();
			
			CamImage.texture = webCamTexture;
		}
	}

	void OnDisable() {
		if (webCamTexture != null) {
			webCamTexture.Stop();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (webCamTexture != null) {
			// Counter-rotates the image by the camera's reported rotation angle.
			CamImageRect.eulerAngles = new Vector3(0, 0, -webCamTexture.videoRotationAngle);
			float height = webCamTexture.height;
			float width = webCamTexture.width;

			float maskWidth = MaskRect.sizeDelta.x;
			float maskheight = MaskRect.sizeDelta.y;

			// In no-background mode the panel's rect replaces the mask size, with its height used
			// as width and its width as height.
			if (currentBackground == Backgrounds.Length) {
				maskWidth = rectTransform.rect.height;
				maskheight = rectTransform.rect.width;
			}

			// Example: a 640x480 feed gives ratio 0.75; being wider than tall, height becomes
			// maskWidth, say 300, and width 300 / 0.75 = 400, keeping the feed's aspect ratio.
			float ratio = height / width;

			if (width < height) {
				width = maskheight;
				height = width * ratio;
			} else {
				height = maskWidth;
				width = height / ratio;
			}

			// Half the size on each side of the anchors makes the rect exactly width by height.
			CamImageRect.offsetMax = new Vector2(width / 2f, height / 2f);
			CamImageRect.offsetMin = new Vector2(-width / 2f, -height / 2f);

			if (currentBackground == Backgrounds.Length) {
				// Without a background the image is shifted by the negated mask position;
				// otherwise it stays centred.
				CamImageRect.anchoredPosition = -MaskRect.anchoredPosition;
			} else {
				CamImageRect.anchoredPosition = new Vector2(0f, 0f);
			}

			// Feeds from non-front-facing cameras are flipped vertically with a -1 y scale.
			CamImage.transform.localScale = new Vector3(1, frontFaceCamera ? 1 : -1, 1);
		}
	}

	public void PreviousBackground () {
		currentBackground--;
		if (currentBackground < 0) {
			// Stepping back from 0 wraps to the no-background state, not to the last sprite.
			currentBackground = Backgrounds.Length;
		}

		setBackground();
	}

	public void NextBackground () {
		currentBackground++;
		// Stepping past the no-background state wraps to the first sprite.
		if (currentBackground > Backgrounds.Length) {
			currentBackground = 0;
		}
		setBackground();
	}

	void setBackground () {
		bool normalBackground = currentBackground != Backgrounds.Length;
		Mask.enabled = normalBackground;
		Polaroid.SetActive(normalBackground);

		InputField.SetActive(normalBackground);

		if (!normalBackground) {
			Background.sprite = null;
		} else {
			Background.sprite = Backgrounds[currentBackground];
		}
	}

	public void NextCamera () {
		// Stopped even if no devices are found; in that case the old texture is played again
		// below.
		if (webCamTexture != null) {
			webCamTexture.Stop();
		}

		WebCamDevice[] cameraDevices = WebCamTexture.devices;

		if (cameraDevices != null && cameraDevices.Length > 0) {
			// Devices are cycled in order, wrapping to 0; the old texture is stopped and destroyed
			// when the new one replaces it.
			DeviceIndex++;
			if (DeviceIndex >= cameraDevices.Length) {
				DeviceIndex = 0;
			}
			frontFaceCamera = cameraDevices[DeviceIndex].isFrontFacing;
			string cameraDeviceName = cameraDevices[DeviceIndex].name;

			if (webCamTexture != null) {
				Destroy(webCamTexture);
			}
			webCamTexture = new WebCamTexture(cameraDeviceName);
		}
			
		if (webCamTexture != null) {
			webCamTexture.Play();
			
			CamImage.texture = webCamTexture;
		}
	}
}
