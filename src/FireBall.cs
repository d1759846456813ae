/*
 * Projectile that flies right at a constant speed. When it hits an Enemy-tagged object it deals
 * the current weapon's minimum damage with 1.5 times its knockback, attaches a fire effect to that
 * enemy, spawns a burst particle and destroys its LifeTime parent.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{
    WeaponController weaponController;
    Rigidbody2D rb;
    GameObject fireeffect;
    public GameObject destroyParticle;
    public float speed;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        weaponController = FindObjectOfType<WeaponController>();
        fireeffect = Resources.Load("Prefabs/Effects/FireEffect") as GameObject;
    }

    void Update()
    {
        // Velocity is set every frame, so gravity and collisions cannot slow it down.
        rb.velocity = Vector2.right * speed;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            EnemyController currentEnemy = collision.gameObject.GetComponent<EnemyController>();
            currentEnemy.TakeDamage(weaponController.weapon.minDamage, weaponController.weapon.knockBackRange*1.5f);
            // The lifetime is written to the loaded prefab before instantiating, so the copy
            // parented to the enemy starts with 10 seconds.
            fireeffect.GetComponent<LifeTime>().SetLifeTime(10);
            Instantiate(fireeffect, currentEnemy.transform);
            Instantiate(destroyParticle, transform.position, Quaternion.identity);
            Destroy(GetComponentInParent<LifeTime>().gameObject);
        }
    }
}
