using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// One scene at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A battle as it is played, in the scenes that the example loads, then the rules it rests on
public class BattleTests
{
    private readonly Companion aria;
    private readonly Companion bruno;
    private readonly Troop goblin;
    private readonly Troop orc;
    private readonly Enemy enemy;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a freshly loaded
    /// battle. Index 0 of each characters list is the front member: aria and the goblin, then bruno
    /// and the orc.
    /// </summary>
    public BattleTests()
    {
        BattleScene.Load();
        aria = Player.MyInstance.characters[0].GetComponent<Companion>();
        bruno = Player.MyInstance.characters[1].GetComponent<Companion>();
        enemy = GameObject.FindWithTag("EnemyInBattle").GetComponent<Enemy>();
        goblin = enemy.characters[0].GetComponent<Troop>();
        orc = enemy.characters[1].GetComponent<Troop>();
    }

    /// <summary>
    /// Looks up text by object name and takes the last match, so when several texts share a name,
    /// the last one found is used.
    /// </summary>
    private static string Text(string name)
    {
        return Object.FindObjectsOfType<TMP_Text>().Last(text => text.name == name).text;
    }

    /// <summary>
    /// Uses activeInHierarchy, so a child hidden by itself or by any parent counts as not shown.
    /// </summary>
    private static bool Shown(Component component, string child)
    {
        return component.transform.Find(child).gameObject.activeInHierarchy;
    }

    /// <summary>
    /// The press is cleared at the end of the next Engine.Frame, so it lasts one frame.
    /// Camera.ScreenToWorldPoint returns its input unchanged, so x and y are world coordinates.
    /// Physics2D.Raycast hits the first enabled box whose half-size contains that point.
    /// </summary>
    private static void Click(int button, float x = 0, float y = 0)
    {
        Input.mouseButtonsDown.Add(button);
        Input.mousePosition = new Vector3(x, y);
        BattleScene.Wait(0.1f);
    }

    [Fact]
    public void BattleStartsWithEveryoneOnTheirSpots()
    {
        // Camera.main is the first enabled camera, so the world camera must be off for the battle
        // camera to be found.
        Assert.False(WorldCamera.MyInstance.GetComponent<Camera>().enabled);
        Assert.All(new Battleble[] { aria, bruno, goblin, orc }, battleble =>
        {
            Assert.Equal(battleble.profile.myName, battleble.name);
            Assert.Equal(battleble.MySpot.transform.position, battleble.transform.position);
            Assert.True(battleble.GetComponent<SpriteRenderer>().enabled);
        });
        Assert.True(Shown(aria, "Halo") && !Shown(bruno, "Halo") && Shown(aria, "Hability") && !Shown(bruno, "Hability"));
        Assert.Equal(new[] { true, false }, Object.FindObjectsOfType<PartyUI>().Select(entry => Shown(entry, "Selector")));
        Assert.Equal("120/120", Text("Health"));
        Assert.Equal("12", Text("Attack"));
        Assert.Equal("Disparo certero: Apunta con el ratón: ataque x5, 50 de overdrive.", Text("Hability"));
        Assert.True(goblin.MyHealthBar != null && orc.MyAttackBar != null);
        Assert.Equal("00:00", Text("Timer"));
    }

    [Fact]
    public void TabSelectsTheNextCompanionAndWraps()
    {
        // Engine.Frame clears keysDown after Update, so each Tab counts once. The second press
        // moves past bruno and wraps back to aria's "12".
        Input.keysDown.Add(KeyCode.Tab);
        BattleScene.Wait(0.1f);
        Assert.Equal("11", Text("Attack"));
        Assert.True(Shown(bruno, "Halo") && !Shown(aria, "Halo") && Shown(bruno, "Hability") && !Shown(aria, "Hability"));
        Assert.Equal(new[] { false, true }, Object.FindObjectsOfType<PartyUI>().Select(entry => Shown(entry, "Selector")));
        Input.keysDown.Add(KeyCode.Tab);
        BattleScene.Wait(0.1f);
        Assert.Equal("12", Text("Attack"));
    }

    [Fact]
    public void TroopHitsACompanionLessItsDefense()
    {
        // These tests pin frontHitPercent at 100 to send troop hits to aria, and at -1 to send
        // them to bruno, as TroopsHitBySpotPercent checks for -1.
        FormationManager.MyInstance.frontHitPercent = 100;
        aria.GetComponent<OverdriveManager>().ConsumeOverdrive(50);
        BattleScene.Wait(3.1f);
        // After 3.1 s, aria's health is 110 minus 8 = 102, and her overdrive has risen from 50 to
        // 70.
        Assert.Equal(110 - 8, aria.GetComponent<HealthManager>().MyCurrentHealth);
        Assert.Equal(50 + 20, aria.GetComponent<OverdriveManager>().MyCurrentOverdrive);
        Assert.Equal("10", aria.GetComponentInChildren<DamagePopup>().GetComponent<TMP_Text>().text);
    }

