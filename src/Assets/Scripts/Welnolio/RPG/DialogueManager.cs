/*
 * Stores one Dialogue reference. SetBattleFinishedDialogue sets it and MyBattleFinishedDialogue
 * returns it, giving null until it is set. MyInstance finds the manager in the scene on first use
 * and caches it.
 */
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    //Singleton
    private static DialogueManager instance;
    public static DialogueManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<DialogueManager>();
            }
            return instance;
        }
    }

    //Kept for the World scene
    private Dialogue battleFinishedDialogue;
    public Dialogue MyBattleFinishedDialogue
    {
        get
        {
            return battleFinishedDialogue;
        }
    }

    public void SetBattleFinishedDialogue(Dialogue dialogue)
    {
        battleFinishedDialogue = dialogue;
    }
}
