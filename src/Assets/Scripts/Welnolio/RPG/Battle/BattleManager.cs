/*
 * Runs one battle scene. Awake gathers the player's companions and the tapped enemy's troops;
 * Start places them and wires their UI and death callbacks. Each frame then watches for Tab to
 * change the selected companion and for the end of the fight. Death callbacks remove characters
 * from the two lists, so someoneWon turns true when either list empties. Update then stops the
 * troops and the timer and shows the end popup once; its callback marks the enemy defeated if the
 * enemy lost and returns to the World scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BattleManager : MonoBehaviour
{
    //Singleton
    private static BattleManager instance;
    public static BattleManager MyInstance
    {
        get
        {
            // Found on first access and cached; stays null if the scene has no BattleManager.
            if (instance == null)
            {
                instance = FindObjectOfType<BattleManager>();
            }
            return instance;
        }
    }

    //Player and enemy
    [SerializeField]
    private StatsPanel statsPanel;
    private Enemy enemy;

    [SerializeField]
    private GameObject partyMembersContainer;

    //Battle status
    private CircularArray<GameObject> playerCompanions = new CircularArray<GameObject>();
    private List<GameObject> enemyTroops = new List<GameObject>();
    /// <summary>
    /// Keeps the end-of-battle popup from being requested more than once.
    /// </summary>
    private bool popUpShown = false;
    public bool someoneWon
    {
        get
        {
            // True as soon as either side has no characters left; the death callbacks shrink these
            // lists.
            return playerCompanions.Count == 0 || enemyTroops.Count == 0;
        }
    }

    [SerializeField]
    private BattleTimer battleTimer;
    [SerializeField]
    private GameObject damagePopupPf;
    [SerializeField]
    private HabilitiesHolder habilitiesHolder;

    void Awake()
    {
        //Disable camera
        WorldCamera.MyInstance.SetEnabled(false);

        //Get player characters from the player characters list
        foreach (GameObject character in Player.MyInstance.characters)
        {
            playerCompanions.Add(character);
        }

        //Get enemies from the enemy that was last tapped
        enemy = GameObject.FindWithTag("EnemyInBattle").GetComponent<Enemy>();

        //Add enemy troops to the character list
        foreach (GameObject enemyTroop in enemy.characters)
        {
            enemyTroops.Add(enemyTroop);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Order matters: EnableCompanions swaps each partyUI for its instantiated copy, and
        // SetPlayerPartyUI then fills that copy. The first companion starts selected, which
        // matches its halo and selector.
        EnableCompanions();
        SetPlayerPartyUI();
        UpdateStatsUI(playerCompanions.First());
        UpdateHabilitiesUI(playerCompanions.First().GetComponent<Companion>());
        // Troops start attacking inside EnableTroops.
        EnableTroops();
        battleTimer.StartTimer();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            SelectNextCompanion();
        }

        if (someoneWon && !popUpShown)
        {
            for (int i = 0; i < enemyTroops.Count; i++)
            {
                enemyTroops[i].GetComponent<Troop>().StopAttacking();
            }
            battleTimer.StopTimer();

            EventPopup ep = PopUpSystem.MyInstance.GetPopUp("EndBattlePopUp") as EventPopup;
            // Set before the popup starts, so later frames skip this block.
            popUpShown = true;
            ep.StartPopUp(
                playerCompanions.Count == 0 ? "¡Has perdido!" : "¡Has ganado!",
                () =>
                {
                    //Set battle variables of the enemy and player
                    if(enemyTroops.Count == 0)
                    {
                        // Runs only when the enemy side was wiped out; after a loss the callback
                        // just returns to the world.
                        enemy.IsDefeated = true;
                        
                        if(enemy.MyDefeatedDialogue != null)
                        {
                            DialogueManager.MyInstance.SetBattleFinishedDialogue(enemy.MyDefeatedDialogue);
                        }
                    }

                    //Change scene
                    SceneChanger.MyInstance.ChangeScene("World");
                });
        }
    }

    /// <summary>
    /// Turns on every troop's attack bar.
    /// </summary>
    void TroopsStartAttacking()
    {
        for (int i = 0; i < enemyTroops.Count; i++)
        {
            enemyTroops[i].GetComponent<Troop>().StartAttacking();
        }
    }

    void SelectNextCompanion()
    {
        // Turns off the current companion's selector and halo before advancing, then turns them on
        // for the new companion and refreshes the stats and abilities panels.
        playerCompanions.Peek().GetComponent<Companion>().partyUI.GetComponent<PartyUI>().SetEnable(false);
        playerCompanions.Peek().GetComponent<Companion>().SetHaloEnabled(false);
        playerCompanions.Next();
        playerCompanions.Peek().GetComponent<Companion>().partyUI.GetComponent<PartyUI>().SetEnable(true);
        playerCompanions.Peek().GetComponent<Companion>().SetHaloEnabled(true);

        UpdateStatsUI(playerCompanions.Peek());
        UpdateHabilitiesUI(playerCompanions.Peek().GetComponent<Companion>());
    }

    private void EnableCompanions()
    {
        for (int i = 0; i < playerCompanions.Count; i++)
        {
            Companion c = playerCompanions.GetIndex(i).GetComponent<Companion>();
            Formation formation = FormationManager.MyInstance.GetPlayerFormation();
            // Companion i goes to spot i, so the formation needs at least as many spots as there
            // are companions.
            c.Setup(true, i == 0, formation.spots[i], c.profile.myName);
            c.gameObject.GetComponent<HealthManager>().SetOnDeathAction(() => {
                // The match is by profile name. If the dying companion is the selected one, the
                // selection moves on before removal so that Peek does not stay on it.
                if (playerCompanions.Peek().GetComponent<Companion>().profile.myName == c.profile.myName)
                {
                    SelectNextCompanion();
                }

                playerCompanions.Remove(c.gameObject);
            });

            //Add to UI
            {
                // Replaces the prefab reference with the new instance under partyMembersContainer;
                // later code uses that instance.
                c.partyUI = GameTools.MyInstance.InstantiateObject(c.partyUI, partyMembersContainer.transform);
            }
        }
    }
    private void EnableTroops()
    {
        Formation formation = FormationManager.MyInstance.GetEnemyFormation();
        for (int i = 0; i < enemyTroops.Count; i++)
        {
            Troop troop = enemyTroops[i].GetComponent<Troop>();
            
            //On death, remove the troop
            troop.gameObject.GetComponent<HealthManager>().SetOnDeathAction(() =>
            {
                // Destroys the troop's bars; the removal that follows may empty enemyTroops and
                // end the battle.
                troop.Die();
                enemyTroops.Remove(troop.gameObject);
            });

            //Setup troop
            troop.Setup(true, formation.spots[i], troop.profile.myName);
            troop.StartAttacking();
        }
    }

    void SetPlayerPartyUI()
    {
        //Update as many characters as there are in the playerCompanions
        for (int i = 0; i < playerCompanions.Count; i++)
        {
            // Only the first companion's selector starts enabled.
            UpdatePartyUI(playerCompanions.GetIndex(i), i == 0);
        }
    }

    void UpdatePartyUI(GameObject comp, bool selectorEnabled)
    {
        Companion companion = comp.GetComponent<Companion>();
        HealthManager healthS = companion.GetComponent<HealthManager>();
        OverdriveManager od = companion.GetComponent<OverdriveManager>();

        companion.partyUI.GetComponent<PartyUI>().SetComponents(
            companion.name,
            companion.profile.battlePortrait,
            selectorEnabled,
            healthS,
            od
        );
    }
    void UpdateHabilitiesUI(Companion companion)
    {
        // Cleared first so the previous companion's abilities do not remain.
        habilitiesHolder.ClearHabilities();
        habilitiesHolder.SetHabilities(companion.habilities);
    }
    void UpdateStatsUI(GameObject comp)
    {
        Companion companion = comp.GetComponent<Companion>();
        AttackManager attackS = companion.GetComponent<AttackManager>();
        DefenseManager defenseS = companion.GetComponent<DefenseManager>();
        StaminaManager stamS = companion.GetComponent<StaminaManager>();
        StrengthManager strS = companion.GetComponent<StrengthManager>();
        AgiltyManager agS = companion.GetComponent<AgiltyManager>();

        statsPanel.UpdateComponents(
            companion.profile.battlePortrait,
            attackS.MyCurrentAttack,
            defenseS.MyDefense,
            stamS.MyStamina,
            strS.MyStrength,
            agS.MyAgility
        );
    }

    public void instantiateDmgPopup(float duration, float speed, int damage, Transform transform, Color32 color, int fontSize)
    {
        // Spawns a damage number from damagePopupPf with the given transform, then starts it with
        // the duration, speed, value, colour and font size.
        GameObject popUp = GameTools.MyInstance.InstantiateObject(damagePopupPf, Vector2.zero, transform);
        popUp.GetComponent<DamagePopup>().StartPopUp(duration, speed, damage, color, fontSize);
    }

    //Obtiene un aliado al azar basado en el porcentaje de golpe
    public Companion GetCompanionBasedOnPercentage() {
        bool chosen = false;
        int selected = 1;
        // Repeats full passes until a companion is chosen. This needs at least one companion,
        // which AttackBar ensures by checking someoneWon first.
        while (!chosen)
        {
            // Companions are tried in list order and the first success ends the pass, so earlier
            // companions are favoured: with 70 and 30, the first wins its roll 71 times in 100
            // before the second is rolled.
            for (int i = 0; i < playerCompanions.Count && !chosen; i++)
            {
                // Integer Range excludes 100, so rolls run from 0 to 99, and a roll equal to the
                // hit percent still hits.
                int rng = Random.Range(0, 100);
                if (rng <= playerCompanions.GetIndex(i).GetComponent<Companion>().MySpot.MyHitPercent)
                {
                    chosen = true;
                    selected = i;
                }

                Debug.Log("Numero aleatorio: " + rng + " Indice: " + i + " Porcentaje: " + playerCompanions.GetIndex(i).GetComponent<Companion>().MySpot.MyHitPercent + "%");
            }
        }

        Debug.Log(selected);
        return playerCompanions.GetIndex(selected).GetComponent<Companion>();
    }
}
