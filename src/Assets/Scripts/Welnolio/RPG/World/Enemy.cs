/*
 * A world enemy. AddCharacters clones each troop template under container through GameTools,
 * switches its Battleble off and records it in characters. It also exposes its defeated dialogue
 * and a defeated flag that starts false.
 */
using UnityEngine;

public class Enemy : Character
{
    [SerializeField]
    private Dialogue defeatedDialogue;
    private bool defeated;

    public Dialogue MyDefeatedDialogue
    {
        get
        {
            return defeatedDialogue;
        }
    }
    public bool IsDefeated
    {
        get
        {
            return defeated;
        }
        set
        {
            defeated = value;
        }
    }

    public override void AddCharacters()
    {
        foreach (GameObject troopPf in charactersPf)
        {
            GameObject troop = GameTools.MyInstance.InstantiateObject(troopPf, container.transform);
            troop.GetComponent<Battleble>().SetEnabled(false);
            characters.Add(troop);
        }
    }
}
