/*
 * An ability entry. Awake writes info's name and description into its TMP_Text. Use starts the
 * Attack on this object for the nearest Companion above it, but only if that companion's
 * OverdriveManager has enough for overdriveCost.
 */
using UnityEngine;
using TMPro;

[RequireComponent(typeof(Attack))]
public class UIHability : MonoBehaviour
{
    [SerializeField]
    private HabilityInfo info;
    [SerializeField]
    private float attackMultiplier = 1f;
    [SerializeField]
    private int overdriveCost;

    private void Awake()
    {
        GetComponent<TMP_Text>().text = info.MyName + ": " + info.MyDescription;
    }

    //Called by the hability button
    public void Use()
    {
        Companion companion = GetComponentInParent<Companion>();
        if (companion.GetComponent<OverdriveManager>().HasEnoughOverdrive(overdriveCost))
        {
            GetComponent<Attack>().StartAttack(companion, attackMultiplier, overdriveCost);
        }
    }
}
