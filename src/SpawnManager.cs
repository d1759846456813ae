/*
 * Runs the stage's enemy waves in list order and reports each new wave to the StageController
 * through OnNextWave. Start subscribes the controller, sets its progress targets and calls Spawn
 * on every wave. It then queues the waves and activates the first. FixedUpdate moves to the next
 * wave when the current one is dead. After the last wave dies it refills the queue, so on the next
 * step the waves repeat from the start.
 */
using System.Collections.Generic;
using UnityEngine;

public struct NextWaveEventArgs
{
    public int currentWave, maxWave;

    public NextWaveEventArgs(int currentWave, int maxWave)
    {
        this.currentWave = currentWave;
        this.maxWave = maxWave;
    }
}

public class SpawnManager : MonoBehaviour
{
    public delegate void NextWaveHandler(NextWaveEventArgs args, object sender);
    public event NextWaveHandler OnNextWave;

    public List<Wave> waves;
    private Queue<Wave> stackWaves;
    private Wave wave;
    private int currentWave;

    Queue<Wave> CreateStackWave()
    {
        Queue<Wave> waveStack = new Queue<Wave>();
        foreach (Wave wave in waves)
        {
            waveStack.Enqueue(wave);
        }
        return waveStack;
    }

    void Start()
    {
        StageController controller = FindObjectOfType<StageController>();
        OnNextWave += controller.NextWave;
        controller.stageProgressSlider.maxValue = waves.Count - 1;
        // needProgress is the wave count, while the slider's maximum is one less.
        controller.needProgress = waves.Count;
        foreach(Wave wave in waves)
        {
            wave.Spawn();
        }
        stackWaves = CreateStackWave();
        wave = stackWaves.Dequeue();
        SpawnWave();
    }

    void FixedUpdate()
    {
        if(wave != null)
        {
            if (wave.isDead && stackWaves.Count != 0)
            {
                wave = stackWaves.Dequeue();
                SpawnWave();
            }
            else if(wave.isDead)
            {
                stackWaves = CreateStackWave();
            }
        }

    }

    void SpawnWave()
    {
        // currentWave counts up from 1 and keeps counting across repeats of the wave list.
        OnNextWave(new NextWaveEventArgs(++currentWave, waves.Count), this);
        float pos = 0;
        foreach (GameObject enemy in wave.enemys)
        {
            // Enemies are placed along x from this object's position, each 1.5 to 3 units after
            // the previous one.
            pos += Random.Range(1.5f, 3.0f);
            enemy.transform.position = new Vector3(transform.position.x + pos, transform.position.y, 0);
            enemy.gameObject.SetActive(true);
        }
    }
}
