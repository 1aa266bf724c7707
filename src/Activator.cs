/*
 * Once, at Start, activates each object in activate and deactivates each object in deactivate.
 */
using UnityEngine;

public class Activator : MonoBehaviour {

    public GameObject[] activate;
    public GameObject[] deactivate;

    void Start() {
        foreach (GameObject g in activate) g.SetActive(true);
        foreach (GameObject g in deactivate) g.SetActive(false);
    }

    void Update() {
    }
}
