/*
 * Shows how many Google Play achievements are unlocked, recounting at most once per half second of
 * unscaled time.
 */
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UiAchievement : MonoBehaviour
{
  Text text;
  float timer;

  void Awake()
  {
    text = GetComponent<Text>();
  }

  void Update()
  {
    // The timer starts at zero, so the first count appears once unscaled time passes 0.5 seconds.
    if (timer + 0.5f < Time.unscaledTime) {
      timer = Time.unscaledTime;

      int availCount = 0;
      foreach (var a in Singleton<GooglePlayManager>.Instance.Achievements) {
        if (a.State == GPAchievementState.STATE_UNLOCKED) {
          availCount++;
        }
      }

      text.text = availCount.ToString();
    }
  }
}
