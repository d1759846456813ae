using UnityEngine;

public class WeaponController : MonoBehaviour
{
    public WeaponObject weapon;
    public float attackDelayInSecond;
    public float attackDelayCount;
    public GameObject trail;

    public void Equip(WeaponObject weapon)
    {
        this.weapon = weapon;
        GetComponent<SpriteRenderer>().sprite = weapon.sprite;
        attackDelayInSecond = weapon.attackDelayInSecond;
    }

    /// <summary>
    /// Called from the player's attack animation; strikes only when the delay has passed.
    /// </summary>
    public void Attack()
    {
        if (attackDelayCount <= Time.time)
        {
            Fight2D.Action(transform.position, weapon);
            attackDelayCount = Time.time + attackDelayInSecond;
        }
    }

    /// <summary>
    /// Turning the trail off and on again restarts it.
    /// </summary>
    public void TrailPlay()
    {
        trail.SetActive(false);
        trail.SetActive(true);
    }
}
