/*
 * Shows one named stat as a slider between given bounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParameterController : MonoBehaviour
{
    public Slider slider;
    public Text nameParameter;

    public void SetInfo (string text, float value, float maxValue, float minValue)
    {
        nameParameter.text = text;
        // The bounds are set before the value, so the value is clamped against the new range.
        slider.minValue = minValue;
        slider.maxValue = maxValue;
        slider.value = value;
    }
}
