/*
 * One script drives both the health and the stamina slider, chosen by the object's name: HealthBar
 * tracks health and any other name tracks stamina. The starting value becomes the slider maximum.
 * Each frame the slider eases toward the current value, and the label shows current over maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthAndStaminaBar : MonoBehaviour
{
    PlayerController player;
    Slider slider;
    Text text;
    public float changeSpeed = 2;
    void Start()
    {
        player = FindObjectOfType<PlayerController>();
        slider = GetComponent<Slider>();
        text = GetComponentInChildren<Text>();
        if (gameObject.name == "HealthBar")
        {
            slider.maxValue = slider.value = player.health;
            text.text = string.Format("{0}/{0}", player.health);
        }
        else
        {
            slider.maxValue = slider.value = player.stamina;
            text.text = string.Format("{0}/{0}", player.stamina);
        }
    }
    void Update()
    {
        if (gameObject.name == "HealthBar")
        {
            // MoveTowards moves at most changeSpeed per second, so with the default 2 a drop from
            // 10 to 4 takes 3 seconds to show.
            slider.value = Mathf.MoveTowards(slider.value, player.health, changeSpeed * Time.deltaTime);
            // Negative health is shown as 0.
            text.text = string.Format("{0}/{1}", player.health<0?0:player.health, slider.maxValue);
        }
        else
        {
            slider.value = Mathf.MoveTowards(slider.value, player.stamina, changeSpeed * Time.deltaTime);
            text.text = string.Format("{0}/{1}", player.stamina, slider.maxValue);
        }
    }
}
