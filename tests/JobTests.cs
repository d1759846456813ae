/*
 * Plays the game end to end through the host: each test starts at the menu scene with
 * Scenes.Start, fills PlayerPrefs, then alternates "send Target Method [argument]" commands with
 * "frames N" runs, and reads the outcome back from scene objects, UI text and the save. Send and
 * Frames fail the test unless the reply starts with "sent" or "ran", while tests that expect a
 * refusal call Host.Run directly and look for "error". Menu and Run are the two starting points:
 * the shop with a chosen coin count, or a run in scene 2 with buff 0 chosen. Parallel execution is
 * switched off for the assembly, since the tests share static state such as Time and Physics2D's
 * contact set.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, through the scenes the example builds and the host's commands.
/// </summary>
public class JobTests
{
    /// <summary>
    /// A refused or failing command throws inside the host's reply check here, so the test stops at
    /// the step that went wrong.
    /// </summary>
    static void Send(string command) => Assert.StartsWith("sent", Host.Run("send " + command));
    /// <summary>
    /// Each frame moves the clock 0.02 s times timeScale, so Frames(50) is one second of game time
    /// at normal speed and adds no time while timeScale is 0.
    /// </summary>
    static void Frames(int count) => Assert.StartsWith("ran", Host.Run("frames " + count));
    /// <summary>
    /// Looks only at active objects of the loaded scene and gives null when none matches.
    /// </summary>
    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    /// <summary>
    /// GameObject.Find skips inactive objects, so asking for a hidden label throws
    /// NullReferenceException instead of returning its text.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static EnemyController[] Enemies() => Object.FindObjectsOfType<EnemyController>();
    /// <summary>
    /// Only coin drops on active objects are counted, so a coin that has been picked up and
    /// deactivated no longer adds to the number.
    /// </summary>
    static int Coins() => Object.FindObjectsOfType<DropItem>().Count(drop => drop.type == DropItem.Type.Coin);

    /// <summary>
    /// The coin count is written after Scenes.Start and before the first frame runs.
    /// </summary>
    static void Menu(int coins = 0)
    {
        Scenes.Start();
        PlayerPrefs.SetInt("Coins", coins);
        Frames(1);
    }

    /// <summary>
    /// The frame after the scene load comes before the buff choice, and the player is looked up
    /// only after both.
    /// </summary>
    static PlayerController Run()
    {
        Menu();
        Send("SceneTransition LoadScene 2");
        Frames(1);
        Send("Buffs SetBuff 0");
        return Find<PlayerController>();
    }

    /// <summary>
    /// Keeps the player's y and sets z to 0, so only the x gap of ahead separates the two.
    /// </summary>
    static void Place(EnemyController enemy, PlayerController player, float ahead) =>
        enemy.transform.position = player.transform.position + new Vector3(ahead, 0);

    /// <summary>
    /// Enemies returns active ones only, so enemies already dead and deactivated are not hit again.
    /// </summary>
    static void KillAll()
    {
        foreach (EnemyController enemy in Enemies())
        {
            enemy.TakeDamage(1000, 0);
        }
    }

    /// <summary>
    /// The weapon object is changed in place, so every later attack in the same test uses these
    /// chances until the test sets them again.
    /// </summary>
    static WeaponObject PlainSword()
    {
        WeaponObject weapon = Find<WeaponController>().weapon;
        weapon.critChance = 0;
        weapon.massAttackChance = 0;
        return weapon;
    }

    [Fact]
    public void ShopShowsEachSlotsItem()
    {
        Menu();
        // Sprite names carry the item level, as Helmet2 and Sword1 show later, so with an empty
        // save each slot's sprite name contains 0.
        Assert.All(Object.FindObjectsOfType<EquipmentSlot>(), slot => Assert.Contains("0", slot.itemSlotImage.sprite.name));
        SlotManager shop = Find<SlotManager>();
        Send("HelmetSlot SelectItem");
        Frames(1);
        Assert.Equal("HELMET", shop.itemName.text);
        Assert.Single(shop.parameters.GetComponentsInChildren<ParameterController>());
        Send("WeaponSlot SelectItem");
        Frames(1);
        Assert.Equal("SWORD", shop.itemName.text);
        Assert.Equal(6, shop.parameters.GetComponentsInChildren<ParameterController>().Length);
        // The slider shows level 0 as 1 out of 3 steps; the sword tops out at level 2 in the
        // upgrade tests.
        Assert.Equal(1, shop.sliderItemLvl.value);
        Assert.Equal(3, shop.sliderItemLvl.maxValue);
    }

    [Fact]
    public void UpgradeBuysTheNextLevel()
    {
        Menu(150);
        Send("WeaponSlot SelectItem");
        Send("UpgradeButton Upgrade");
        // Level 0 to 1 costs 100: 150 coins leave 50, the next price is 250, and that price is
        // shown red while 50 falls short of it.
        Assert.Equal(1, PlayerPrefs.GetInt("Weapon"));
        Assert.Equal("50", Text("CoinText"));
        Assert.Equal("250", Text("Price"));
        Assert.Equal(Color.red, GameObject.Find("Price").GetComponent<Text>().color);
        Assert.Equal("Sword1", GameObject.Find("Weapon").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void UpgradeIsRefusedWithoutCoinsAndEndsAtMax()
    {
        Menu(99);
        Send("WeaponSlot SelectItem");
        Send("UpgradeButton Upgrade");
        Assert.Equal(0, PlayerPrefs.GetInt("Weapon"));
        Assert.Equal("99", Text("CoinText"));
        // 350 coins pay exactly for both steps, 100 then 250, which reaches level 2, the last one.
        Menu(350);
        Send("WeaponSlot SelectItem");
        Send("UpgradeButton Upgrade");
        Send("UpgradeButton Upgrade");
        Assert.Equal(2, PlayerPrefs.GetInt("Weapon"));
        Assert.Equal("Max", Text("Price"));
        // At the top level CoinImage is no longer active, so GameObject.Find gives null.
        Assert.Null(GameObject.Find("CoinImage"));
    }

    [Fact]
    public void RunStartLoadsTheSaveAndEquipsThePlayer()
    {
        // Unlike Menu, this test fills three save keys before the first frame.
        Scenes.Start();
        PlayerPrefs.SetInt("Coins", 7);
        PlayerPrefs.SetInt("Crystal", 2);
        PlayerPrefs.SetInt("Helmet", 2);
        Frames(1);
        Send("SceneTransition LoadScene 2");
        Frames(1);
        PlayerController player = Find<PlayerController>();
        Assert.Equal(("7", "2", "3"), (Text("CoinText"), Text("CrystalText"), Text("HealthPotionText")));
        Assert.Equal("Helmet2", GameObject.Find("Helmet").GetComponent<SpriteRenderer>().sprite.name);
        // 20 of its own, 6 from the level-2 helmet, 2 from each other armor at level 0.
        Assert.Equal(36, player.maxHealth);
        Assert.Equal(36, player.health);
        Slider healthBar = GameObject.Find("HealthBar").GetComponent<Slider>();
        Assert.Equal((36, 36), (healthBar.value, healthBar.maxValue));
        Assert.Equal(10, GameObject.Find("StaminaBar").GetComponent<Slider>().value);
    }

    [Fact]
    public void ResetSaveWipesProgressAndFreezes()
    {
        Scenes.Start();
        PlayerPrefs.SetInt("Coins", 500);
        PlayerPrefs.SetInt("Weapon", 2);
        Find<GameManager>().needResetSave = true;
        Frames(1);
        Assert.Equal((0, "0"), (PlayerPrefs.GetInt("Weapon"), Text("CoinText")));
        // With timeScale at 0, later frames add no game time, so the game stays frozen until
        // something sets the scale back.
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PlayerRunsAndTheWorldFollows()
    {
        PlayerController player = Run();
        Transform camera = GameObject.Find("Main Camera").transform;
        Transform background = GameObject.Find("Background").transform;
        float cameraStart = camera.position.x;
        Frames(100);
        Assert.True(player.isGrounded);
        Assert.InRange(player.transform.position.x, 5.5f, 6.5f);
        Assert.True(camera.position.x > cameraStart + 4);
        // The background moves half as far as the camera; for example, a camera shift of 6 must
        // put it 3 along, to two decimal places.
        Assert.Equal((camera.position.x - cameraStart) / 2, background.position.x, 2);
        Assert.True(GameObject.Find("Floor").transform.position.x >= 5);
        Send("Player RunParticle");
        // RunParticle switches between the two particles: the first call swaps 0 for 1, and the
        // second swaps back.
        Assert.Equal((false, true), (player.runParticle[0].activeSelf, player.runParticle[1].activeSelf));
        Send("Player RunParticle");
        Assert.True(player.runParticle[0].activeSelf);
    }

    [Fact]
    public void SwordHitsTheNearestEnemyInRange()
    {
        PlayerController player = Run();
        PlainSword();
        EnemyController[] enemies = Enemies();
        Place(enemies[0], player, 1.5f);
        Place(enemies[1], player, 2.3f);
        Send("Player Attack");
        Send("Player TrailPlayWeapon");
        // Enemies start at 30 health and a plain hit deals 8 to 12, so only the enemy at 1.5 is in
        // reach; the one at 2.3 keeps its 30.
        Assert.InRange(enemies[0].health, 18, 22);
        Assert.Equal(30, enemies[1].health);
        Assert.True(Find<WeaponController>().trail.activeSelf);
        Frames(1);
        Assert.True(Find<SliderCooldown>().GetComponent<Slider>().value < 100);
        int health = enemies[0].health;
        Place(enemies[0], player, 1.5f);
        Send("Player Attack");
        // Sent again within the attack delay, the attack does no damage.
        Assert.Equal(health, enemies[0].health);
    }

    [Fact]
    public void SwordMissesCritsAndHitsAllOnMassAttack()
    {
        PlayerController player = Run();
        WeaponObject weapon = PlainSword();
        Send("Player Attack");
        Assert.Equal("MISS", Find<DamageText>().displayText);
        EnemyController[] enemies = Enemies();
        // 51 frames are 1.02 s, just past the 1-second attack delay, so the next attack is
        // allowed.
        Frames(51);
        weapon.critChance = 100;
        Place(enemies[0], player, 1.5f);
        Place(enemies[1], player, 2.3f);
        Send("Player Attack");
        // Max damage 12, plus 12 / 100 * 20 (0 in integers), plus 1.
        Assert.Equal((17, 30), (enemies[0].health, enemies[1].health));
        Frames(51);
        weapon.critChance = 0;
        weapon.massAttackChance = 100;
        Place(enemies[0], player, 1.5f);
        Place(enemies[1], player, 2.3f);
        Send("Player Attack");
        // With mass attack certain, the farther enemy at 2.3 also takes a plain 8 to 12.
        Assert.InRange(enemies[1].health, 18, 22);
        Assert.Contains(Object.FindObjectsOfType<DamageText>(), text => text.displayText == "Mass Attack!");
    }

    [Fact]
    public void EnemyTakesHitsAndDiesBackIntoItsPool()
    {
        PlayerController player = Run();
        EnemyController enemy = Enemies()[0];
        float x = enemy.transform.position.x;
        enemy.TakeDamage(10, 2);
        Frames(5);
        Text healthBar = enemy.GetComponentInChildren<EnemyHealthBar>().text;
        // The 10-point hit leaves 20 of 30 on the enemy's bar, and after five frames the enemy has
        // moved to a larger x.
        Assert.Equal("20", healthBar.text);
        Assert.Contains(Object.FindObjectsOfType<DamageText>(), text => text.displayText == "10");
        Assert.True(enemy.transform.position.x > x);
        // Damage over time: 2 every 0.2 seconds for a second.
        enemy.TakeDamage(2, 0, 1, 0.2f);
        Frames(60);
        // Sixty frames are 1.2 s, enough for five ticks of 2 that take 20 down to 10; the range
        // also lets one tick fall outside the run.
        Assert.InRange(enemy.health, 10, 12);
        enemy.crystalDropChance = 100;
        // Killed while burning: the particle plays where it died, and no tick follows it back.
        enemy.TakeDamage(2, 0, 1, 0.2f);
        Vector3 diedAt = enemy.transform.position;
        enemy.TakeDamage(100, 0);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Equal((2, 1), (Coins(), Object.FindObjectsOfType<DropItem>().Count(drop => drop.type == DropItem.Type.Crystal)));
        Assert.Equal("1", Text("ComboText"));
        Assert.Equal(diedAt, GameObject.Find("DeathParticle(Clone)").transform.position);
        Assert.Equal((30, "30"), (enemy.health, healthBar.text));
        // The burn would tick within these 15 frames (0.3 s), so a full 30 after reactivation
        // shows that no tick reached the pooled enemy.
        Frames(15);
        enemy.gameObject.SetActive(true);
        Frames(1);
        Assert.Equal(30, enemy.health);
    }

    [Fact]
    public void NextWaveComesWhenOneIsDeadAndTheStageLoops()
    {
        Run();
        StageController stage = Find<StageController>();
        Assert.Equal("0/2", stage.progressText.text);
        KillAll();
        Frames(2);
        // Killed enemies stay deactivated in their pool, so these 3 are the next wave alone.
        Assert.Equal(3, Enemies().Length);
        Assert.Equal((1, "1/2", false), (stage.stageProgressSlider.value, stage.progressText.text, stage.stageComplete));
        KillAll();
        Frames(3);
        // After the second wave dies, 2 enemies are active again and the stage reads 2/2,
        // complete.
        Assert.Equal(2, Enemies().Length);
        Assert.Equal(("2/2", true), (stage.progressText.text, stage.stageComplete));
    }

    [Fact]
    public void ShieldBlocksATouchingEnemyForStamina()
    {
        PlayerController player = Run();
        Find<ShieldController>().shield.perfectBlockChance = 0;
        Send("Shield AttackunitStart");
        Frames(1);
        EnemyController enemy = Enemies()[0];
        Place(enemy, player, 0.9f);
        Frames(1);
        Assert.Equal(player.maxHealth, player.health);
        // The block costs 3, and the regeneration that was due gives 1 back at once.
        Assert.Equal(8, player.stamina);
        Send("Shield AttackunitDisable");
        Frames(10);
        Assert.True(enemy.transform.position.x > player.transform.position.x + 1);
        Frames(155);
        // Over the 165 frames (3.3 s) since the shield came down, stamina has regained only one
        // point, from 8 to 9.
        Assert.Equal(9, player.stamina);
    }

    [Fact]
    public void PerfectBlockIsFreeAndNoBlockWithoutStamina()
    {
        PlayerController player = Run();
        Find<ShieldController>().shield.perfectBlockChance = 100;
        Send("Shield AttackunitStart");
        Frames(1);
        Place(Enemies()[0], player, 0.9f);
        Frames(1);
        Assert.Equal(10, player.stamina);
        Assert.Contains(Object.FindObjectsOfType<DamageText>(), text => text.displayText == "Prefect Block");
        // With stamina at 1, below the 3 a normal block costs, the next touch gets through for 5.
        player.stamina = 1;
        Frames(1);
        Place(Enemies()[1], player, 0.9f);
        Frames(1);
        Assert.Equal(player.maxHealth - 5, player.health);
    }

    [Fact]
    public void PlayerIsHitThenDiesIntoTheDeathMenu()
    {
        PlayerController player = Run();
        float x = player.transform.position.x;
        Place(Enemies()[0], player, 0.9f);
        Frames(1);
        Assert.Equal(player.maxHealth - 5, player.health);
        Assert.Equal("0", Text("ComboText"));
        Frames(10);
        Assert.True(player.transform.position.x < x);
        Find<GameManager>().CoinEdit(3);
        player.health = 5;
        Place(Enemies()[1], player, 0.9f);
        Frames(1);
        Assert.False(player.gameObject.activeSelf);
        // The coins gained in the run are written to PlayerPrefs when the player dies.
        Assert.Equal(3, PlayerPrefs.GetInt("Coins"));
        Assert.NotNull(GameObject.Find("DeathMenu"));
        Assert.Null(GameObject.Find("InfoScreen"));
        // No reward button appears because the stage was not beaten; the reward test shows the
        // other case.
        Assert.Null(GameObject.Find("RewardButton"));
        Send("Menu Retry");
        Frames(1);
        Assert.True(Find<PlayerController>().gameObject.activeSelf);
        // Retry rebuilds the run: the old player is destroyed, which == reports as null, and a new
        // active player is found.
        Assert.True(player == null);
        Send("Menu Exit");
        Assert.NotNull(Find<ShopController>());
    }

    [Fact]
    public void RunningPlayerCollectsTheDrops()
    {
        PlayerController player = Run();
        EnemyController enemy = Enemies()[0];
        enemy.crystalDropChance = 100;
        enemy.potionDropChance = 100;
        enemy.scrollDropChance = 100;
        Place(enemy, player, 2);
        enemy.TakeDamage(100, 0);
        Frames(40);
        Assert.Equal(("2", "1"), (Text("CoinText"), Text("CrystalText")));
        // Both potion counts start at 3, so a total of 7 means exactly one potion drop of either
        // kind was picked up.
        Assert.Equal(7, int.Parse(Text("HealthPotionText")) + int.Parse(Text("StaminaPotionText")));
        Assert.True(Find<ScrollController>().GetComponent<Button>().interactable);
        Assert.Empty(Object.FindObjectsOfType<DropItem>());
        Send("Menu Exit");
        Frames(1);
        // The 2 coins from the run are still shown after going back to the shop.
        Assert.Equal("2", Text("CoinText"));
    }

    [Fact]
    public void PotionsGiveHealthAndStamina()
    {
        PlayerController player = Run();
        player.health = 10;
        Send("Potions UseHealthPotion");
        // A health potion adds 10 (10 to 20) and a stamina potion adds 3 (4 to 7), and each use
        // takes one from the count of 3.
        Assert.Equal((20, "2"), (player.health, Text("HealthPotionText")));
        player.stamina = 4;
        Send("Potions UseStaminaPotion");
        Assert.Equal((7, "2"), (player.stamina, Text("StaminaPotionText")));
    }

    [Fact]
    public void PotionsStopAtMaxAndRunOut()
    {
        PlayerController player = Run();
        player.stamina = 6;
        Send("Potions UseStaminaPotion");
        Assert.Equal(9, player.stamina);
        player.stamina = 8;
        Send("Potions UseStaminaPotion");
        Assert.Equal(10, player.stamina);
        // At full stamina the potion is not spent, so after three tries the count stays at 1.
        Send("Potions UseStaminaPotion");
        Assert.Equal("1", Text("StaminaPotionText"));
        player.health = 1;
        for (int i = 0; i < 4; i++)
        {
            Send("Potions UseHealthPotion");
        }
        // Three potions of 10 take 1 to 31, and the fourth try finds none left.
        Assert.Equal((31, "0"), (player.health, Text("HealthPotionText")));
    }

    [Fact]
    public void FireballFliesHitsAndSetsTheEnemyBurning()
    {
        PlayerController player = Run();
        EnemyController enemy = Enemies()[0];
        Find<ScrollController>().SetScroll(ScrollType.Fireball, null);
        Send("Scroll Click");
        // Once the scroll has been used, the host answers a second click with an error instead of
        // "sent".
        Assert.StartsWith("error", Host.Run("send Scroll Click"));
        Place(enemy, player, 4);
        Frames(40);
        Assert.Equal(22, enemy.health);
        Assert.NotNull(enemy.GetComponentInChildren<FireBuff>());
        Assert.Null(GameObject.Find("Fireball(Clone)"));
        Frames(110);
        // The enemy has 22 after the fireball, then 17 after 110 more frames (2.2 s), so the burn
        // takes 5 in that time.
        Assert.Equal(17, enemy.health);
    }

    [Fact]
    public void GolemWalksStrikesAndEnds()
    {
        Run();
        Find<ScrollController>().SetScroll(ScrollType.Golem, null);
        Send("Scroll Click");
        Frames(1);
        Golem golem = Find<Golem>();
        float x = golem.transform.position.x;
        Frames(10);
        // The golem walks toward larger x on its own within ten frames.
        Assert.True(golem.transform.position.x > x);
        EnemyController enemy = Enemies()[0];
        enemy.transform.position = golem.attackPoint.position;
        Send("Golem(Clone) Attack");
        Assert.Equal(30 - 18, enemy.health);
        Frames(250);
        Assert.Contains("End", golem.GetComponent<Animator>().triggers);
        // The End animation event is sent by hand once the End trigger has been set, and the golem
        // is gone by the next frame.
        Send("Golem(Clone) End");
        Frames(1);
        Assert.True(golem == null);
    }

    [Fact]
    public void FastAttackDropsTheAttackDelayWhileItLasts()
    {
        PlayerController player = Run();
        WeaponController weapon = Find<WeaponController>();
        PlainSword();
        Find<ScrollController>().SetScroll(ScrollType.FastAttack, null);
        Send("Scroll Click");
        Frames(1);
        EnemyController enemy = Enemies()[0];
        Place(enemy, player, 1.5f);
        Send("Player Attack");
        Send("Player Attack");
        // Both attacks land back to back while fast attack lasts: 30 minus two hits of 8 to 12
        // leaves 6 to 14.
        Assert.InRange(enemy.health, 6, 14);
        Frames(260);
        // After 260 frames (5.2 s) fast attack is over and the delay is back to 1 second.
        Assert.Equal(1, weapon.attackDelayInSecond);
    }

    [Fact]
    public void ChosenBuffLandsOnHitEnemiesAndLeavesThemWhenDead()
    {
        PlayerController player = Run();
        PlainSword();
        EnemyController enemy = Enemies()[0];
        Send("Buffs SetBuff 2");
        Place(enemy, player, 1.5f);
        Send("Player Attack");
        Frames(1);
        IceBuff ice = enemy.GetComponentInChildren<IceBuff>();
        // Buff 2 puts an IceBuff on the hit enemy, and the enemy's damage is 0 while the buff is
        // on.
        Assert.Equal(0, enemy.damage);
        Frames(50);
        Send("Buffs SetBuff 3");
        Place(enemy, player, 1.5f);
        Send("Player Attack");
        Frames(1);
        int health = enemy.health;
        Send("TornadoEffect(Clone) EndTornado");
        // Buff 3 leaves a tornado, and ending it deals 5 more to the enemy.
        Assert.Equal(health - 5, enemy.health);
        enemy.TakeDamage(100, 0);
        Frames(1);
        Assert.True(ice == null);
        // Death removes the ice buff and restores the enemy's damage of 5, the same 5 an enemy
        // deals to the player in the block tests.
        Assert.Equal(5, enemy.damage);
    }

    [Fact]
    public void PauseStopsTheRunUntilResumeOrExit()
    {
        PlayerController player = Run();
        Send("Menu Enable PauseMenu");
        float x = player.transform.position.x;
        Frames(10);
        // With timeScale at 0, the ten frames add no time and the player does not move.
        Assert.Equal((0, x), (Time.timeScale, player.transform.position.x));
        Send("PauseMenu Play");
        Frames(10);
        Assert.True(player.transform.position.x > x);
        Assert.Null(GameObject.Find("PauseMenu"));
        Send("Menu Enable PauseMenu");
        Send("PauseMenu Exit");
        // Leaving from the pause menu sets timeScale back to 1 before the shop loads.
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Find<ShopController>());
    }

    [Fact]
    public void MagicStarTapDropsOneOrFiveCoins()
    {
        Run();
        HashSet<int> drops = new HashSet<int>();
        // Both amounts must appear within 40 clicks, so the test expects neither 1 nor 5 to be
        // rare.
        for (int i = 0; i < 40; i++)
        {
            int before = Coins();
            Send("MagicStar Click");
            drops.Add(Coins() - before);
        }
        Assert.Equal(new HashSet<int> { 1, 5 }, drops);
    }

    [Fact]
    public void MusicFadesToTheOtherTrackAndOneManagerSurvives()
    {
        Menu();
        SoundManager sound = Find<SoundManager>();
        Frames(150);
        Assert.Equal(("MainTheme", 1f), (sound.musicSource.clip.name, sound.musicSource.volume));
        Send("SceneTransition LoadScene 2");
        Frames(1);
        Send("Menu Exit");
        Frames(1);
        // After a run and back, Assert.Single fails if a second SoundManager exists, and Same
        // checks that the one left is the menu's first manager.
        Assert.Same(sound, Assert.Single(Object.FindObjectsOfType<SoundManager>()));
    }

    [Fact]
    public void RewardShowsAfterTheStageIsBeatenAndPaysOnce()
    {
        PlayerController player = Run();
        KillAll();
        Frames(2);
        KillAll();
        Frames(3);
        // With the stage beaten, this death brings up the reward button, unlike the death in the
        // earlier test.
        player.health = 1;
        Place(Enemies()[0], player, 0.9f);
        Frames(1);
        Send("RewardButton GetReward");
        // The reward of 100 lands in the static GameManager.coin, and a second press is answered
        // with an error, so it pays only once.
        Assert.Equal(100, GameManager.coin);
        Assert.StartsWith("error", Host.Run("send RewardButton GetReward"));
        Send("Menu Exit");
        // Leaving the run writes the 100 coins to PlayerPrefs.
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
    }
}
