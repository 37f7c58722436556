/*
 * A floating damage number. StartPopUp sets its text, colour, size, lifetime and rise speed. Each
 * Update then lifts it by speed times frame time and destroys it when the lifetime runs out. Both
 * values start at zero, so an Update before StartPopUp destroys it.
 */
using UnityEngine;
using TMPro;

[RequireComponent(typeof(TMP_Text))]
public class DamagePopup : MonoBehaviour
{
    private float duration;
    private float speed;

    public void StartPopUp(float duration, float speed, int damage, Color32 color, int fontSize)
    {
        this.duration = duration;
        this.speed = speed;
        TMP_Text text = GetComponent<TMP_Text>();
        text.text = damage.ToString();
        text.color = color;
        text.fontSize = fontSize;
    }

    //Rises until it is gone
    private void Update()
    {
        transform.localPosition = transform.localPosition + new Vector3(0, speed * Time.deltaTime);
        duration -= Time.deltaTime;
        if (duration <= 0)
        {
            Destroy(gameObject);
        }
    }
}
