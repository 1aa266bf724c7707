/*
 * Shows GameState.Score with one decimal place, refreshed every frame; 12.345 displays as "12.3".
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UiScore : MonoBehaviour
{
    private Text text;

    void Start()
    {
        text = GetComponent<Text>();
        text.text = string.Format("{0:0.0}", SerializableSingleton<GameState>.instance.Score);
    }

    // Update is called once per frame
    void Update()
    {
        text.text = string.Format("{0:0.0}", SerializableSingleton<GameState>.instance.Score);
    }
}
