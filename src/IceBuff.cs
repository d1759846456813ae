/*
 * Freezing effect under an enemy: it stops the enemy's movement every frame, sets its damage to
 * zero and adds 1 to its attack knockback.
 */
using UnityEngine;

public class IceBuff : MonoBehaviour, IEffect
{
    EnemyController enemy;
    int normalDamage;
    float normalKnockBack;
    void Start()
    {
        enemy = GetComponentInParent<EnemyController>();
        normalDamage = enemy.damage;
        enemy.damage = 0;
        normalKnockBack = enemy.attackKnockBack;
        enemy.attackKnockBack += 1;
    }

    // Update is called once per frame
    void Update()
    {
        enemy.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    /// <summary>
    /// Runs both when the effect is destroyed and when the enemy is deactivated, so the saved
    /// values are restored either way.
    /// </summary>
    void OnDisable()
    {
        enemy.damage = normalDamage;
        enemy.attackKnockBack = normalKnockBack;
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
