/*
 * Tracks the potion counts kept in GameManager and lets the player spend them. SetHP and SetSP add
 * to the counts and refresh the numbers on screen. Each use restores a third of the maximum,
 * capped at the maximum. A use is skipped when the stat is already full or no potion is left.
 */
using UnityEngine.UI;
using UnityEngine;

public class PotionController : MonoBehaviour
{
    public Text healthPotionText;
    public Text staminaPotionText;
    public PlayerController player;

    public int SetHP
    {
        set
        {
            GameManager.healthPotion += value;
            ConclusionText();
        }
    }

    public int SetSP
    {
        set
        {
            GameManager.staminaPotion += value;
            ConclusionText();
        }
    }

    public void ConclusionText()
    {
        healthPotionText.text = GameManager.healthPotion.ToString();
        staminaPotionText.text = GameManager.staminaPotion.ToString();
    }

    public void UseHealthPotion()
    {
        if(player.health != player.maxHealth && GameManager.healthPotion != 0)
        {
            // Integer division rounds the third down: with maxHealth 100 and health 80, 80 + 33
            // passes 100, so health becomes 100.
            player.health = player.health + player.maxHealth / 3 < player.maxHealth ? player.health + player.maxHealth / 3 : player.maxHealth;
            GameManager.healthPotion--;
        }
        // The text is refreshed even when no potion was used.
        ConclusionText();
    }

    public void UseStaminaPotion()
    {
        if (player.stamina != player.maxStamina && GameManager.staminaPotion != 0)
        {
            player.stamina = player.stamina + player.maxStamina / 3 < player.maxStamina ? player.stamina + player.maxStamina / 3 : player.maxStamina;
            GameManager.staminaPotion--;
        }
        ConclusionText();
    }
}
