/*
 * Tornado effect under an enemy: it throws the enemy up and right once, follows it horizontally at
 * a fixed height and deals a final hit when EndTornado is called.
 */
using UnityEngine;

public class TornadoBuff : MonoBehaviour, IEffect
{
    EnemyController enemy;
    float positionY;
    void Start()
    {
        enemy = GetComponentInParent<EnemyController>();
        float mod = enemy.GetComponent<Collider2D>().transform.localScale.y;
        // The upward part scales with the enemy's vertical scale: 1.5 gives an impulse of 3.
        GetComponentInParent<Rigidbody2D>().AddForce(new Vector2(6, mod * 2), ForceMode2D.Impulse);
        // Stored once, so the effect stays at its starting height while the enemy is thrown.
        positionY = transform.position.y;
    }
    void FixedUpdate()
    {
        transform.position = new Vector3(enemy.transform.position.x, positionY);
        if (!enemy.gameObject.activeSelf)
        {
            Destroy(gameObject);
        }
    }

    public void EndTornado()
    {
        // A third of the saved weapon's maxDamage plus 1, using integer division.
        int damage = ((WeaponObject)Resources.Load("Prefabs/Item/Weapon/" + PlayerPrefs.GetInt("Weapon"))).maxDamage/3 + 1;
        enemy.TakeDamage(damage, 0);
        Destroy(gameObject);
    }
    public void Destroy()
    {
        Destroy(gameObject);
    }
}
