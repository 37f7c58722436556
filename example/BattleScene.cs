// The host's part: builds in code what Unity would load, the World's hand-over and the Battle scene with their prefabs.
// Art is missing: sprites are blank.
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the World and Battle objects in code. Prefab templates are put together with Child and
/// Add, handed to Engine.Prefab, and passed as field values to the components that clone them
/// later.
/// </summary>
public static class BattleScene
{
    /// <summary>
    /// Length in seconds of every simulated frame. Wait divides by it, Program runs one such frame
    /// per input, and the end pop-up's fade is set to last exactly one frame.
    /// </summary>
    public const float FrameTime = 0.1f;

    // The World hands over to the Battle scene, one frame each
    public static void Load()
    {
        LoadWorld();
        // Running a frame between the two builds lets the World objects go through one frame
        // before LoadBattle calls SceneManager.LoadScene.
        Engine.Frame(FrameTime);
        LoadBattle();
        Engine.Frame(FrameTime);
    }

    public static void Wait(float seconds)
    {
        // Converts the time to a rounded number of frames: 1 second gives 10 frames, 0.04 gives 0,
        // and a negative time runs no frame.
        for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
        {
            Engine.Frame(FrameTime);
        }
    }

    // What the World hands over: game tools, its camera, the player's companions and the enemy that was tapped
    public static void LoadWorld()
    {
        Engine.Reset();
        // GameTools has to exist because Player and Enemy clone their characters through
        // GameTools.MyInstance.
        new GameObject("Game tools").AddComponent<GameTools>();
        GameObject worldCamera = new GameObject("World camera");
        worldCamera.AddComponent<Camera>();
        worldCamera.AddComponent<WorldCamera>();

        // One entry template is shared, since both companions receive it as their partyUI field.
        GameObject partyEntryPf = PartyEntryPf();
        GameObject player = new GameObject("Player");
        // Player.AddCharacters clones these templates into the Party child. The four numbers are
        // strength, stamina, defense and agility.
        Add<Player>(player, "container", Child("Party", player), "charactersPf", new List<GameObject>
        {
            CompanionPf("Aria", 40, 20, 40, 30, partyEntryPf),
            CompanionPf("Bruno", 20, 40, 20, 10, partyEntryPf)
        });

        // The stub FindWithTag matches this tag only while the object is active in the hierarchy.
        GameObject enemy = new GameObject("Bandits") { tag = "EnemyInBattle" };
        // The defeated dialogue is a new empty Dialogue, and 3 and 5 are the troops' attackRate
        // values.
        Add<Enemy>(enemy, "container", Child("Troops", enemy), "defeatedDialogue", ScriptableObject.CreateInstance<Dialogue>(), "charactersPf", new List<GameObject>
        {
            TroopPf("Goblin", 3),
            TroopPf("Orc", 5)
        });
    }

