/*
 * Slides between a home panel and one category panel. Select and SelectHome only set the direction
 * and the active objects. Update moves value between 0 and 1 at three units per unscaled second
 * and places both panels from it.
 */
using UnityEngine;

public class CategorySelect : MonoBehaviour {

    public GameObject HomeCategory;
    public GameObject[] Categories;

    bool show;
    float value;
    GameObject selectedCategory;

	// Use this for initialization
	void Start () {
        HomeCategory.SetActive(true);
        foreach (GameObject cat in Categories) {
            cat.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (show) {
            value += Time.unscaledDeltaTime * 3.0f;
        } else {
            value -= Time.unscaledDeltaTime * 3.0f;
        }
        // At each end the hidden panel is switched off: the category once home is fully back, and
        // home once the category is fully in.
        if (value <= 0) {
            value = 0;
            if (selectedCategory != null) {
                selectedCategory.SetActive(false);
                selectedCategory = null;
            }
        } else if (value >= 1) {
            value = 1;
            HomeCategory.SetActive(false);
        }

        value = Mathf.Clamp(value, 0, 1);
        // mid uses integer division, so a 1081-pixel screen gives 540. The category sits one
        // screen width right of home: on a 1080-pixel screen, home at 540 puts it at 1620.
        float mid = (Screen.width / 2);
        float w = Screen.width;
        
        float x;
        if (show) {
            x = Mathfx.Sinerp(0, -w, value);
        } else {
             x = Mathfx.Coserp(0, -w, value);
        }
        
        
        Vector3 pos = HomeCategory.transform.position;
        pos.x = x + mid;
        HomeCategory.transform.position = pos;
        
        if (selectedCategory != null) {
            pos = selectedCategory.transform.position;
            pos.x = x + w + mid;     
            selectedCategory.transform.position = pos;
        }
	}

    public void SelectHome() {
        // Home is reactivated first so it is visible while sliding back.
        show = false;
        HomeCategory.SetActive(true);
    }
    
    public void Select(int index) {
        show = true;
        foreach (GameObject cat in Categories) {
            cat.SetActive(false);
        }
        selectedCategory = Categories[index];
        selectedCategory.SetActive(true);
    }
    
}
