using UnityEngine;

/// <summary>
/// Plays the game's sound effects through the scene's one AudioSource.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    AudioSource audioSource;

    public void PlayOneShot(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }

    void Awake()
    {
        instance = this;
        audioSource = GetComponent<AudioSource>();
    }
}
