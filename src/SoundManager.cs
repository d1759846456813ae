/*
 * Crossfades background music. ChangeMusic starts a fade-out. Once the volume reaches zero, the
 * clip at the new index plays, and the volume rises back toward its starting level.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource musicSource;
    public AudioClip [] musics;
    public float changeSpeed;

    bool change;
    int id;
    float maxVolume;

    void Start()
    {
        maxVolume = musicSource.volume;
    }

    public void ChangeMusic(int i)
    {
        if (id != i)
        {
            change = true;
            id = i;
        }
        
    }

    public void Update()
    {
        // The clip at id restarts whenever the volume is exactly zero, which happens right after a
        // fade-out.
        if (musicSource.volume == 0)
        {
            musicSource.Stop();
            musicSource.clip = musics[id];
            musicSource.Play();
        }
        
        if(change)
        {
            // The fade-out rate is changeSpeed volume units per second, independent of frame rate.
            musicSource.volume = Mathf.MoveTowards(musicSource.volume, 0, changeSpeed*Time.deltaTime);
            if (musicSource.volume == 0)
            {
                change = false;
            }
        }
        else if (musicSource.volume < 1)
        {
            musicSource.volume = Mathf.MoveTowards(musicSource.volume, maxVolume, changeSpeed * Time.deltaTime);
        }
    }
}
