/*
 * A stats display. UpdateComponents sets the portrait sprite and writes each of five numbers into
 * its own text as a plain integer, so attack 40 shows 40. All six serialized references must be
 * set, as LoadBattle does.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StatsPanel : MonoBehaviour
{
    [SerializeField]
    private Image portrait;
    [SerializeField]
    private TMP_Text attackText;
    [SerializeField]
    private TMP_Text defenseText;
    [SerializeField]
    private TMP_Text staminaText;
    [SerializeField]
    private TMP_Text strengthText;
    [SerializeField]
    private TMP_Text agilityText;

    public void UpdateComponents(Sprite battlePortrait, int attack, int defense, int stamina, int strength, int agility)
    {
        portrait.sprite = battlePortrait;
        attackText.text = attack.ToString();
        defenseText.text = defense.ToString();
        staminaText.text = stamina.ToString();
        strengthText.text = strength.ToString();
        agilityText.text = agility.ToString();
    }
}
