/*
 * Holds stamina and pushes each change into the required HealthManager so that the maximum health
 * follows it. Stamina is set in Awake, before HealthManager's Start reads it.
 */
using UnityEngine;

[RequireComponent(typeof(HealthManager))]
public class StaminaManager : MonoBehaviour
{
    [SerializeField]
    private int startStamina;

    private int stamina;
    public int MyStamina
    {
        get
        {
            return stamina;
        }
        set
        {
            stamina = value;
        }
    }

    private HealthManager healthManager;

    private void Awake()
    {
        stamina = startStamina;
        healthManager = GetComponent<HealthManager>();
    }

    public void GainStamina(int amount)
    {
        stamina += amount;
        healthManager.UpdateStaminaHealth(stamina);
    }

    public void RemoveStamina(int amount)
    {
        stamina -= amount;

        // Stops at 0, which gives no stamina bonus; GainStamina has no upper limit.
        if (stamina < 0)
        {
            stamina = 0;
        }
        healthManager.UpdateStaminaHealth(stamina);
    }
}
