/*
 * Triggers the food touch action on a timer: first 6 to 12 seconds after enabling, then every 10
 * to 20 seconds of unscaled time.
 */
using UnityEngine;

using System;
using UnityEngine.UI;

public class FoodScene : MonoBehaviour {

	
	
	#region Fields
	public TouchArea Touch;

    private float time;
    #endregion

    #region Init
    void Start() {


	}

    void OnEnable() {
        time = Time.unscaledTime + UnityEngine.Random.Range(6f, 12f);
    }

    #endregion

    #region Update
    void Update () {

        if (Time.unscaledTime >= time) {
            time = Time.unscaledTime + UnityEngine.Random.Range(10f, 20f);
            Touch.OnFoodClick();
        }
	}
	#endregion
	
}
