/*
 * Plays one clip on a pooled object, then hands the object back to the shared pool once playback
 * stops.
 */
using UnityEngine;

public class AudioClipItem : MonoBehaviour
{

    public AudioSource audioSource;
    private bool isPlay = false;
    public void Init(AudioClip clip, bool isLoop)
    {
        audioSource.clip = clip;
        audioSource.loop = isLoop;
        audioSource.Play();
        isPlay = true;
    }

    void Update()
    {
        // Until Init has started a clip, Update does nothing, so an unused item is not despawned.
        // A looping clip keeps isPlaying true, so its item stays out unless it is stopped
        // somewhere else.
        if (!isPlay) return;
        if (!audioSource.isPlaying)
        {
            BearMainController.s_bearMainController.SpawnPoolManagerControllerMemory.DespawnObject(this.gameObject);
        }
    }


}
