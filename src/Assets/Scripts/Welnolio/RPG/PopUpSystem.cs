/*
 * A registry of pop-ups by name. AddPopUp stores or replaces the entry for a name. GetPopUp
 * returns it and throws KeyNotFoundException for a name that was never added.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopUpSystem : MonoBehaviour
{
    //Singleton
    private static PopUpSystem instance;
    public static PopUpSystem MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<PopUpSystem>();
            }
            return instance;
        }
    }

    private Dictionary<string, PopUp> popUps = new Dictionary<string, PopUp>();

    public void AddPopUp(string popUpName, PopUp popUp)
    {
        popUps[popUpName] = popUp;
    }

    public PopUp GetPopUp(string popUpName)
    {
        return popUps[popUpName];
    }
}
