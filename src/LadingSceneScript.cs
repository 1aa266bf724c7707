/*
 * After half a second, loads the main scene if the tutorial was visited and the tutorial scene
 * otherwise, through UiUtils with this fader.
 */
using UnityEngine;
using System.Collections;

public class LadingSceneScript : MonoBehaviour {
	public UiFader fader;

	void Start () {
		UnbiasedTime.Instance.Now ().ToString();
		StartCoroutine(StartCoroutine());
	}
	
	IEnumerator StartCoroutine() {
		yield return new WaitForSeconds(0.5f);
		if (SerializableSingleton<GameSettings>.instance.TutorialVisited) {
			UiUtils._loadLevelWithLoadingSceneName = "Main";
		} else {
			UiUtils._loadLevelWithLoadingSceneName = "TutorialIos";
		}
		
		// Both static fields are assigned before the loading coroutine is started.
		UiUtils._fader = fader;
		StartCoroutine(UiUtils.LoadLevelCoroutine());
	}
}
