/*
 * Shows ability objects. SetHabilities adds the given ones to the list and activates every listed
 * object, and ClearHabilities deactivates all of them and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class HabilitiesHolder : MonoBehaviour
{
    private List<UIHability> habilities = new List<UIHability>();

    public void SetHabilities(List<UIHability> newHabilities)
    {
        habilities.AddRange(newHabilities);
        foreach (UIHability hability in habilities)
        {
            hability.gameObject.SetActive(true);
        }
    }

    public void ClearHabilities()
    {
        foreach (UIHability hability in habilities)
        {
            hability.gameObject.SetActive(false);
        }
        habilities.Clear();
    }
}
