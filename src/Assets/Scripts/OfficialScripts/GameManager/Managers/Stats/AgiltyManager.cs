/*
 * Holds one agility value, copied from startAgility in Awake and settable afterward; BattleManager
 * shows it in the stats panel.
 */
using UnityEngine;

public class AgiltyManager : MonoBehaviour
{
    [SerializeField]
    private int startAgility;

    private int agility;
    public int MyAgility
    {
        get
        {
            return agility;
        }
        set
        {
            agility = value;
        }
    }

    private void Awake()
    {
        MyAgility = startAgility;
    }
}
