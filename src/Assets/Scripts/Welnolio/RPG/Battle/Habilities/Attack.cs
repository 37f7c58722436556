/*
 * Contract for abilities: start an attack for a companion, and cancel it.
 */
using UnityEngine;
using TMPro;

public abstract class Attack : MonoBehaviour
{
    public abstract void StartAttack(Companion attacker, float attackMultiplier, int overdriveToConsume);
    public abstract void StopAttack();
}