    [Fact]
    public void HabilityAimsAndHitsTheClickedTroop()
    {
        // Debug.Log writes to Console, and AudioSource.PlayOneShot logs "Sound: " plus the clip
        // name, so capturing Console shows which sound played.
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        aria.habilities[0].Use();
        Assert.False(Cursor.visible);
        // A left click at (4, -1) lands on the orc's box. Its health goes from 100 to 46, and
        // aria's overdrive ends at 50.
        Click(0, 4, -1);
        Assert.Equal(100 - 54, orc.GetComponent<HealthManager>().MyCurrentHealth);
        Assert.Equal(50, aria.GetComponent<OverdriveManager>().MyCurrentOverdrive);
        Assert.Contains("Sound: gun", output.ToString());
        Assert.NotEqual(new Vector3(0, 0), Camera.main.transform.position);

        aria.habilities[0].Use();
        // A right click first cancels the aim. The left click that follows then does nothing: the
        // cursor is visible again and the orc stays at 46.
        Click(1);
        Click(0, 4, -1);
        Assert.True(Cursor.visible);
        Assert.Equal(46, orc.GetComponent<HealthManager>().MyCurrentHealth);

        // With 1 more overdrive used, the ability no longer hides the cursor.
        aria.GetComponent<OverdriveManager>().ConsumeOverdrive(1);
        aria.habilities[0].Use();
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void DeadTroopAndCompanionLeaveTheBattle()
    {
        goblin.GetComponent<HealthManager>().Damage(1000);
        BattleScene.Wait(0.1f);
        // One frame after its death, the goblin's health and attack bars are gone.
        Assert.True(goblin.MyHealthBar == null && goblin.MyAttackBar == null);

        FormationManager.MyInstance.frontHitPercent = 100;
        aria.GetComponent<HealthManager>().Damage(1000);
        // 1000 damage leaves aria at 1 health with the Animator's "Dead" bool set, not at 0.
        Assert.Equal(1, aria.GetComponent<HealthManager>().MyCurrentHealth);
        Assert.True(aria.GetComponent<Animator>().GetBool("Dead"));
        // "11" is bruno's attack, as the Tab test shows, so the selection has moved off the fallen
        // aria.
        Assert.Equal("11", Text("Attack"));
        BattleScene.Wait(5.1f);
        // Even with frontHitPercent still at 100, troop hits land on bruno once aria is down: 120
        // minus 9.
        Assert.Equal(120 - 9, bruno.GetComponent<HealthManager>().MyCurrentHealth);
    }

    [Fact]
    public void WinHandsTheDefeatedDialogueOnAndGoesBackToTheWorld()
    {
        goblin.GetComponent<HealthManager>().Damage(1000);
        orc.GetComponent<HealthManager>().Damage(1000);
        BattleScene.Wait(0.2f);
        Assert.Equal("¡Has ganado!", Text("Message"));
        // The win message shows while the scene is still "Battle". Only accepting the popup and
        // one more frame lead to LoadScene("World").
        Assert.Equal("Battle", SceneManager.loadedSceneName);
        ((EventPopup)PopUpSystem.MyInstance.GetPopUp("EndBattlePopUp")).Accept();
        BattleScene.Wait(0.1f);
        Assert.True(enemy.IsDefeated);
        Assert.Same(enemy.MyDefeatedDialogue, DialogueManager.MyInstance.MyBattleFinishedDialogue);
        Assert.Equal("World", SceneManager.loadedSceneName);
    }

    [Fact]
    public void LossStopsTroopsAndTimer()
    {
        // Both troops hit in the frame where the last companion falls
        orc.GetComponent<AttackManager>().attackRate = 3;
        aria.GetComponent<HealthManager>().Damage(1000);
        bruno.GetComponent<HealthManager>().Damage(125);
        BattleScene.Wait(3.1f);
        Assert.False(bruno.GetComponent<HealthManager>().IsAlive);
        BattleScene.Wait(0.1f);
        // The goblin's bar fill and the timer text are read after the loss, then read again 1.1 s
        // later. Equal values show both stopped.
        Transform attackBar = goblin.MyAttackBar.transform.Find("Bar");
        float fill = attackBar.localScale.x;
        string time = Text("Timer");
        BattleScene.Wait(1.1f);
        Assert.Equal(fill, attackBar.localScale.x);
        Assert.Equal(time, Text("Timer"));
        Assert.Equal("¡Has perdido!", Text("Message"));
        ((EventPopup)PopUpSystem.MyInstance.GetPopUp("EndBattlePopUp")).Accept();
        BattleScene.Wait(0.1f);
        Assert.False(enemy.IsDefeated);
        Assert.Equal("World", SceneManager.loadedSceneName);
    }

    [Fact]
    public void TimerShowsMinutesAndSeconds()
    {
        // With both troops stopped, the battle cannot end, so the timer keeps running. 61.5 s
        // shows as 01:01.
        goblin.StopAttacking();
        orc.StopAttacking();
        BattleScene.Wait(61.5f);
        Assert.Equal("01:01", Text("Timer"));
    }

    [Fact]
    public void PopUpRegistersItselfAndShowsThenHides()
    {
        PopUp popUp = PopUpSystem.MyInstance.GetPopUp("EndBattlePopUp");
        bool completed = false;
        popUp.ShowPopUp(() => completed = true);
        // One frame after ShowPopUp, the group is fully visible (alpha 1). After the next frame it
        // is hidden (alpha 0), and the callback has run.
        BattleScene.Wait(0.1f);
        Assert.Equal(1, popUp.GetComponent<CanvasGroup>().alpha);
        BattleScene.Wait(0.1f);
        Assert.Equal(0, popUp.GetComponent<CanvasGroup>().alpha);
        Assert.True(completed);
    }

    [Fact]
    public void PlayerAndEnemySetUpTheirCharactersOnAwake()
    {
        // In the world scene, the companions sit under "Party" and the enemy's characters have
        // their sprites off.
        BattleScene.LoadWorld();
        BattleScene.Wait(0.1f);
        Assert.Equal(2, Player.MyInstance.characters.Count);
        Assert.All(Player.MyInstance.characters, character => Assert.Equal("Party", character.transform.parent.name));
        Assert.All(GameObject.FindWithTag("EnemyInBattle").GetComponent<Enemy>().characters, character => Assert.False(character.GetComponent<SpriteRenderer>().enabled));
    }

    [Fact]
    public void StatsFollowTheirRules()
    {
        // Integer arithmetic: 40 * 10 / 200 = 2, so 12. This matches the "12" in the Attack text.
        Assert.Equal(10 + 40 * 10 / 200, aria.GetComponent<AttackManager>().MyCurrentAttack);
        HealthManager health = aria.GetComponent<HealthManager>();
        aria.GetComponent<StaminaManager>().RemoveStamina(1000);
        // Using up all stamina lowers max health to 100. A large defense value then limits 100
        // damage to 20 (110 to 90), and healing stops at the new max of 100.
        Assert.Equal(100, health.MyMaxHealth);
        health.UpdateDefensePercent(1000);
        health.Damage(100);
        Assert.Equal(110 - 20, health.MyCurrentHealth);
        health.Heal(1000);
        Assert.Equal(100, health.MyCurrentHealth);

        OverdriveManager overdrive = aria.GetComponent<OverdriveManager>();
        // Overdrive is capped at 100. After everything is consumed, one RecoverOverdrive brings it
        // to 20.
        overdrive.GainOverdrive(1000);
        Assert.Equal(100, overdrive.MyCurrentOverdrive);
        overdrive.ConsumeOverdrive(1000);
        overdrive.RecoverOverdrive();
        Assert.Equal(20, overdrive.MyCurrentOverdrive);
    }

    [Fact]
    public void TroopsHitBySpotPercent()
    {
        Assert.Equal(70, aria.MySpot.MyHitPercent);
        Assert.Equal(30, bruno.MySpot.MyHitPercent);
        FormationManager.MyInstance.frontHitPercent = -1;
        // Twenty draws, all bruno, show that -1 leaves the front spot no chance.
        Assert.All(Enumerable.Range(0, 20), i => Assert.Same(bruno, BattleManager.MyInstance.GetCompanionBasedOnPercentage()));
    }

    [Fact]
    public void HealthBarShrinksAndFlashesWhenLow()
    {
        SpriteRenderer barSprite = goblin.MyHealthBar.transform.GetComponentInChildren<SpriteRenderer>();
        Color color = barSprite.color;
        goblin.GetComponent<HealthManager>().Damage(90);
        // 90 damage leaves the bar at 0.19 of full width, within 3 decimals. Within four 0.1 s
        // frames, the bar's color is white at least once.
        Assert.Equal(0.19f, goblin.MyHealthBar.transform.Find("Bar").localScale.x, 3);
        Assert.Contains(Color.white, Enumerable.Range(0, 4).Select(frame =>
        {
            BattleScene.Wait(0.1f);
            return barSprite.color;
        }).ToArray());
        goblin.GetComponent<HealthManager>().Heal(100);
        BattleScene.Wait(0.1f);
        // After healing, the bar returns to the color it had before the damage.
        Assert.Equal(color, barSprite.color);
    }

    [Fact]
    public void CircularArrayWrapsAndKeepsTheCurrentItem()
    {
        CircularArray<string> array = new CircularArray<string>();
        array.Add("a");
        array.Add("b");
        array.Add("c");
        // Three Next calls on three items wrap around to "a", and the next Next moves to "b".
        array.Next();
        array.Next();
        array.Next();
        Assert.Equal("a", array.Peek());
        array.Next();
        // Removing an item other than the current one keeps "b" current. After moving to "c" and
        // removing it, "b" is current again, being the only item left.
        array.Remove("a");
        Assert.Equal("b", array.Peek());
        array.Next();
        array.Remove("c");
        Assert.Equal("b", array.Peek());
    }
}
