using UnityEngine;

public class RewardButton : MonoBehaviour
{
    public int reward;
    public GameManager gameManager;
    public StageController stage;

    /// <summary>
    /// Shown only when the stage was beaten in this run.
    /// </summary>
    public void CheckReward()
    {
        gameObject.SetActive(stage.stageComplete);
    }

    /// <summary>
    /// Pays once: the button hides itself.
    /// </summary>
    public void GetReward()
    {
        gameManager.CoinEdit(reward);
        gameObject.SetActive(false);
    }
}
