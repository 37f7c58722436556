/*
 * Base for anything that fights: it holds the profile and formation spot and carries the shared
 * attack routine.
 */
using UnityEngine;

public abstract class Battleble : MonoBehaviour
{
    public CharacterProfile profile;
    public GameObject damagePopupPf;
    private Spot spot;
    public Spot MySpot
    {
        get
        {
            return spot;
        }
        set
        {
            spot = value;
        }
    }

    public abstract void SetEnabled(bool isEnabled);

    public void Attack(Battleble objective, float attackMultiplier, int overdriveToConsume)
    {
        HealthManager enemyHealth = objective.GetComponent<HealthManager>();
        // The cast truncates, so attack 12 times 1.3 gives 15.
        int dmg = (int)(GetComponent<AttackManager>().MyCurrentAttack * attackMultiplier);

        if (enemyHealth.IsAlive)
        {
            // Overdrive is spent only when the target is alive; attackers without an
            // OverdriveManager skip this step.
            if(GetComponent<OverdriveManager>() != null)
            {
                GetComponent<OverdriveManager>().ConsumeOverdrive(overdriveToConsume);
            }
            // The popup value is computed before Damage runs, capped at the target's health at
            // that moment.
            BattleManager.MyInstance.instantiateDmgPopup(1f, 1f, enemyHealth.GetRealDamage(dmg), objective.transform, Color.red, 3);
            enemyHealth.Damage(dmg);
        }
    }
}
