/*
 * Freezes game time while the pause menu is enabled. Play resumes time and hides the menu. Exit
 * first stops background scrolling and camera following, restores time, then calls
 * GameManager.ExitGame.
 */
using UnityEngine;

public class PauseMenuController : MonoBehaviour
{
    private void OnEnable()
    {
        Time.timeScale = 0;
    }

    public void Exit()
    {
        foreach (BGScroller child in FindObjectsOfType<BGScroller>())
        {
            child.enabled = false;
        }
        FindObjectOfType<SmoothFollow>().enabled = false;
        Time.timeScale = 1;
        GameManager.ExitGame();
    }
    public void Play()
    {
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }
}
