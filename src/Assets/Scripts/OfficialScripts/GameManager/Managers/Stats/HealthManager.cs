/*
 * Tracks a character's hit points, damage reduction and death. Maximum health is a base value plus
 * a stamina bonus, and defense becomes a reduction fraction. Awake sets the base and the death
 * value. Start needs sibling StaminaManager and DefenseManager components; it computes both
 * bonuses and fills health to the maximum. Damage and Heal change health and raise
 * onHealthChanged, which HealthBar listens to; Die runs the callback that BattleManager registers
 * through SetOnDeathAction.
 */
using UnityEngine;
using UnityEngine.Events;

public class HealthManager : MonoBehaviour
{
    //Maximum health variables
    [SerializeField]
    private int startBaseHealth = 100;
    private int maxBaseHealth;
    private int staminaHealth;

    //Defense
    private float defensePercentage;

    //Managers
    private StaminaManager staminaManager;
    private DefenseManager defenseManager;

    //Health variables
    private int currentHealth;
    private bool alive = true;
    private int deadHealth; //Determinada de si es companion o general

    private UnityAction onDeath;
    public UnityAction onHealthChanged;

    //Getters & setters
    public int MyCurrentHealth {
        get
        {
            return currentHealth;
        }
        set
        {
            currentHealth = value;
        }
    }
    public int MyMaxHealth
    {
        get
        {
            return MyMaxBaseHealth + MyStaminaHealth;
        }
    }
    public int MyMaxBaseHealth
    {
        get
        {
            return maxBaseHealth;
        }
        set
        {
            maxBaseHealth = value;
        }
    }
    public int MyStaminaHealth
    {
        get
        {
            return staminaHealth;
        }
        set
        {
            staminaHealth = value;
        }
    } 
    public bool IsAlive
    {
        get
        {
            return alive;
        }
        set
        {
            alive = value;
        }
    }
    public float MyDefensePercentage
    {
        get
        {
            return defensePercentage;
        }
        set
        {
            defensePercentage = value;
        }
    }

    public void Awake()
    {
        MyMaxBaseHealth = startBaseHealth;

        // Companions die with 1 health left and other characters with 0; Die writes this value
        // into current health.
        if (GetComponent<Companion>() != null)
        {
            deadHealth = 1;
        }
        else
        {
            deadHealth = 0;
        }
    }

    private void Start()
    {
        staminaManager = GetComponent<StaminaManager>();
        defenseManager = GetComponent<DefenseManager>();
        UpdateStaminaHealth(staminaManager.MyStamina);
        UpdateDefensePercent(defenseManager.MyDefense);
        // Runs after both bonuses are computed, so the starting health includes the stamina bonus.
        MyCurrentHealth = MyMaxHealth;
    }

    //Other methods
    public void Damage(int dmg)
    {
        // Hits are ignored once health is 0 or less.
        if (MyCurrentHealth > 0)
        {
            if(defensePercentage > 0.8f)
            {
                defensePercentage = 0.8f;
            }

            // Ceil rounds the reduced damage up: dmg 10 with defense 0.2 gives ceil(8.0) = 8, and
            // with 0.25 gives ceil(7.5) = 8.
            MyCurrentHealth = MyCurrentHealth - (int)Mathf.Ceil(dmg * (1 - MyDefensePercentage));

            if (MyCurrentHealth <= 0)
            {
                Die();
            }
            // Raised after Die, so listeners see the final health value.
            onHealthChanged?.Invoke();
        }
    }
    /// <summary>
    /// Caps a raw damage number at current health, so 30 against 20 health gives 20; this method
    /// does not apply defense.
    /// </summary>
    public int GetRealDamage(int dmg)
    {
        int realDmg = dmg;
        if (realDmg > MyCurrentHealth)
        {
            realDmg = MyCurrentHealth;
        }
        return realDmg;
    }

    public void Heal(int healAmount)
    {
        // Clamps to the stamina-inclusive maximum; the method does not check IsAlive.
        MyCurrentHealth = MyCurrentHealth + healAmount;
        if (MyCurrentHealth > MyMaxHealth)
        {
            MyCurrentHealth = MyMaxHealth;
        }
        onHealthChanged?.Invoke();
    }

    public void Die()
    {
        // Sets health to the 0 or 1 chosen in Awake, sets the animator's Dead flag when an
        // Animator is present, and marks the character not alive before the death callback runs.
        MyCurrentHealth = deadHealth;
        if(GetComponent<Animator>() != null)
        {
            GetComponent<Animator>().SetBool("Dead", true);
        }
        IsAlive = false;

        //Invoke the onDeath event if there is one
        onDeath?.Invoke();
    }
    public void UpdateStaminaHealth(int stamina)
    {
        // Integer division: stamina 50 with base 100 gives 25 extra maximum health; current health
        // is left unchanged.
        MyStaminaHealth = (stamina * MyMaxBaseHealth)/200;
    }
    public void SetOnDeathAction(UnityAction onDeath)
    {
        // Replaces any earlier callback, so only one death action is kept.
        this.onDeath = onDeath;
    }
    public float GetHealthPercent()
    {
        // The cast comes before the division, so 50 of 125 gives 0.4 rather than integer 0.
        return (float)currentHealth/MyMaxHealth;
    }

    public void UpdateDefensePercent(int defense)
    {
        // Defense 40 gives 0.2; defense 160 or more reaches the 0.8 cap, so at least 20% of each
        // hit gets through.
        MyDefensePercentage = (float)defense / 200;
        if (MyDefensePercentage > 0.8f)
        {
            MyDefensePercentage = 0.8f;
        }
    }
}
