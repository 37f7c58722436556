/*
 * A message pop-up. StartPopUp sets the text, stores onAccept and toggles the fade. Accept toggles
 * the fade again, and onAccept runs once that fade completes.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;

public class EventPopup : PopUp
{
    [SerializeField]
    private TMP_Text messageText;
    private UnityAction onAccept;

    public void StartPopUp(string message, UnityAction onAccept)
    {
        messageText.text = message;
        this.onAccept = onAccept;
        myFadeable.Fade(null, null);
    }

    //Called by the accept button
    public void Accept()
    {
        myFadeable.Fade(null, onAccept);
    }
}
