// The host's part: Unity would read these two scenes and the prefabs from its own files; here they
// are built in code with blank sprites and silent clips, and wired as the scripts expect.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// This is set on the first Start so builders and prefabs are registered once; later Starts
    /// only reset. The prefabs outlive Engine.Reset, which clears scene objects and loaded assets
    /// but not registered prefabs.
    /// </summary>
    static bool registered;
    /// <summary>
    /// MakePrefabs fills these prefabs, and the Run builder places them into pools, the scroll's
    /// effects and the waves.
    /// </summary>
    static GameObject enemy, coin, crystal, healthPotion, staminaPotion, scroll, fireball, golem, fastAttack;

    /// <summary>
    /// A fresh start of the program: no objects, no save, the menu loaded.
    /// </summary>
    public static void Start()
    {
        if (!registered)
        {
            registered = true;
            Engine.Prefabs(MakePrefabs);
            Engine.Scene(1, Menu);
            Engine.Scene(2, Run);
        }
        // Order matters: Reset drops every object and the clock, and DeleteAll empties the save.
        // Only then is scene 1 built, so the menu starts clean.
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene(1);
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        // Parenting without keeping the world position, then setting the local one, makes x and y
        // relative to the parent. A null parent leaves the object at the root.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static T Make<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
    {
        return Make(name, parent, x, y).AddComponent<T>();
    }

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Makes one sprite-renderer object per name, all at the parent's origin and in the order
    /// given, so paired parts are left then right.
    /// </summary>
    static GameObject[] Parts(Transform parent, params string[] names)
    {
        return names.Select(name => Make<SpriteRenderer>(name, parent).gameObject).ToArray();
    }

    static AudioClip[] Clips(params string[] names)
    {
        // The clips are silent and only carry a name.
        return names.Select(name => new AudioClip { name = name }).ToArray();
    }

    static GameObject Prefab<T>(string path, float lifeTime = 0) where T : Component
    {
        // The object is named after the last path segment, so Prefabs/UI/TextOnSpot makes
        // TextOnSpot.
        GameObject prefab = Make(path.Split('/').Last());
        prefab.AddComponent<T>();
        // A lifeTime of 0 adds no LifeTime component, so copies of such a prefab stay until
        // something else removes them.
        if (lifeTime > 0)
        {
            prefab.AddComponent<LifeTime>().lifeTime = lifeTime;
        }
        // Registering under the path lets Resources.Load(path) return this object.
        Engine.Asset(path, prefab);
        return prefab;
    }

    static GameObject Drop(string name, DropItem.Type type)
    {
        GameObject drop = Make(name);
        drop.AddComponent<DropItem>().type = type;
        // A half-unit trigger collider, so a touch sends OnTriggerEnter2D to the DropItem instead
        // of stopping the player.
        BoxCollider2D box = drop.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(0.5f, 0.5f);
        return drop;
    }

    static void MakePrefabs()
    {
        // The damage text lasts one second. DamageText finds the Text on this same object, since
        // GetComponentInChildren includes the object itself.
        GameObject text = Prefab<Text>("Prefabs/UI/TextOnSpot", 1);
        text.AddComponent<DamageText>();
        ParameterController parameter = Prefab<ParameterController>("Prefabs/UI/Parameter").GetComponent<ParameterController>();
        parameter.nameParameter = Make<Text>("Name", parameter.transform);
        parameter.slider = Make<Slider>("Slider", parameter.transform);
        EnemyHealthBar healthBar = Prefab<EnemyHealthBar>("Prefabs/UI/EnemyHealthBar").GetComponent<EnemyHealthBar>();
        healthBar.text = Make<Text>("Health", healthBar.transform);
        // These paths end in the names BuffsController loads by buff id: fire lasts 5 seconds and
        // ice lasts 3.
        Prefab<FireBuff>("Prefabs/Effects/FireEffect", 5);
        Prefab<IceBuff>("Prefabs/Effects/IceEffect", 3);
        // The tornado ends by its animation's EndTornado event.
        Prefab<TornadoBuff>("Prefabs/Effects/TornadoEffect");

        enemy = Make("Enemy");
        enemy.tag = "Enemy";
        enemy.layer = LayerMask.NameToLayer("Enemy");
        EnemyController enemyController = enemy.AddComponent<EnemyController>();
        // Made inside MakePrefabs, the death particle is a prefab too, not a scene object.
        enemyController.deathParticle = Make("DeathParticle");
        enemyController.damage = 5;
        enemyController.health = 30;
        enemyController.attackKnockBack = 2;
        // Enemy numbers: 5 damage, 30 health, knock-back 2 and 2 coins dropped.
        enemyController.dropCoinCount = 2;
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<BoxCollider2D>();
        enemy.AddComponent<Animator>();

        coin = Drop("Coin", DropItem.Type.Coin);
        crystal = Drop("Crystal", DropItem.Type.Crystal);
        healthPotion = Drop("HealthPotion", DropItem.Type.HealthPotion);
        staminaPotion = Drop("StaminaPotion", DropItem.Type.StaminaPotion);
        scroll = Drop("Scroll", DropItem.Type.Scroll);
        // One blank sprite per ScrollType name, in enum order, so DropItem's random index picks
        // both the ScrollType and its sprite. With three types the index is 0, 1 or 2.
        scroll.GetComponent<DropItem>().scrollSprites = System.Enum.GetNames(typeof(ScrollType)).Select(name => new Sprite { name = name }).ToArray();

        fireball = Make("Fireball");
        fireball.AddComponent<LifeTime>().lifeTime = 5;
        FireBall fire = fireball.AddComponent<FireBall>();
        fire.speed = 5;
        fire.destroyParticle = Make("Explosion");
        // The explosion's copies last one second.
        fire.destroyParticle.AddComponent<LifeTime>().lifeTime = 1;
        // A gravity scale of 0 keeps the fireball from falling under physics.
        fireball.AddComponent<Rigidbody2D>().gravityScale = 0;
        fireball.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);

        // The golem's animation sends Attack and, after its End trigger, End.
        golem = Make("Golem");
        Golem golemController = golem.AddComponent<Golem>();
        golemController.speed = 1;
        golemController.radius = 1.5f;
        golemController.lifeTime = 5;
        // The attack point is a child one unit to the right of the golem.
        golemController.attackPoint = Make("AttackPoint", golem.transform, 1).transform;
        golem.AddComponent<Rigidbody2D>();
        golem.AddComponent<BoxCollider2D>();
        golem.AddComponent<Animator>();
        golem.AddComponent<AudioSource>();

        fastAttack = Make("FastAttack");
        fastAttack.AddComponent<FastAttack>();
        fastAttack.AddComponent<LifeTime>().lifeTime = 5;
    }

    /// <summary>
    /// The player, or the shop's mannequin: the body parts each item slot equips.
    /// </summary>
    static PlayerController Player(string name, bool maneken)
    {
        GameObject player = Make(name, null, 0, -0.5f);
        player.tag = "Player";
        PlayerController playerController = player.AddComponent<PlayerController>();
        playerController.maneken = maneken;
        playerController.moveSpeed = 3;
        playerController.health = 20;
        playerController.damageSound = Clips("Hurt")[0];
        // The ground check sits 0.5 below a body at y -0.5, so at world y -1. The run's ground,
        // centred at -1.5 with height 1, has its top there too.
        playerController.groundCheckPosition = Make("GroundCheck", player.transform, 0, -0.5f).transform;
        // Both run particles start hidden.
        playerController.runParticle = new[] { Hidden(Make("RunParticle1", player.transform)), Hidden(Make("RunParticle2", player.transform)) };
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        BodyController body = player.AddComponent<BodyController>();
        body.weapon = Parts(player.transform, "Weapon");
        body.weapon[0].transform.localPosition = new Vector3(0.8f, 0);
        // The trail starts hidden; WeaponController.TrailPlay turns it off and on to replay it.
        body.weapon[0].AddComponent<WeaponController>().trail = Hidden(Make("Trail", body.weapon[0].transform));
        body.shield = Parts(player.transform, "Shield");
        // The shield's controller gets the same mannequin flag as the body.
        body.shield[0].AddComponent<ShieldController>().maneken = maneken;
        body.helmet = Parts(player.transform, "Helmet");
        body.chest = Parts(player.transform, "Chest");
        body.shoulder = Parts(player.transform, "ShoulderLeft", "ShoulderRight");
        body.forearm = Parts(player.transform, "ForearmLeft", "ForearmRight");
        body.hip = Parts(player.transform, "HipLeft", "HipRight");
        body.shin = Parts(player.transform, "ShinLeft", "ShinRight");
        return playerController;
    }

    static GameManager Manager(Transform screen)
    {
        // GameManager is a root object, with its coin and crystal texts under the given screen.
        // Each scene builds its own.
        GameManager gameManager = Make<GameManager>("GameManager");
        gameManager.coinText = Make<Text>("CoinText", screen);
        gameManager.crystalText = Make<Text>("CrystalText", screen);
        return gameManager;
    }

    static void Potions(Transform screen, PlayerController player)
    {
        PotionController potions = Make<PotionController>("Potions");
        potions.healthPotionText = Make<Text>("HealthPotionText", screen);
        potions.staminaPotionText = Make<Text>("StaminaPotionText", screen);
        // The potion controller is tied to the body it serves: the mannequin in the menu, the
        // player in the run.
        potions.player = player;
    }

    /// <summary>
    /// Scene 1: the menu with the equipment shop; its play button sends SceneTransition.LoadScene(2).
    /// </summary>
    static void Menu()
    {
        GameObject screen = Make("Screen");
        Manager(screen.transform);
        SoundManager sound = Make<SoundManager>("SoundManager");
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.musics = Clips("DeathTheme", "MainTheme");
        sound.changeSpeed = 1;
        sound.gameObject.AddComponent<Singleton>();
        // The play button's LoadScene(2) lands on this SceneTransition; Host's send passes the 2
        // as an int.
        Make<SceneTransition>("SceneTransition");
        PlayerController maneken = Player("Maneken", true);
        Potions(screen.transform, maneken);

        GameObject shop = Make("Shop");
        shop.AddComponent<ShopController>();
        shop.AddComponent<Animator>();
        SlotManager slotManager = shop.AddComponent<SlotManager>();
        slotManager.itemName = Make<Text>("ItemName", shop.transform);
        slotManager.parameters = Make("Parameters", shop.transform);
        slotManager.sliderItemLvl = Make<Slider>("ItemLevel", shop.transform);
        slotManager.upgradeButton = Make<UpgradeItemButton>("UpgradeButton", shop.transform);
        Make<Text>("Price", slotManager.upgradeButton.transform);
        slotManager.upgradeButton.coinImage = Make<Image>("CoinImage", slotManager.upgradeButton.transform);
        // This finds the CoinText that Manager made a few lines above, so Manager must run first.
        slotManager.upgradeButton.textCoin = GameObject.Find("CoinText").GetComponent<Text>();
        BodyController body = maneken.GetComponent<BodyController>();
        // One slot per SlotType, named like WeaponSlot. Its dummy sprites are the mannequin's
        // renderers for that slot, so paired slots get two.
        foreach (SlotType type in System.Enum.GetValues(typeof(SlotType)))
        {
            EquipmentSlot slot = Make<EquipmentSlot>(type + "Slot", shop.transform);
            slot.type = type;
            slot.itemSlotImage = slot.gameObject.AddComponent<Image>();
            slot.dummySprite = body.Get(type).Select(part => part.GetComponent<SpriteRenderer>()).ToArray();
        }
    }

    /// <summary>
    /// Scene 2: the run. The host's taps reach Menu, PauseMenu, RewardButton, Potions, Scroll, Buffs,
    /// MagicStar and Shield; the animations' events reach Player, Golem(Clone) and TornadoEffect(Clone).
    /// </summary>
    static void Run()
    {
        GameObject camera = Make("Main Camera", null, 3);
        BGScroller background = Make<BGScroller>("Background");
        // With parallax 0.5 the background moves half as far as the camera: a camera going from x
        // 3 to x 13 shifts it by 5.
        background.cameraTransform = camera.transform;
        background.parallax = 0.5f;
        GameObject ground = Make("Ground", null, 0, -1.5f);
        ground.layer = LayerMask.NameToLayer("Ground");
        // The ground's collider is 40 units wide and 1 high, centred at y -1.5.
        ground.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
        ground.AddComponent<FloorMove>().floor = Make("Floor", null, 0, -1.5f);
        ground.GetComponent<FloorMove>().floor.AddComponent<SpriteRenderer>().size = new Vector2(5, 1);

        ObjectPooler coinPool = null;
        foreach (GameObject drop in new[] { coin, crystal, healthPotion, staminaPotion, scroll })
        {
            ObjectPooler pool = Make<ObjectPooler>(drop.name + "Pool");
            pool.pooledObject = drop;
            // Each drop type gets a pool of 5.
            pool.pooledAmount = 5;
            // coinPool keeps the first pool made, which is the coin's, since coin leads the array;
            // MagicStar draws from it.
            coinPool = coinPool ?? pool;
        }
        Make("ParticlePool");
        Make<MonsterSoundPool>("MonsterSoundPool").monsterClips = Clips("Death", "Hit1", "Hit2");

        MenuController menu = Make<MenuController>("Menu");
        menu.infoScreen = Make("InfoScreen", menu.transform);
        // The death menu starts hidden, and the reward button inside it goes with it.
        menu.deathMenu = Hidden(Make("DeathMenu", menu.transform));
        menu.gameManager = Manager(menu.infoScreen.transform);
        menu.reward = Make<RewardButton>("RewardButton", menu.deathMenu.transform);
        // The reward pays 100 coins into this run's own GameManager.
        menu.reward.reward = 100;
        menu.reward.gameManager = menu.gameManager;
        Hidden(Make("PauseMenu", menu.transform)).AddComponent<PauseMenuController>();
        Make<SceneTransition>("SceneTransition");

        PlayerController player = Player("Player", false);
        player.menu = menu;
        player.comboController = Make<ComboController>("Combo");
        player.comboController.comboText = Make<Text>("ComboText", menu.infoScreen.transform);
        // Only the run's player gets a rigidbody and collider; the mannequin has neither.
        player.gameObject.AddComponent<Rigidbody2D>();
        player.gameObject.AddComponent<BoxCollider2D>();
        Potions(menu.infoScreen.transform, player);
        SmoothFollow follow = camera.AddComponent<SmoothFollow>();
        follow.target = player.transform;
        // The camera aims 3 ahead, 0.5 above and 10 back. At a speed of 5 and 0.02-second frames,
        // the lerp closes a tenth of the gap each frame.
        follow.offset = new Vector3(3, 0.5f, -10);
        follow.smoothSpeed = 5;
        ground.AddComponent<FloorMovement>().player = player;

        foreach (string bar in new[] { "HealthBar", "StaminaBar" })
        {
            Slider slider = Make<Slider>(bar, menu.infoScreen.transform);
            slider.maxValue = 100;
            slider.gameObject.AddComponent<HealthAndStaminaBar>();
            // GameObject.Find returns the slider just made, since it is active, and its text goes
            // under it.
            Make<Text>(bar + "Text", GameObject.Find(bar).transform);
        }
        Slider cooldown = Make<Slider>("AttackCooldown", menu.infoScreen.transform);
        cooldown.maxValue = 100;
        cooldown.gameObject.AddComponent<SliderCooldown>();
        cooldown.gameObject.AddComponent<Animator>();
        ScrollController scrollButton = Make<ScrollController>("Scroll", menu.infoScreen.transform);
        // The scroll button starts not interactable, so Host's send refuses it while it stays so.
        scrollButton.gameObject.AddComponent<Button>().interactable = false;
        scrollButton.image = scrollButton.gameObject.AddComponent<Image>();
        scrollButton.sliderImage = Make<Image>("ScrollSlider", scrollButton.transform);
        scrollButton.player = player.gameObject;
        // The effects follow ScrollType's order: Fireball, Golem, FastAttack.
        scrollButton.effects = new[] { fireball, golem, fastAttack };
        Make<BuffsController>("Buffs");
        MagicStar star = Make<MagicStar>("MagicStar", null, 5, -0.5f);
        star.coinPool = coinPool;
        // The two bounds of the coins MagicStar drops: 1 and 5.
        star.dropCoinCountRange = new[] { 1, 5 };

        // needProgress is not set, so it stays 0. The first NextWave call, with currentWave 1,
        // gives progress 0 and marks the stage complete.
        StageController stage = Make<StageController>("StageProgress", menu.infoScreen.transform);
        stage.stageProgressSlider = stage.gameObject.AddComponent<Slider>();
        stage.progressText = Make<Text>("StageText", stage.transform);
        // With the stage linked, CheckReward shows the reward button only after the stage is
        // beaten.
        menu.reward.stage = stage;
        // The spawner is a child of the camera, 5 units ahead, so it moves with it.
        SpawnManager spawner = Make<SpawnManager>("SpawnManager", camera.transform, 5);
        // Two waves of the same enemy prefab: 2 enemies, then 3.
        spawner.waves = new List<Wave>
        {
            new Wave { enemyPrefabs = new[] { enemy, enemy } },
            new Wave { enemyPrefabs = new[] { enemy, enemy, enemy } }
        };
    }
}
