/*
 * Drives an enemy troop's timed attacks and shows the time left as a shrinking bar. While enabled,
 * each frame lowers a countdown of attackRate seconds, taken from the parent's AttackManager. When
 * the countdown runs out and the battle is undecided, the troop hits a companion picked by hit
 * chance, that companion regains some overdrive, and the countdown restarts.
 */
using UnityEngine;

public class AttackBar : Bar
{    
    private float attackCountdown;
    private float attackRate = 2f;
    private Troop MyTroop;

    private bool attacking;

    public override void Awake()
    {
        base.Awake();
        bar = transform.Find("Bar");
    }

    // Start is called before the first frame update
    void Start()
    {
        attackRate = GetComponentInParent<AttackManager>().attackRate;
        attackCountdown = attackRate;
    }

    public void Attack(Battleble enemy)
    {
        MyTroop.Attack(enemy, 1, 0);
        enemy.GetComponent<OverdriveManager>().RecoverOverdrive();
    }

    public void SetEnable(bool enable)
    {
        attacking = enable;
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
        if (attacking)
        {
            attackCountdown -= Time.deltaTime;
            // Scale falls from 1 to 0 as time runs out, which also lets Bar.Flash flash the bar
            // near the end.
            bar.localScale = new Vector3(attackCountdown / attackRate, 1f, 1f);

            if (attackCountdown <= 0 && !BattleManager.MyInstance.someoneWon)
            {
                Attack(BattleManager.MyInstance.GetCompanionBasedOnPercentage());
                attackCountdown = attackRate;
            }
        }
    }

    public void Setup(Troop troop)
    {
        MyTroop = troop;
    }
}
