/*
 * Holds the equipped shield's stats and drives the "AttackUnit" animator flag, which
 * PlayerController reads as blocking. AttackunitStart and AttackunitDisable record whether the
 * block button is held. Each Update copies the stamina cost and knockback from the shield asset
 * and sets the flag.
 */
using UnityEngine;

public class ShieldController : MonoBehaviour
{
    public int shieldStaminaExtension;
    public float knockBack = 1F;


    public ShieldObject shield;

    Animator animator;
    PlayerController player;
    bool pressButton;
    public bool maneken;

    void Start()
    {
        animator = GetComponentInParent<Animator>();
        player = GetComponentInParent<PlayerController>();
    }

    public bool isPerfectBlock
    {
        get
        {
            // Random.Range with ints returns 0 to 99, so a chance of 30 succeeds about 30 times in
            // 100.
            return shield.perfectBlockChance > Random.Range(0, 100) ? true : false;
        }
    }

    public bool isAttackUnit
    {
        get
        {
            return animator.GetBool("AttackUnit");
        }
    }

    public void AttackunitStart()
    {
        pressButton = true;
    }

    public void AttackunitDisable()
    {
        pressButton = false;
    }

    void Update()
    {
        if(!maneken)
        {
            shieldStaminaExtension = shield.staminaExtension;
            knockBack = shield.knockBack;
            // stamina > cost - 1 means stamina must be at least the shield's stamina cost.
            animator.SetBool("AttackUnit", player.isGrounded && player.stamina > shieldStaminaExtension - 1 && pressButton);
        }
    }

    public void Equip(ShieldObject shield)
    {
        this.shield = shield;
        GetComponent<SpriteRenderer>().sprite = shield.sprite;
    }
}
