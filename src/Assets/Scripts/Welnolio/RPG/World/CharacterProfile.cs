/*
 * An asset holding a character's display name and battle portrait sprite.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Character Profile", menuName = "Character Profile")]
public class CharacterProfile : ScriptableObject
{
    public string myName;
    public Sprite battlePortrait;
}
