/*
 * An enemy fighter that, once Setup runs, sits on its formation spot with a health bar and an
 * attack bar created as children. The health bar follows the troop's HealthManager, and the attack
 * bar attacks companions on a timer while enabled. BattleManager calls Setup, StartAttacking and
 * StopAttacking. Its death callback calls Die, which removes the bars but leaves the troop object
 * in place.
 */
using UnityEngine;

public class Troop : Battleble
{
    [Header("Health bar setup")]
    [SerializeField]
    private GameObject healthBarPf;
    private GameObject healthBarObj;
    private HealthBar healthBar;
    [SerializeField]
    private Vector2 HealthBarOffset;

    [Header("Attack bar setup")]
    [SerializeField]
    private GameObject attackBarPf;
    private GameObject attackBarObj;
    private AttackBar attackBar;
    [SerializeField]
    private Vector2 attackBarOffset;

    public GameObject MyHealthBar
    {
        get
        {
            return healthBarObj;
        }
    }
    public GameObject MyAttackBar
    {
        get
        {
            return attackBarObj;
        }
    }

    /// <summary>
    /// Only hides the sprite; the bars are unaffected.
    /// </summary>
    public override void SetEnabled(bool isEnabled)
    {
        GetComponent<SpriteRenderer>().enabled = isEnabled;
    }
    
    public void Setup(bool isEnabled, Spot spot, string objectName)
    {
        SetEnabled(isEnabled);
        MySpot = spot;
        transform.position = MySpot.transform.position;
        name = objectName;
        // The health bar is set up here and subscribes to HealthManager, so health changes only
        // reach it after Setup.
        InitHealthBar();
        InitAttackBar();
    }

    private void InitHealthBar()
    {
        healthBarObj = GameTools.MyInstance.InstantiateObject(healthBarPf, new Vector3(HealthBarOffset.x, HealthBarOffset.y, 0), transform);
        // Sets the offset as the local position relative to the troop, whatever position the
        // instantiate call used.
        healthBarObj.transform.localPosition = new Vector3(HealthBarOffset.x, HealthBarOffset.y, 0);
        healthBarObj.name = "Health bar";

        healthBar = healthBarObj.GetComponent<HealthBar>();
        healthBar.Setup(GetComponent<HealthManager>());
    }
    private void InitAttackBar()
    {
        attackBarObj = GameTools.MyInstance.InstantiateObject(attackBarPf, new Vector3(attackBarOffset.x, attackBarOffset.y, 0), transform);
        attackBarObj.transform.localPosition = new Vector3(attackBarOffset.x, attackBarOffset.y, 0);
        attackBarObj.name = "attack bar";

        attackBar = attackBarObj.GetComponent<AttackBar>();
        // Gives the attack bar this troop, so its timed attacks use this troop's AttackManager.
        attackBar.Setup(this);
    }

    public void Die()
    {
        // Only the child bars are destroyed; the troop stays in the scene.
        Destroy(MyHealthBar);
        Destroy(MyAttackBar);
    }

    public void StartAttacking()
    {
        // Needs Setup first, since the attack bar is created there.
        MyAttackBar.GetComponent<AttackBar>().SetEnable(true);
    }
    public void StopAttacking()
    {
        MyAttackBar.GetComponent<AttackBar>().SetEnable(false);
    }
}
