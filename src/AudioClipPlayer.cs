/*
 * Lets any script play one of four sound effects through static calls, without holding a reference
 * to this component. Awake stores this instance and its AudioSource in static fields. The Play
 * methods therefore work only after some instance has awakened, and a later instance replaces an
 * earlier one.
 */
using UnityEngine;

public class AudioClipPlayer : MonoBehaviour {

    public AudioClip itsHitClip;
    public float itsHitVolume;

    public AudioClip itsOutClip;
    public float itsOutVolume;

    public AudioClip itsEndClip;
    public float itsEndVolume;

    public AudioClip itsSecondClip;
    public float itsSecondVolume;

    static AudioClipPlayer itsPlayerInstance;
    static AudioSource itsAudio;

    private void Awake() {
        itsPlayerInstance = this;
        itsAudio = GetComponent<AudioSource>();
    }

    public static void PlayHit() {
        // PlayOneShot lets overlapping effects sound together instead of cutting each other off.
        itsAudio.PlayOneShot( itsPlayerInstance.itsHitClip, itsPlayerInstance.itsHitVolume );
    }

    public static void PlayOut() {
        itsAudio.PlayOneShot( itsPlayerInstance.itsOutClip, itsPlayerInstance.itsOutVolume );
    }

    public static void PlayEnd() {
        itsAudio.PlayOneShot( itsPlayerInstance.itsEndClip, itsPlayerInstance.itsEndVolume );
    }

    public static void PlaySecond() {
        itsAudio.PlayOneShot( itsPlayerInstance.itsSecondClip, itsPlayerInstance.itsSecondVolume );
    }

}
