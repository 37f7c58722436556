/*
 * An ability attack that hands its parameters to the AimAttackSystem singleton, which then waits
 * for the player to click a target.
 */
using UnityEngine;
using UnityEngine.UI;

public class AimAttack : Attack
{
    public override void StartAttack(Companion attacker, float attackMultiplier, int overdriveToConsume)
    {
        AimAttackSystem.MyInstance.StartAiming(attacker, attackMultiplier, overdriveToConsume);
    }

    public override void StopAttack()
    {
        AimAttackSystem.MyInstance.StopAiming();
    }
}
