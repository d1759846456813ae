/*
 * Holds the run's currencies and potion counts in static fields that other scripts can read. Start
 * loads coins and crystals from PlayerPrefs, and they are written back when the manager is
 * disabled. CoinEdit and CrystalEdit change a total and refresh its label. Static helpers wipe the
 * save or leave for another scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GameManager : MonoBehaviour
{
    public static int coin;
    public static int crystal;
    /// <summary>
    /// Cleared to zero on every Start.
    /// </summary>
    public static int fullUpgradeCost;
    public Text coinText;
    public Text crystalText;
    public bool needResetSave;
    public static int healthPotion;
    public static int staminaPotion;
    void Start()
    {
        fullUpgradeCost = 0;
        if (needResetSave)
        {
            ResetSave();
            // A time scale of zero freezes time-based updates after a reset.
            Time.timeScale = 0;
        }
        coin = PlayerPrefs.GetInt("Coins");
        if (coinText != null)
        {
            coinText.text = coin.ToString();
        }
        crystal = PlayerPrefs.GetInt("Crystal");
        if (crystalText != null)
        {
            crystalText.text = crystal.ToString();
        }
        // Each run starts with three of each potion whatever the saved counts; SaveGameValue
        // writes the run's counts back.
        healthPotion = 3;
        staminaPotion = 3;
        // PotionController can show the counts only after they are set above.
        FindObjectOfType<PotionController>().ConclusionText();
        FindObjectOfType<SoundManager>().ChangeMusic(1);
    }


    public void CoinEdit(int value)
    {
        coin = coin + value;
        // Unlike Start, this assumes the label is assigned.
        coinText.text = coin.ToString();
    }
    public void CrystalEdit(int value)
    {
        crystal = crystal + value;
        crystalText.text = crystal.ToString();
    }


    public void RestartGame()
    {
        // Loads scene index 2 directly, while ExitGame goes to index 1 through SceneTransition.
        SceneManager.LoadScene(2);
    }
    static void ResetSave()
    {
        PlayerPrefs.SetInt("Weapon", 0);
        PlayerPrefs.SetInt("Shield", 0);
        PlayerPrefs.SetInt("Helmet", 0);
        PlayerPrefs.SetInt("Chest", 0);
        PlayerPrefs.SetInt("Forearm", 0);
        PlayerPrefs.SetInt("Hip", 0);
        PlayerPrefs.SetInt("Shin", 0);
        PlayerPrefs.SetInt("Shoulder", 0);
        PlayerPrefs.SetInt("Coins", 0);
        PlayerPrefs.SetInt("Crystal", 0);
        PlayerPrefs.SetInt("Stage", 0);
        PlayerPrefs.SetInt("NowStage", 0);
        PlayerPrefs.SetInt("HealthPotion", 5);
        PlayerPrefs.SetInt("StaminaPotion", 5);
    }
    static void GetMoney()
    {
        PlayerPrefs.SetInt("Coins", 1000000);
    }
    public static void ExitGame()
    {
        FindObjectOfType<SoundManager>().ChangeMusic(0);
        FindObjectOfType<SceneTransition>().LoadScene(1);
    }
    public void SaveGameValue()
    {
        PlayerPrefs.SetInt("Coins", coin);
        PlayerPrefs.SetInt("Crystal", crystal);
        PlayerPrefs.SetInt("HealthPotion", healthPotion);
        PlayerPrefs.SetInt("StaminaPotion", staminaPotion);
    }
    void OnDisable()
    {
        // Saving here keeps progress when the scene unloads or the manager is disabled.
        SaveGameValue();
    }
}
