/*
 * Base for world characters; Awake lets subclasses fill the characters list, which BattleManager
 * reads as party members or troops.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Character : MonoBehaviour
{
    void Awake()
    {
        AddCharacters();
    }

    public CharacterProfile MyProfile;

    [SerializeField]
    protected List<GameObject> charactersPf= new List<GameObject>();
    public List<GameObject> characters = new List<GameObject>();
    [SerializeField]
    protected GameObject container;

    public abstract void AddCharacters();
}
