using UnityEngine;

/// <summary>
/// Calls OnTravelClick on its own at random intervals of 3 to 6 seconds in unscaled time.
/// </summary>
public class TravelScript : MonoBehaviour
{

    public TouchArea Touch;

	// Use this for initialization
	void Start ()
	{
	    time = Time.unscaledTime + Random.Range(3f, 6f);
	}
	
	// Update is called once per frame
	void Update () {

	    if (Time.unscaledTime >= time)
	    {
	        time = Time.unscaledTime + Random.Range(3f, 6f);
	        Touch.OnTravelClick();
	    }
	}

    private float time;
}
