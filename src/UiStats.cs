/*
 * Shows ParamAverage times 100 each frame with four decimals and at least two integer digits, so
 * 0.05 becomes 05.0000.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UiStats : MonoBehaviour
{
  Text text;

  void Awake()
  {
    text = GetComponent<Text>();
  }

  void Update()
  {
    text.text = (SerializableSingleton<GameState>.instance.ParamAverage() * 100d).ToString("#00.0000");
  }
}
