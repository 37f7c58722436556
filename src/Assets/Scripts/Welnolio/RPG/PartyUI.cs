/*
 * A party list entry for one character. SetComponents fills in the name and portrait, shows or
 * hides the selector, and subscribes UpdateHealth and UpdateOverdrive to the managers' change
 * events so the texts follow them. It also runs both updates once, so the texts are correct before
 * any change.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PartyUI : MonoBehaviour
{
    [SerializeField]
    private TMP_Text nameText;
    [SerializeField]
    private Image portrait;
    [SerializeField]
    private GameObject selector;
    [SerializeField]
    private TMP_Text healthText;
    [SerializeField]
    private TMP_Text overdriveText;

    private HealthManager healthManager;
    private OverdriveManager overdriveManager;

    public void SetComponents(string characterName, Sprite battlePortrait, bool selectorEnabled, HealthManager healthManager, OverdriveManager overdriveManager)
    {
        nameText.text = characterName;
        portrait.sprite = battlePortrait;
        SetEnable(selectorEnabled);
        this.healthManager = healthManager;
        this.overdriveManager = overdriveManager;
        healthManager.onHealthChanged += UpdateHealth;
        overdriveManager.onOverdriveChanged += UpdateOverdrive;
        UpdateHealth();
        UpdateOverdrive();
    }

    public void SetEnable(bool isEnabled)
    {
        selector.SetActive(isEnabled);
    }

    private void UpdateHealth()
    {
        // A character with 40 of 100 health shows 40/100.
        healthText.text = healthManager.MyCurrentHealth + "/" + healthManager.MyMaxHealth;
    }

    private void UpdateOverdrive()
    {
        overdriveText.text = overdriveManager.MyCurrentOverdrive + "/" + overdriveManager.MyMaxOverdrive;
    }
}
