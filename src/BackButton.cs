/*
 * Quits the application when Escape, the Android back key, is pressed.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
    }
}
