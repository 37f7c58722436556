/*
 * Computes a character's attack as a base value plus a bonus derived from strength. The base is
 * set from startBaseAttack in Awake; in Start, the sibling StrengthManager's value, already set by
 * its own Awake, feeds UpdateStrengthAttack. AttackBar reads attackRate as the number of seconds
 * between enemy attacks.
 */
using UnityEngine;

public class AttackManager : MonoBehaviour
{
    [SerializeField]
    private int startBaseAttack = 10;
    public int attackRate = 5;

    private int baseAttack;
    private int strengthAttack;

    public int MyCurrentAttack
    {
        get
        {
            return baseAttack + strengthAttack;
        }
    }

    public int MyBaseAttack
    {
        get
        {
            return baseAttack;
        }
        set
        {
            baseAttack = value;
        }
    }
    public int MyStrengthAttack
    {
        get
        {
            return strengthAttack;
        }
        set
        {
            strengthAttack = value;
        }
    }

    private void Awake()
    {
        MyBaseAttack = startBaseAttack;
    }

    private StrengthManager strengthManager;
    private void Start()
    {
        strengthManager = GetComponent<StrengthManager>();
        // Needs a StrengthManager on the same object.
        UpdateStrengthAttack(strengthManager.MyStrength);
    }

    public void UpdateStrengthAttack(int strength)
    {
        // Integer division: strength 50 with base 10 gives 500/200 = 2, so the bonus stays 0 until
        // strength times base reaches 200.
        MyStrengthAttack = (strength * MyBaseAttack)/200;
    }
}
