/*
 * Plays a one-shot sound on the AudioSource beside it, using the first clip in sounds whose name
 * matches. When nothing matches, the clip passed is null.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SFXManager : MonoBehaviour
{
    //Singleton
    private static SFXManager instance;
    public static SFXManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SFXManager>();
            }
            return instance;
        }
    }

    [SerializeField]
    private List<AudioClip> sounds = new List<AudioClip>();

    public void PlaySound(string soundName)
    {
        GetComponent<AudioSource>().PlayOneShot(sounds.Find(sound => sound.name == soundName));
    }
}
