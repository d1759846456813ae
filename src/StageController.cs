using UnityEngine;
using UnityEngine.UI;

public class StageController : MonoBehaviour
{
    public Slider stageProgressSlider;
    public Text progressText;
    public int needProgress;
    public bool stageComplete;

    /// <summary>
    /// Shows the waves passed; the stage is beaten once they reach needProgress.
    /// </summary>
    public void NextWave(NextWaveEventArgs args, object sender)
    {
        int progress = args.currentWave - 1;
        stageProgressSlider.value = progress;
        progressText.text = progress + "/" + args.maxWave;
        if (progress >= needProgress)
        {
            stageComplete = true;
        }
    }
}
