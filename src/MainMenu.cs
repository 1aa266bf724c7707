/*
 * Each frame copies the five need values from the shared GameState into five UI bar fills, so the
 * bars follow the simulation without any events.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
	public Image WearFill;
	public Image TravelFill;
	public Image HealthFill;
	public Image FoodFill;
	public Image PlayFill;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The state values are cast to float; Unity clamps fillAmount to the 0 to 1 range.
		WearFill.fillAmount = (float) SerializableSingleton<GameState>.instance.Fashion;
		TravelFill.fillAmount = (float) SerializableSingleton<GameState>.instance.Travel;
		HealthFill.fillAmount = (float) SerializableSingleton<GameState>.instance.Health;
		FoodFill.fillAmount = (float) SerializableSingleton<GameState>.instance.Food;
		PlayFill.fillAmount = (float) SerializableSingleton<GameState>.instance.Play;
	}
}
