/*
 * Mirrors a HealthManager's health percent in the bar's fill by subscribing to onHealthChanged in
 * Setup and unsubscribing on destroy. Setup must run before the first Update because Setup assigns
 * bar.
 */
using UnityEngine;
using UnityEngine.Events;

public class HealthBar : Bar
{
    private HealthManager healthManager;

    public UnityAction onHealthChanged;
    
    public override void Awake()
    {
        base.Awake();
    }

    public void Setup(HealthManager healthManager)
    {
        this.healthManager = healthManager;

        bar = transform.Find("Bar");
        healthManager.onHealthChanged += HealthManager_OnHealthChanged;
    }

    private void HealthManager_OnHealthChanged()
    {
        bar.localScale = new Vector3(healthManager.GetHealthPercent(), 1f, 1f);
    }

    private void OnDestroy()
    {
        healthManager.onHealthChanged -= HealthManager_OnHealthChanged;
    }
}
