/*
 * Shows GameState food as a rounded whole percentage each frame, so 0.456 displays as 46%.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UiFood : MonoBehaviour
{
  Text text;

  void Awake()
  {
    text = GetComponent<Text>();
  }

  void Update()
  {
    text.text = (SerializableSingleton<GameState>.instance.Food * 100d).ToString("##0") + "%";
  }
}
