/*
 * Base popup that registers itself by name with PopUpSystem in Start, so lookups by name work only
 * after Start. Showing it runs two chained Fadeable fades and then onComplete.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Fadeable))]
public abstract class PopUp : MonoBehaviour
{
    [SerializeField]
    private string MyName;
    protected Fadeable myFadeable;

    private void Start()
    {
        myFadeable = GetComponent<Fadeable>();
        PopUpSystem.MyInstance.AddPopUp(MyName, this);
    }

    public void ShowPopUp(UnityAction onComplete)
    {
        myFadeable.Fade(null, () => {
            myFadeable.Fade(null, onComplete);
        });
    }
}
