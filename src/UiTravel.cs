/*
 * Shows GameState travel as a rounded whole percentage each frame, so 0.004 displays as 0%.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UiTravel : MonoBehaviour
{
  Text text;

  void Awake()
  {
    text = GetComponent<Text>();
  }

  void Update()
  {
    text.text = (SerializableSingleton<GameState>.instance.Travel * 100d).ToString("##0") + "%";
  }
}
