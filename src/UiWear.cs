/*
 * Shows GameState fashion as a rounded whole percentage each frame, so 0.125 displays as 13%.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UiWear : MonoBehaviour
{
  Text text;

  void Awake()
  {
    text = GetComponent<Text>();
  }

  void Update()
  {
    text.text = (SerializableSingleton<GameState>.instance.Fashion * 100d).ToString("##0") + "%";
  }
}
