/*
 * Holds strength, set from startStrength in Awake so that AttackManager's Start can read it for
 * the strength attack bonus. Changing MyStrength later does not update that bonus by itself.
 */
using UnityEngine;

[RequireComponent(typeof(AttackManager))]
public class StrengthManager : MonoBehaviour
{
    [SerializeField]
    private int startStrength;

    private AttackManager attackManager;
    private int strength;
    public int MyStrength
    {
        get
        {
            return strength;
        }
        set
        {
            strength = value;
        }
    }
    
    private void Awake()
    {
        attackManager = GetComponent<AttackManager>();
        MyStrength = startStrength;
    }
}
