/*
 * Plays the shoot sound once on the object's AudioSource whenever it is asked.
 */
using UnityEngine;

public sealed class VoiceManager : SingletonMonoBehaviour<VoiceManager>
{
    [SerializeField] private AudioClip shootClip;

    public void ShootVoice()
    {
        GetComponent<AudioSource>().PlayOneShot(shootClip);
    }
}
