/*
 * Shows GameState health as a rounded whole percentage each frame, so 0.999 displays as 100%.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UiHealth : MonoBehaviour
{
  Text text;

  void Awake()
  {
    text = GetComponent<Text>();
  }

  void Update()
  {
    text.text = (SerializableSingleton<GameState>.instance.Health * 100d).ToString("##0") + "%";
  }
}
