/*
 * Runs one enemy's life. Awake wires up the loot pools, a floating health bar and a death particle
 * kept outside the enemy. TakeDamage lowers health, shows a number, plays a hit sound and raises
 * OnHealthChanged for the bar. Knockback is only recorded by TakeKnockBack and applied as one
 * impulse on the next physics step, while the four-argument TakeDamage arms a damage-over-time
 * that Update ticks through the normal TakeDamage. On death the enemy drops loot, refills its
 * health and bar, adds a combo and deactivates itself, and its OnDisable then removes attached
 * effects.
 */
using System;
using UnityEngine;
/// <summary>
/// Payload for OnHealthChanged: the health left after a hit and the damage dealt; the death call
/// sends zero for both.
/// </summary>
public struct HealthChangeEventArgs
{
    public int health;
    public int damage;

    public HealthChangeEventArgs(int health, int damage)
    {
        this.health = health;
        this.damage = damage;
    }
}

public class EnemyController : MonoBehaviour
{
    #region carryPotion
    /// <summary>
    /// Index 0 holds the health potion pool and index 1 the stamina potion pool; DropPotion picks
    /// between them.
    /// </summary>
    ObjectPooler[] potionsPool = new ObjectPooler[2];
    #endregion
    public GameObject deathParticle;
    GameObject deathParticleCopy;
    Animator anim;
    public delegate void HealthChangeHandler(object sender, HealthChangeEventArgs args);
    public event HealthChangeHandler OnHealthChanged;
    Rigidbody2D enemyBody;
    EnemyHealthBar healthbar;
    public int dropCoinCount = 1;
    /// <summary>
    /// Drop chances are percentages compared against Random.Range(0, 100), which yields 0 to 99.
    /// </summary>
    public int crystalDropChance = 10;
    public int scrollDropChance = 8;
    public int potionDropChance = 10;
    ObjectPooler coinPool;
    ObjectPooler crystalPool;
    ObjectPooler scrollPool;
    ComboController comboController;
    public int damage;
    public int health;
    [HideInInspector]
    public int standartHealth;
    public float attackKnockBack;
    GameObject damageText;
    private bool knockBackEnemy;
    private float knockBackRange;
    /// <summary>
    /// Damage-over-time state: ldTime is the absolute end time, ldPauseCount the time of the next
    /// tick and longDamage whether it is running.
    /// </summary>
    float ldTime;
    float ldPauseOnDamage;
    float ldKnockBackRange;
    float ldPauseCount;
    int ldDamage;
    bool longDamage;
    private void Awake()
    {
        coinPool = GameObject.Find("CoinPool").GetComponent<ObjectPooler>();
        crystalPool = GameObject.Find("CrystalPool").GetComponent<ObjectPooler>();
        potionsPool[0] = GameObject.Find("HealthPotionPool").GetComponent<ObjectPooler>();
        potionsPool[1] = GameObject.Find("StaminaPotionPool").GetComponent<ObjectPooler>();
        scrollPool = GameObject.Find("ScrollPool").GetComponent<ObjectPooler>();
        comboController = FindObjectOfType<ComboController>();
        damageText = Resources.Load("Prefabs/UI/TextOnSpot") as GameObject;
        // The bar is placed 0.4 units above the collider's top edge and parented with its world
        // position kept, so it follows the enemy.
        GameObject currentObject = Instantiate(Resources.Load("Prefabs/UI/EnemyHealthBar")) as GameObject;
        currentObject.gameObject.transform.position = new Vector3(transform.position.x,
            GetComponent<Collider2D>().bounds.size.y / 2 + transform.position.y+0.4f,0);
        currentObject.transform.SetParent(transform, true);
        // The copy lives under ParticlePool rather than on the enemy, so it keeps playing after
        // the enemy is deactivated on death.
        deathParticleCopy = Instantiate(deathParticle, GameObject.Find("ParticlePool").transform);
        deathParticleCopy.AddComponent<AudioSource>();
        deathParticleCopy.GetComponent<AudioSource>().pitch = 2.4f;
        deathParticleCopy.GetComponent<AudioSource>().volume = 0.4f;
        // Clip 0 of the monster pool is the death sound; hit sounds use clips 1 and 2.
        deathParticleCopy.GetComponent<AudioSource>().clip = FindObjectOfType<MonsterSoundPool>().monsterClips[0];
        deathParticleCopy.SetActive(false);
    }
    /// <summary>
    /// Looked up on each access; the AudioSource exists only once Start has added it.
    /// </summary>
    AudioSource source { get { return GetComponent<AudioSource>(); } }
    void Start()
    {
        gameObject.AddComponent<AudioSource>();
        source.playOnAwake = false;
        source.volume = 0.4f;
        source.pitch = 2.0f;
        standartHealth = health;
        enemyBody = GetComponent<Rigidbody2D>();
        healthbar = GetComponentInChildren<EnemyHealthBar>();
        anim = GetComponent<Animator>();
    }

    private void FixedUpdate()
    {
        // The flag is set by TakeKnockBack or a player collision and consumed here, so each
        // request gives one impulse; the fixed upward 2 adds a small hop to every knockback.
        if (knockBackEnemy == true)
        {
            enemyBody.AddForce(new Vector2(knockBackRange, 2), ForceMode2D.Impulse);
            knockBackEnemy = false;
        }
    }

