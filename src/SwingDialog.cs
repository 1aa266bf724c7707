/*
 * Swings this rect about its Z axis for one second of unscaled time each time the object is
 * enabled.
 */
using UnityEngine;

public class SwingDialog : MonoBehaviour
{
  RectTransform rectTransform;
  float anim;

  void Awake()
  {
    rectTransform = GetComponent<RectTransform>();
  }

  void Update()
  {
    if (anim > 0) {
      // Unscaled time keeps the swing running even while Time.timeScale is zero.
      anim -= Time.unscaledDeltaTime;
      anim = Mathf.Clamp01(anim);
      rectTransform.localEulerAngles = new Vector3(0f, 0f, Mathfx.Shake(1f - anim) * 2f);
    }
  }

  void OnEnable()
  {
    anim = 1f;
  }
}
