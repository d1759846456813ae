using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the enemies killed since the player was last hit.
/// </summary>
public class ComboController : MonoBehaviour
{
    public Text comboText;
    int combo;

    public void AddCombo()
    {
        combo++;
        comboText.text = combo.ToString();
    }

    public void ResetCombo()
    {
        combo = 0;
        comboText.text = combo.ToString();
    }
}
