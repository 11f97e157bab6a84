/*
 * Each public method passes a clip name to PlayClipAfterDelay, which loads Sounds/<name> from
 * Resources and starts a coroutine that waits the delay, then plays the clip once.
 */
using UnityEngine;
using System.Collections;

// battle sounds: each one is shot from the GameManager's AudioSource after its delay
public class Sound : MonoBehaviour
{
    AudioSource audioSource;

    void Awake()
    {
        // Needs an AudioSource on this same GameObject, which PlayClip uses for every shot.
        audioSource = GetComponent<AudioSource>();
    }

    public void PlayAcidSound(float delay)
    {
        PlayClipAfterDelay("Acid", delay);
    }

    public void PlayArrowSwingSound(float delay)
    {
        PlayClipAfterDelay("ArrowSwing", delay);
    }

    public void PlayCactusThornSound(float delay)
    {
        PlayClipAfterDelay("CactusThorn", delay);
    }

    public void PlayCoinSound(float delay)
    {
        PlayClipAfterDelay("Coin", delay);
    }

    public void PlayFireExplosionSound(float delay)
    {
        PlayClipAfterDelay("FireExplosion", delay);
    }

    public void PlayRubySound(float delay)
    {
        PlayClipAfterDelay("Ruby", delay);
    }

    public void PlaySapphireSound(float delay)
    {
        PlayClipAfterDelay("Sapphire", delay);
    }

    public void PlayWrongMoveSound(float delay)
    {
        PlayClipAfterDelay("WrongMove", delay);
    }

    void PlayClipAfterDelay(string clipName, float delay)
    {
        // The clip is loaded when asked for, and each call runs its own coroutine, so sounds asked
        // for together overlap.
        StartCoroutine(PlayClip(Resources.Load<AudioClip>("Sounds/" + clipName), delay));
    }

    IEnumerator PlayClip(AudioClip clip, float delay)
    {
        yield return new WaitForSeconds(delay);
        // PlayOneShot lets a new shot overlap ones still playing on the same source.
        audioSource.PlayOneShot(clip);
    }
}
