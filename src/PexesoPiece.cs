/*
 * Animates one memory-card piece. Update turns Front from 0 to 180 degrees about Y while the piece
 * is shown, hides the Back child past the halfway turn, and fades both renderers out after
 * Dismiss. Show, Hide and Dismiss only set flags that Update reads each frame, and Reset restores
 * the face-down, opaque state.
 */
using UnityEngine;

public class PexesoPiece : MonoBehaviour {
	private const float ANIM_TIME = 0.22f;
	
	private GameObject Front;
	private GameObject Back;
	
	private bool mDismissed = false;
	private float mShowAnim = 0f;
	private float mDismissAnim = 0f;
	private bool mShowed = false;
	
	private CanvasRenderer mFrontRenderer;
	private CanvasRenderer mBackRenderer;
	
	#region Unity Methods
	
	/// <summary>
	/// Back is looked up as a child of Front, so it turns together with it.
	/// </summary>
	void Awake() {
		Front = transform.Find ("Front").gameObject;
		Back = Front.transform.Find ("Back").gameObject;
		
		mFrontRenderer = Front.GetComponent<CanvasRenderer>();
		mBackRenderer = Back.GetComponent<CanvasRenderer>();
	}
	
	void Start() {
		Reset ();
	}
	
	void Update() {
		// A rate of 1/0.5 makes a full flip take half a second, and unscaled time keeps it moving
		// when the time scale is zero.
		if (mShowed)
			mShowAnim += Time.unscaledDeltaTime * (1.0f / .5f);
		else
			mShowAnim -= Time.unscaledDeltaTime * (1.0f / .5f);
		
		mShowAnim = Mathf.Clamp01(mShowAnim);
		Front.transform.localRotation = Quaternion.AngleAxis(180f * mShowAnim, Vector3.up);
		Back.SetActive(mShowAnim < 0.5f);
		
		if (mDismissed)
			mDismissAnim += Time.unscaledDeltaTime * (1.0f / 0.5f);
		
		mDismissAnim = Mathf.Clamp01 (mDismissAnim);
		mFrontRenderer.SetAlpha(1f - mDismissAnim);
		mBackRenderer.SetAlpha(1f - mDismissAnim);
	}
	
	#endregion
	
	#region Public Methods
	
	public void Show() {
		mShowed = true;
	}
	
	public void Hide() {
		mShowed = false;
	}
	
	public void Reset() {
		Back.SetActive(true);
		mFrontRenderer.SetAlpha(1f);
		mBackRenderer.SetAlpha(1f);
		
		mDismissed = false;
		mShowed = false;
		mShowAnim = 0f;
		mDismissAnim = 0f;
	}
	
	public void Dismiss() {
		mDismissed = true;
	}
	
	public bool isDismissed() {
		return mDismissed;
	}
	
	#endregion
}