    public static void LoadBattle()
    {
        SceneManager.LoadScene("Battle");
        GameObject camera = new GameObject("Battle camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraShake>();
        // Side -1 puts the player's spots at x -2 and -4, and side 1 puts the enemy's at 2 and 4.
        Add<FormationManager>(new GameObject("Formations"), "player", new[] { Formation("Player formation", -1) }, "enemy", new[] { Formation("Enemy formation", 1) });

        GameObject ui = new GameObject("Canvas");
        GameObject stats = Child("Stats panel", ui);
        GameObject timer = Child("Timer", ui);
        GameObject damagePopupPf = new GameObject("Damage popup");
        // DamagePopup requires a TMP_Text and writes into it, so the text is added first.
        damagePopupPf.AddComponent<TMP_Text>();
        damagePopupPf.AddComponent<DamagePopup>();
        Engine.Prefab(damagePopupPf);
        // Add returns the component, so each nested Add builds a child and also supplies it as a
        // BattleManager field value.
        Add<BattleManager>(new GameObject("Battle manager"),
            "statsPanel", Add<StatsPanel>(stats, "portrait", Add<Image>(Child("Portrait", stats)), "attackText", Text("Attack", stats), "defenseText", Text("Defense", stats),
                "staminaText", Text("Stamina", stats), "strengthText", Text("Strength", stats), "agilityText", Text("Agility", stats)),
            "partyMembersContainer", Child("Party", ui),
            "battleTimer", Add<BattleTimer>(timer, "timeText", timer.AddComponent<TMP_Text>()),
            "damagePopupPf", damagePopupPf,
            "habilitiesHolder", Child("Habilities", ui).AddComponent<HabilitiesHolder>());

        GameObject lookSniper = Child("Sniper look", ui);
        // The sniper look starts hidden, and only its Image is handed to AimAttackSystem.
        lookSniper.SetActive(false);
        Add<AimAttackSystem>(new GameObject("Aim attack system"), "lookSniper", lookSniper.AddComponent<Image>());

        new GameObject("Pop-up system").AddComponent<PopUpSystem>();
        GameObject endPopUp = Child("End battle pop-up", ui);
        // Alpha 0 hides the pop-up. Show skips texts under a zero-alpha CanvasGroup, and the first
        // Fade heads toward 1.
        Add<CanvasGroup>(endPopUp, "alpha", 0f);
        // Because fadeDuration equals FrameTime, one frame's step of deltaTime / fadeDuration is
        // 1, so each fade finishes in a single frame.
        Add<Fadeable>(endPopUp, "fadeDuration", FrameTime);
        // Program's ok command fetches the pop-up from PopUpSystem under this same name.
        Add<EventPopup>(endPopUp, "MyName", "EndBattlePopUp", "messageText", Text("Message", endPopUp));

        new GameObject("Dialogue manager").AddComponent<DialogueManager>();
        new GameObject("Scene changer").AddComponent<SceneChanger>();
        GameObject sfx = new GameObject("SFX manager");
        sfx.AddComponent<AudioSource>();
        // SFXManager.PlaySound looks clips up by name, so a request for gun plays this clip.
        Add<SFXManager>(sfx, "sounds", new List<AudioClip> { new AudioClip { name = "gun" } });
    }

    /// <summary>
    /// Builds a companion template, where the four ints set the starting values of the stat
    /// managers.
    /// </summary>
    private static GameObject CompanionPf(string name, int strength, int stamina, int defense, int agility, GameObject partyEntryPf)
    {
        GameObject companion = new GameObject(name);
        companion.AddComponent<SpriteRenderer>();
        companion.AddComponent<Animator>();
        companion.AddComponent<AttackManager>();
        Add<StrengthManager>(companion, "startStrength", strength);
        companion.AddComponent<HealthManager>();
        Add<StaminaManager>(companion, "startStamina", stamina);
        Add<DefenseManager>(companion, "startDefense", defense);
        Add<AgiltyManager>(companion, "startAgility", agility);
        Add<OverdriveManager>(companion, "maxOverdrive", 100, "overdriveRecoveryRate", 20f);

        GameObject halo = Child("Halo", companion);
        halo.AddComponent<SpriteRenderer>();
        GameObject hability = Child("Hability", companion);
        // The ability object starts inactive, so its components stay unawoken until
        // HabilitiesHolder.SetHabilities activates it. TMP_Text is added before UIHability because
        // UIHability's Awake writes into it.
        hability.SetActive(false);
        hability.AddComponent<TMP_Text>();
        hability.AddComponent<AimAttack>();
        HabilityInfo info = ScriptableObject.CreateInstance<HabilityInfo>();
        info.MyName = "Disparo certero";
        info.MyDescription = "Apunta con el ratón: ataque x5, 50 de overdrive.";
        // UIHability.Use starts the attack with multiplier 5 only when HasEnoughOverdrive(50) is
        // true for the companion. The maxOverdrive set above is 100.
        Add<UIHability>(hability, "info", info, "attackMultiplier", 5f, "overdriveCost", 50);

        // The habilities list points at the UIHability on this template's own child.
        Add<Companion>(companion, "profile", Profile(name), "halo", halo, "haloPS", halo.AddComponent<ParticleSystem>(), "partyUI", partyEntryPf,
            "habilities", new List<UIHability> { hability.GetComponent<UIHability>() });
        Engine.Prefab(companion);
        return companion;
    }

    private static GameObject TroopPf(string name, int attackRate)
    {
        GameObject troop = new GameObject(name);
        troop.AddComponent<SpriteRenderer>();
        troop.AddComponent<Animator>();
        // The box collider lets the stub Physics2D.Raycast, which tests box colliders only, find
        // the troop by point.
        troop.AddComponent<BoxCollider2D>();
        Add<AttackManager>(troop, "attackRate", attackRate);
        troop.AddComponent<StrengthManager>();
        troop.AddComponent<HealthManager>();
        troop.AddComponent<StaminaManager>();
        Add<DefenseManager>(troop, "startDefense", 20);
        // Every troop gets defense 20 and two bar templates, green for health and yellow for
        // attack.
        Add<Troop>(troop, "profile", Profile(name), "healthBarPf", BarPf<HealthBar>(new Color(0, 1, 0)), "HealthBarOffset", new Vector2(0, 0.8f),
            "attackBarPf", BarPf<AttackBar>(new Color(1, 1, 0)), "attackBarOffset", new Vector2(0, 0.7f));
        Engine.Prefab(troop);
        return troop;
    }

    /// <summary>
    /// The layout must stay as built: barObject holds Bar, which holds BarSprite. Show reads the
    /// fill from Bar's localScale.x and treats a white BarSprite as a flash.
    /// </summary>
    private static GameObject BarPf<T>(Color color) where T : Bar, new()
    {
        GameObject barObject = new GameObject(typeof(T).Name);
        Add<SpriteRenderer>(Child("BarSprite", Child("Bar", barObject)), "color", color);
        // Both field names must be declared on T or one of its base types, otherwise Add throws.
        Add<T>(barObject, "minHealthPercentageToFlash", 30, "colorChangedDuration", 2);
        Engine.Prefab(barObject);
        return barObject;
    }

    private static GameObject PartyEntryPf()
    {
        GameObject entry = new GameObject("Party entry");
        Add<PartyUI>(entry, "nameText", Text("Name", entry), "portrait", Child("Portrait", entry).AddComponent<Image>(), "selector", Child("Selector", entry),
            "healthText", Text("Health", entry), "overdriveText", Text("Overdrive", entry));
        Engine.Prefab(entry);
        return entry;
    }

    /// <summary>
    /// side is -1 or 1. The front spot goes at (2·side, 1) and the back spot at (4·side, -1),
    /// marked as not front.
    /// </summary>
    private static Formation Formation(string name, int side)
    {
        GameObject formation = new GameObject(name);
        return Add<Formation>(formation, "spots", new[]
        {
            Child("Front spot", formation, 2 * side, 1).AddComponent<Spot>(),
            Add<Spot>(Child("Back spot", formation, 4 * side, -1), "front", false)
        });
    }

    private static CharacterProfile Profile(string name)
    {
        CharacterProfile profile = ScriptableObject.CreateInstance<CharacterProfile>();
        profile.myName = name;
        // Show prints this sprite name for images, for example "Aria portrait".
        profile.battlePortrait = new Sprite { name = name + " portrait" };
        return profile;
    }

    private static TMP_Text Text(string name, GameObject parent)
    {
        return Child(name, parent).AddComponent<TMP_Text>();
    }

    private static GameObject Child(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        // The local position is set after parenting, so x and y are relative to the parent.
        child.transform.localPosition = new Vector3(x, y);
        return child;
    }

    // Adds a component with its serialized fields set, as the scene file would
    private static T Add<T>(GameObject gameObject, params object[] fields) where T : Component, new()
    {
        T component = gameObject.AddComponent<T>();
        // fields holds name and value pairs, so its length must be even; with an odd count,
        // fields[i + 1] reads past the end and throws.
        for (int i = 0; i < fields.Length; i += 2)
        {
            FieldInfo field = null;
            // GetField does not return private fields declared on base types, so the loop climbs
            // BaseType until some type declares the name. A name that no type declares runs past
            // object and ends in a NullReferenceException.
            for (Type type = component.GetType(); field == null; type = type.BaseType)
            {
                field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            // The value is stored as given, so its runtime type must suit the field, for example
            // 20f for a float field.
            field.SetValue(component, fields[i + 1]);
        }
        return component;
    }
}
