/*
 * Handles click-to-target attacks. StartAiming stores the attacker, multiplier and overdrive cost,
 * hides the cursor and shows the crosshair image. While that image is active, Update moves it to
 * the mouse and waits for a click. A left click on a living troop fires the stored attack and ends
 * aiming; a right click ends aiming without attacking.
 */
using UnityEngine;
using UnityEngine.UI;

public class AimAttackSystem : MonoBehaviour
{
    //Singleton
    private static AimAttackSystem instance;
    public static AimAttackSystem MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<AimAttackSystem>();
            }
            return instance;
        }
    }

    [SerializeField]
    private Image lookSniper;

    //Attack variables
    private Companion attacker;
    private float attackMultiplier = 1f;
    private int overdriveToConsume = 0;
    private void Update()
    {
        if (lookSniper.gameObject.activeInHierarchy)
        {
            //Locate the sniper look
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y));
            // Flattened to z 0 so the crosshair sits on the 2D plane.
            mousePos.z = 0;
            lookSniper.transform.position = mousePos;

            //Attack with mouse
            if (Input.GetMouseButtonDown(0))
            {
                // A zero-length ray at the mouse's world point returns the collider under the
                // cursor.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

                // Clicks on empty space, on companions or on dead troops are ignored, and aiming
                // continues.
                if (hit.collider != null && hit.collider.GetComponent<Troop>() != null && hit.collider.GetComponent<HealthManager>().IsAlive)
                {
                    SFXManager.MyInstance.PlaySound("gun");

                    // The shake happens only for attacks that cost overdrive.
                    if(overdriveToConsume > 0)
                    {
                        CameraShake.MyInstance.Shake(0.5f, 0.05f);
                    }

                    attacker.Attack(hit.collider.GetComponent<Troop>(), attackMultiplier, overdriveToConsume);
                    StopAiming();
                }
            }
            //Stop aimig
            else if (Input.GetMouseButtonDown(1))
            {
                StopAiming();
            }
        }
    }

    public void StartAiming(Companion attacker, float attackMultiplier, int overdriveToConsume)
    {
        this.overdriveToConsume = overdriveToConsume;
        this.attackMultiplier = attackMultiplier;
        this.attacker = attacker;
        Cursor.visible = false;
        lookSniper.gameObject.SetActive(true);
    }
    public void StopAiming()
    {
        Cursor.visible = true;
        lookSniper.gameObject.SetActive(false);
    }
}
