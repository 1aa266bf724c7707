/*
 * Shows GameState play as a rounded whole percentage each frame, so 0.5 displays as 50%.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UiPlay : MonoBehaviour
{
  Text text;

  void Awake()
  {
    text = GetComponent<Text>();
  }

  void Update()
  {
    text.text = (SerializableSingleton<GameState>.instance.Play * 100d).ToString("##0") + "%";
  }
}
