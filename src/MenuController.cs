/*
 * Button handlers for the game menus: EnableMenu switches music, shows the death menu in place of
 * the info screen and checks the reward; the rest show or hide a given object, restart or exit.
 */
using UnityEngine;

public class MenuController : MonoBehaviour
{
    public GameObject infoScreen;
    public GameObject deathMenu;
    public GameManager gameManager;
    public RewardButton reward;
    public void EnableMenu()
    {
        FindObjectOfType<SoundManager>().ChangeMusic(0);
        infoScreen.SetActive(false);
        deathMenu.SetActive(true);
        reward.CheckReward();
    }
    /// <summary>
    /// Takes the object as a parameter so a single handler can hide any panel.
    /// </summary>
    public void Disable(GameObject @object)
    {
        @object.SetActive(false);
    }
    public void Retry()
    {
        gameManager.RestartGame();
    }

    public void Enable(GameObject @object)
    {
        @object.SetActive(true);
    }

    public void Exit()
    {
        GameManager.ExitGame();
    }
}
