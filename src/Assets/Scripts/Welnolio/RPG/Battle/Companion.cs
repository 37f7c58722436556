/*
 * A player character in battle; it adds abilities, a selection halo and a party UI reference to
 * Battleble.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class Companion : Battleble
{
    public List<UIHability> habilities = new List<UIHability>();
    [SerializeField]
    private GameObject halo;
    [SerializeField]
    private ParticleSystem haloPS;
    public GameObject partyUI;

    public void SetHaloEnabled(bool haloEnabled)
    {
        halo.SetActive(haloEnabled);
        if (haloEnabled)
        {
            // Particles play whenever the halo is enabled and stop only when they are playing.
            haloPS.Play();
        }
        else if (haloPS.isPlaying)
        {
            haloPS.Stop();
        }
    }

    public void Setup(bool isEnabled, bool haloEnabled, Spot spot, string objectName)
    {
        SetEnabled(isEnabled);
        MySpot = spot;
        transform.position = MySpot.transform.position;
        name = objectName;
        // Runs after SetEnabled, which also sets the halo, so the final halo state is haloEnabled.
        SetHaloEnabled(haloEnabled);
    }

    public override void SetEnabled(bool isEnabled)
    {
        GetComponent<SpriteRenderer>().enabled = isEnabled;
        SetHaloEnabled(isEnabled);
    }
}
