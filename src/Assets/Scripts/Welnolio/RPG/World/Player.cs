/*
 * The player's party. It clones companion templates the same way Enemy does and offers a
 * MyInstance that is found in the scene on first use and cached.
 */
using UnityEngine;

public class Player : Character
{
    //Singleton
    private static Player instance;
    public static Player MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Player>();
            }
            return instance;
        }
    }

    public override void AddCharacters()
    {
        foreach (GameObject characterPf in charactersPf)
        {
            GameObject character = GameTools.MyInstance.InstantiateObject(characterPf, container.transform);
            character.GetComponent<Battleble>().SetEnabled(false);
            characters.Add(character);
        }
    }
}
