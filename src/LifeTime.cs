/*
 * Destroys its object after lifeTime seconds, counted down by frame time; SetLifeTime replaces the
 * remaining time.
 */
using UnityEngine;


public class LifeTime : MonoBehaviour
{
    public float lifeTime;
    bool start;
    
    public void SetLifeTime(float lifeTime)
    {
        this.lifeTime = lifeTime;
    }

    void Update()
    {
        // A value of zero or below destroys the object on its next update.
        if (lifeTime > 0)
        {
            lifeTime -= Time.deltaTime;
        }
        else
        {
            Destroy(gameObject);
        }
        
    }
}
