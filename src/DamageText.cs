using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Text shown on the spot; the prefab's LifeTime removes it.
/// </summary>
public class DamageText : MonoBehaviour
{
    public string displayText;
    public int fontSize = 50;
    public Color color;

    void Start()
    {
        Text text = GetComponentInChildren<Text>();
        text.text = displayText;
        text.fontSize = fontSize;
        text.color = color;
    }
}
