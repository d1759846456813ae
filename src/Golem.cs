/*
 * Summoned ally that walks right, hits enemies in a circle around attackPoint and ends after
 * lifeTime seconds. Attack and End do that work but are not called here; expiry only sets the End
 * animator trigger.
 */
using UnityEngine;

public class Golem : MonoBehaviour
{
    WeaponController weapon;
    Rigidbody2D rb;
    public float speed;
    public Transform attackPoint;
    public float radius;
    public float lifeTime;
    float lifeTimeCount;



    private void Start()
    {
        lifeTimeCount = Time.time + lifeTime;
        rb = GetComponent<Rigidbody2D>();
        weapon = FindObjectOfType<WeaponController>();
    }

    private void FixedUpdate()
    {
        rb.velocity = Vector2.right * speed;
        // The trigger is set again on every physics step after expiry until the object is
        // destroyed.
        if (lifeTimeCount < Time.time)
        {
            GetComponent<Animator>().SetTrigger("End");
        }
    }

    public void End()
    {
        Destroy(gameObject);
    }

    public void Attack()
    {
        // 1.5 times maxDamage truncated toward zero: 25 gives 37.
        Fight2D.Action(attackPoint.position, radius, (int)(weapon.weapon.maxDamage*1.5) , weapon.weapon.knockBackRange);
        GetComponent<AudioSource>().Play();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Enemy")
        {
            EnemyController currentEnemy = collision.gameObject.GetComponent<EnemyController>();
            // Touching an enemy only pushes it with 1.5 times the weapon's knockback and deals no
            // damage.
            currentEnemy.TakeKnockBack(weapon.weapon.knockBackRange * 1.5f);
        }
    }
}
