/*
 * A formation slot whose hit percent is read from FormationManager: frontHitPercent for front
 * spots, backHitPercent otherwise.
 */
using UnityEngine;

public class Spot : MonoBehaviour
{
    [SerializeField]
    private bool front = true;

    public float MyHitPercent
    {
        get
        {
            return front ? FormationManager.MyInstance.frontHitPercent : FormationManager.MyInstance.backHitPercent;
        }
    }
}
