/*
 * Burning effect attached under an enemy: it deals damage every two seconds without knockback and
 * removes itself once the enemy is deactivated.
 */
using UnityEngine;

public class FireBuff : MonoBehaviour, IEffect
{
    int damage;
    EnemyController enemy;
    float pauseCount;
    
    void Start()
    {
        enemy = GetComponentInParent<EnemyController>();
        pauseCount = Time.time + 2;
        // A third of the saved weapon's maxDamage plus 1, using integer division: 30 gives 11.
        damage = ((WeaponObject)Resources.Load("Prefabs/Item/Weapon/" + PlayerPrefs.GetInt("Weapon"))).maxDamage/3+1;
    }

    // Update is called once per frame
    void Update()
    {
        if(pauseCount < Time.time)
        {
            enemy.TakeDamage(damage, 0);
            // Adding to the previous tick time keeps ticks two seconds apart whatever the frame
            // timing.
            pauseCount+=2;
        }
        if (!enemy.gameObject.activeSelf)
        {
            Destroy(gameObject);
        }
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
