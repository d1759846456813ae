/*
 * Resolves melee hits against colliders on the Enemy layer inside a circle. The weapon overload
 * rolls damage, crit and mass attack, then hits the nearest collider or every enemy in range,
 * showing MISS when nothing is hit; the radius overload always hits every enemy in range. After
 * each hit a buff is applied through BuffsController when buffId is nonzero and the enemy
 * survived.
 */
using UnityEngine;
using System.Linq;
using System;
using UnityEngine.SceneManagement;

public class Fight2D : MonoBehaviour
{
    /// <summary>
    /// Returns the GameObject of the collider closest to position, or null for an empty array; on a
    /// tie the earlier collider is kept.
    /// </summary>
    static GameObject NearTarget(Vector3 position, Collider2D[] array)
    {
        Collider2D current = null;
        float dist = Mathf.Infinity;
        foreach (Collider2D coll in array)
        {
            float curDist = Vector3.Distance(position, coll.transform.position);
            if (curDist < dist)
            {
                current = coll;
                dist = curDist;
            }
        }
        return (current != null) ? current.gameObject : null;
    }

    public static void Action(Vector2 point, float radius, int damage, float knockBackRange)
    {
        // The mask has only the Enemy layer's bit set, so colliders on other layers are ignored.
        Collider2D[] collision = Physics2D.OverlapCircleAll(point, radius, 1 << LayerMask.NameToLayer("Enemy"));
        bool massCrit = collision.Any(c =>c.GetComponent<EnemyController>()!=null);
        if (massCrit == true)
        {
            // The label is placed once, on the first enemy found, not on each target.
            collision.First(c => c.GetComponent<EnemyController>()!=null).GetComponent<EnemyController>().TextDamage("Mass Attack!", new Color(236 / 255f, 124 / 255f, 38 / 255f),50,2);
            foreach (Collider2D coll in collision)
            {
                if (coll.GetComponent<EnemyController>())
                {
                    EnemyController enemy = coll.GetComponent<EnemyController>();
                    enemy.TakeDamage(damage, knockBackRange);
                    if (BuffsController.buffId != 0)
                    {
                        // Enemies killed by the hit are already deactivated, so buffs are only
                        // attached to survivors.
                        if (enemy.gameObject.activeSelf)
                        {
                            BuffsController.Activate(enemy);
                        }
                    }
                }
            }
        }
    }

    public static void Action(Vector2 point, WeaponObject  weapon)
    {
        // Weapon range is scaled to world units: range 10 gives a 1.3-unit radius.
        float radius = weapon.range*0.13f;
        // The int overload excludes the upper bound, hence maxDamage + 1 so maxDamage itself can
        // be rolled.
        int damage = UnityEngine.Random.Range(weapon.minDamage,weapon.maxDamage + 1);
        float knockBackRange = weapon.knockBackRange;
        Collider2D[] collision = Physics2D.OverlapCircleAll(point, radius, 1 << LayerMask.NameToLayer("Enemy"));
        // Rolls run from 0 to 99, so critChance 25 crits on 0 to 24, 25 chances in 100.
        bool isCrit = weapon.critChance > UnityEngine.Random.Range(0, 100);
        // Counts every collider found, so a mass attack needs at least two colliders in the
        // circle; otherwise the single-target path runs.
        bool massCrit = (weapon.massAttackChance > UnityEngine.Random.Range(0, 100) && collision.Select(c=>c.GetComponent<EnemyController>()).Count() > 1);
        if (isCrit)
        {
            // A crit replaces the roll with maxDamage plus 20 per whole hundred plus 1, using
            // integer division: 250 gives 250 + 40 + 1 = 291, and 50 gives 51.
            damage = weapon.maxDamage + ((weapon.maxDamage /100)*20 + 1);
        }
        if(massCrit == false)
        {
            // Nearest to the attack point, not to the player.
            GameObject target = NearTarget(point, collision);
            if (target != null && target.GetComponent<EnemyController>() !=null)
            {
                EnemyController enemy = target.GetComponent<EnemyController>();
                enemy.TakeDamage(damage, knockBackRange,isCrit);
                if (BuffsController.buffId != 0)
                {
                    if (enemy.gameObject.activeSelf)
                    {
                        BuffsController.Activate(enemy);
                    }
                }
            }
            else
            {
                // Shown when no collider is in range or the nearest one has no EnemyController.
                MissText(point);
            }
        }
        else
        {
            if (collision.Any(c => c.GetComponent<EnemyController>() != null))
            {
                collision.First(c => c.GetComponent<EnemyController>() != null).GetComponent<EnemyController>()
                    .TextDamage("Mass Attack!", new Color(236 / 255f, 124 / 255f, 38 / 255f), 50, 2);
                foreach (Collider2D coll in collision)
                {
                    if (coll.GetComponent<EnemyController>())
                    {
                        EnemyController enemy = coll.GetComponent<EnemyController>();
                        enemy.TakeDamage(damage, knockBackRange,isCrit);
                        if (BuffsController.buffId != 0)
                        {
                            if (enemy.gameObject.activeSelf)
                            {
                                BuffsController.Activate(enemy);
                            }
                        }
                    }
                }
            }
            else
            {
                MissText(point);
            }
        }
    }


    /// <summary>
    /// Loads the prefab on each call and places white text half a unit up and right of the attack
    /// point.
    /// </summary>
    static void MissText(Vector2 point)
    {
        GameObject prefab = Resources.Load("Prefabs/UI/TextOnSpot") as GameObject;
        GameObject obj = Instantiate(prefab);
        obj.GetComponent<DamageText>().displayText = "MISS";
        obj.GetComponent<DamageText>().color = Color.white;
        obj.transform.position = new Vector2(point.x+0.5f, point.y+0.5f);
    }
}
