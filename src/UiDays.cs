using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class UiDays : MonoBehaviour
{
	private Text text;
	// Use this for initialization
	void Start () {

		text = GetComponent<Text>();
        text.text = ((int)SerializableSingleton<GameState>.instance.GameTime).ToString();
	}
	
	// Update is called once per frame
	void Update () {
		
		text.text = ((int)SerializableSingleton<GameState>.instance.GameTime).ToString();

	}
}
