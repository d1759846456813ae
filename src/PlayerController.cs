/*
 * Drives the player character: it runs forward at a fixed speed while grounded, takes damage and
 * knockback from enemies, blocks with the shield and regains stamina over time. Start collects the
 * child controllers and equips one item per SlotType from resources, at the saved level or at a
 * fixed level when enableMainEquipment is set. It adds their health bonuses to maximum health.
 * Update checks the ground and regenerates stamina, and FixedUpdate applies running or an ongoing
 * knockback. A collision with an object tagged "Enemy" pushes the enemy back while the shield is
 * up, and otherwise hurts the player.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [Foldout("Controller", true)]
    private WeaponController weaponController;
    private ShieldController shieldController;
    private BodyController bodyController;
    public MenuController menu;
    public ComboController comboController;

    [Foldout("Equipment", true)]
    public bool enableMainEquipment;
    public int mainItemLvl;

    [Foldout("Player Parameters", true)]
    public AudioClip damageSound;

    public Transform groundCheckPosition;
    /// <summary>
    /// When set, Update skips the ground check and stamina regeneration, so isGrounded keeps its
    /// value.
    /// </summary>
    public bool maneken;

    [Space]
    public float moveSpeed;
    public int health;
    [HideInInspector]
    public int maxHealth;
    private int healthAdd;
    public int stamina = 10;
    [HideInInspector]
    public int maxStamina;
    public int staminaRegenerationValue = 1;
    public float staminaRegenerationDelayInSecond = 3;
    private float staminaRegenerationCount;

    [Space]
    public bool isGrounded;
    public GameObject[] runParticle;

    [HideInInspector]
    public Rigidbody2D playerBody;
    Animator animator;

    /// <summary>
    /// The number of FixedUpdate steps that still apply a knockback impulse; zero means no
    /// knockback.
    /// </summary>
    int knockBackFrame;
    float knockBackRange;
    bool runChange;

    private void Awake()
    {
        // vSyncCount must be zero for targetFrameRate to take effect.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }

    public void TrailPlayWeapon()
    {
        weaponController.TrailPlay();
    }

    void Start()
    {
        shieldController = GetComponentInChildren<ShieldController>();
        weaponController = GetComponentInChildren<WeaponController>();
        bodyController = GetComponent<BodyController>();
        playerBody = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        foreach(SlotType type in System.Enum.GetValues(typeof(SlotType)))
        {
            // With enableMainEquipment, mainItemLvl is one-based, so mainItemLvl 3 loads level 2
            // for every slot.
            IItem item = (IItem)Resources.Load("Prefabs/Item/" + type + "/" + (enableMainEquipment ? mainItemLvl - 1 : PlayerPrefs.GetInt(type.ToString())));
            healthAdd += item.Equip(bodyController.Get(type));
        }
        maxStamina = stamina;
        maxHealth = health + healthAdd;
        health = maxHealth;
    }

    void Update()
    {
        if(!maneken)
        {
            // The radius is 0.001, so this tests almost a single point at groundCheckPosition,
            // against the Ground layer only.
            isGrounded = Physics2D.OverlapCircle(groundCheckPosition.position, 1f / 1000f, 1 <<  LayerMask.NameToLayer("Ground"));
            // The Knockback flag mirrors being in the air. TakeEnemyDamage reads it so that no new
            // knockback starts mid-air.
            animator.SetBool("Knockback", !isGrounded);
            StaminaRegeneration();
        }
    }


    void FixedUpdate()
    {
        // Horizontal speed is set directly each physics step, keeping the vertical velocity, only
        // while grounded and not being knocked back.
        if (isGrounded && knockBackFrame == 0)
        {
            playerBody.velocity = new Vector2(moveSpeed, playerBody.velocity.y);
        }
        if(knockBackFrame != 0)
        {
            TakeKnockBack(knockBackRange);
        }
    }

    public void TakeEnemyDamage(int damage, float knockBackRange)
    {
        health -= damage;
        comboController.ResetCombo();
        GetComponent<AudioSource>().PlayOneShot(damageSound);
        this.knockBackRange = knockBackRange;
        // A new two-step knockback starts only when Knockback is false and the range is nonzero.
        // Otherwise any running count is kept.
        knockBackFrame = animator.GetBool("Knockback") || knockBackRange == 0 ? knockBackFrame : 2;
        if (health <= 0)
        {
            // On death the game values are saved before the player is hidden and the menu is
            // shown.
            FindObjectOfType<GameManager>().SaveGameValue();
            gameObject.SetActive(false);
            menu.EnableMenu();
        }
    }

    private void TakeKnockBack(float knockBackRange)
    {
        // Each call gives an impulse back by the range and up by 3, so a two-step knockback
        // applies it twice.
        playerBody.AddForce(new Vector2(-knockBackRange, 3), ForceMode2D.Impulse);
        knockBackFrame--;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Enemy")
        {
            EnemyController enemy = collision.gameObject.GetComponent<EnemyController>();
            // isAttackUnit reads the animator flag that ShieldController sets only while grounded,
            // with enough stamina and the button held.
            if (shieldController.isAttackUnit)
            {
                enemy.TakeKnockBack(shieldController.knockBack);
                // A perfect block costs no stamina; otherwise the shield's stamina cost is
                // subtracted.
                if(shieldController.isPerfectBlock)
                {
                    TextOnSpot("Prefect Block", Color.green, fontSize: 50, 2);
                }
                else
                {
                    stamina -= shieldController.shieldStaminaExtension;
                }
            }
            else
            {
                TakeEnemyDamage(enemy.damage, enemy.attackKnockBack);
            }
        }
    }

    private void StaminaRegeneration()
    {
        if (stamina != maxStamina && staminaRegenerationCount <= Time.time)
        {
            // Adds staminaRegenerationValue at most once per delay and caps at maxStamina: with
            // value 1, stamina 9 and max 10, stamina becomes 10.
            stamina = staminaRegenerationValue + stamina > maxStamina ? maxStamina : staminaRegenerationValue + stamina;
            // The next tick is scheduled only after a regeneration. When stamina drops below max
            // after a long full spell, the first tick comes at once.
            staminaRegenerationCount = Time.time + staminaRegenerationDelayInSecond;
        }
    }

    private void Attack()
    {
        weaponController.Attack();
    }

    public void TextOnSpot(string str, Color color, int fontSize = 50, float addY = 1)
    {
        // Spawns a floating text prefab addY world units above the player, with the given text,
        // size and color.
        GameObject damageTextPrefab = Resources.Load("Prefabs/UI/TextOnSpot") as GameObject;
        GameObject damageText = Instantiate(damageTextPrefab);
        damageText.GetComponent<DamageText>().displayText = str;
        damageText.GetComponent<DamageText>().fontSize = fontSize;
        damageText.GetComponent<DamageText>().color = color;
        damageText.transform.position = new Vector2(transform.position.x, transform.position.y + addY);
    }

    public void RunParticle()
    {
        // Alternates between the two particle objects, turning one off and on again at each call.
        if (runChange)
        {
            runParticle[0].SetActive(false);
            runParticle[0].SetActive(true);
            runChange = !runChange;
        }
        else
        {
            runParticle[1].SetActive(false);
            runParticle[1].SetActive(true);
            runChange = !runChange;
        }


    }
}
