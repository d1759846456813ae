/*
 * Keeps one instance across scene loads. Any later copy destroys its own game object in Awake,
 * while the first one survives scene changes.
 */
using UnityEngine;

public class Singleton : MonoBehaviour
{
    public static Singleton Instance { get { return instance; } }
    static Singleton instance = null;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        DontDestroyOnLoad(gameObject);
    }
}
