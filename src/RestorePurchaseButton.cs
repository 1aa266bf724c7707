using UnityEngine;
using UnityEngine.UI;

public class RestorePurchaseButton : MonoBehaviour {

	Button button;

	// Use this for initialization
	void Awake () {
		button = GetComponent<Button>();
	}
	void Start () {
		
	}

	void OnEnable () {
		button.interactable = !ShopState.instance.UnlockAllItems;
	}

	
	// Update is called once per frame
	void Update () {
		// Checked every frame so the button disables as soon as everything unlocks.
		button.interactable = !ShopState.instance.UnlockAllItems;
	}

}
