/*
 * Shows its slider's value as a whole percentage, once on Start and again on every change.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
[ExecuteInEditMode]
public class UiSliderUpdateText : MonoBehaviour
{
    public Text text;

	void Start ()
    {
        Slider slider = GetComponent<Slider>();
        OnSliderUpdate(slider.value);

        slider.onValueChanged.AddListener(OnSliderUpdate);
    }

    void OnSliderUpdate (float value)
    {
        // A value of 0.456 floors to 45 and shows as 45%.
        text.text = string.Format("{0:0}%", Mathf.Floor(value * 100));
    }
}