    private void Update()
    {
        #region longDamage
        if (longDamage == true)
        {
            // Ticks are scheduled by adding the pause to the previous tick time, so with ldTime 3
            // and pause 1 started at time 10 ticks land after 11, 12 and 13, the last in the same
            // frame that the end check stops it.
            if (ldPauseCount<Time.time)
            {
                ldPauseCount += ldPauseOnDamage;
                TakeDamage(ldDamage, ldKnockBackRange);
            }
            if (ldTime < Time.time)
            {
                longDamage = false;
            }

        }
        #endregion
    }

    public void TextDamage(String str, Color color, int fontSize = 50, float addY = 1)
    {
        GameObject obj = Instantiate(damageText);
        obj.GetComponent<DamageText>().displayText = str;
        obj.GetComponent<DamageText>().fontSize = fontSize;
        obj.GetComponent<DamageText>().color = color;
        obj.transform.position = new Vector2(transform.position.x, transform.position.y + addY);
    }
    /// <summary>
    /// Instant hit path, also used by the damage-over-time ticks and by buffs passing zero
    /// knockback.
    /// </summary>
    public void TakeDamage(int damage, float knockBackRange, bool isCrit = false)
    {
        TakeKnockBack(knockBackRange);
        health = health - damage;
        if (isCrit)
        {
            TextDamage(damage + " Crit!", Color.red, 62);
        }
        else
        {
            TextDamage(damage.ToString(), Color.red);
        }
        // The int overload of Random.Range excludes 3, so clip 1 or 2 is played.
        source.PlayOneShot(FindObjectOfType<MonsterSoundPool>().monsterClips[UnityEngine.Random.Range(1, 3)]);
        if (health <= 0)
        {
            // Health is reported as zero with zero damage, so the bar does not shrink before
            // HealthReset restores it.
            OnHealthChanged(this, new HealthChangeEventArgs(0, 0));
            DropMoney();
            DropCrystal();
            DropPotion();
            DropScroll();
            // Loot is dropped at the current position before deactivation, and health and bar are
            // refilled so the next activation starts full.
            HealthReset();
            longDamage = false;
            comboController.AddCombo();
            PlayDeathParticle();
            // Deactivation runs OnDisable, which calls Destroy on every IEffect found under this
            // enemy.
            gameObject.SetActive(false);
        }
        else
        {
            anim.SetTrigger("Damage");
            OnHealthChanged(this, new HealthChangeEventArgs(health, damage));
        }
    }

    private void PlayDeathParticle()
    {
        // Switching it off first restarts the particle and its sound even if the previous death
        // effect is still playing.
        deathParticleCopy.SetActive(false);
        deathParticleCopy.transform.position = transform.position;
        deathParticleCopy.SetActive(true);
    }

    /// <summary>
    /// Only stores state for Update; a new call replaces a running damage-over-time instead of
    /// stacking with it.
    /// </summary>
    public void TakeDamage(int ldDamage, float ldKnockBackRange, float ldTime, float ldPauseOnDamage)
    {
        longDamage = true;
        this.ldTime = ldTime + Time.time;
        this.ldPauseOnDamage = ldPauseOnDamage;
        this.ldDamage = ldDamage;
        this.ldKnockBackRange = ldKnockBackRange;
        // The first tick comes one pause after the call, not immediately.
        ldPauseCount = Time.time + ldPauseOnDamage;
    }

    public void TakeKnockBack(float knockBackRange)
    {
        this.knockBackRange = knockBackRange;
        // A range of zero requests no impulse at all; negative values push left.
        knockBackEnemy = knockBackRange==0 ? false : true;
    }

    void DropMoney()
    {
        for (int i = 0; i < dropCoinCount; i++)
        {
            GameObject coin = coinPool.GetPooledObject();
            coin.transform.position = transform.position;
            coin.SetActive(true);
        }
    }

    void DropScroll()
    {
        // With scrollDropChance 8 the rolls 0 to 8 pass, 9 chances in 100.
        if (UnityEngine.Random.Range(0, 100) <= scrollDropChance)
        {
            GameObject scroll = scrollPool.GetPooledObject();
            scroll.transform.position = transform.position;
            scroll.SetActive(true);
        }
    }
    void DropCrystal()
    {
        if (UnityEngine.Random.Range(0, 100) <= crystalDropChance)
        {
            GameObject crystal = crystalPool.GetPooledObject();
            crystal.transform.position = transform.position;
            crystal.SetActive(true);
        }
    }
    void DropPotion()
    {
        // Strict less-than here, so potionDropChance 10 passes rolls 0 to 9, exactly 10 in 100.
        if (UnityEngine.Random.Range(0, 100) < potionDropChance)
        {
            int random = UnityEngine.Random.Range(0, 100);
            // Rolls 51 to 99 pick the health potion and 0 to 50 the stamina potion.
            GameObject potion = potionsPool[random > 50 ? 0 : 1].GetPooledObject();
            potion.transform.position = transform.position;
            potion.SetActive(true);
        }
    }

    void HealthReset()
    {
        health = standartHealth;
        healthbar.Reset();
    }

    public void RemoveAllEffect()
    {
        IEffect[] currentEffects = GetComponentsInChildren<IEffect>();
        foreach (IEffect effect in currentEffects)
        {
            effect.Destroy();
        }
        
    }

    private void OnDisable()
    {
        RemoveAllEffect();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Bumping the player reuses the last stored range; if the enemy was never hit that range
        // is zero and only the upward part of the impulse applies.
        if(collision.gameObject.tag == "Player")
        {
            knockBackEnemy = true;
        }
    }

}
