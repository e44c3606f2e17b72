/*
 * Plays an AudioSource with volume ramps: PlayAudio fades it in from silence, and StopAudio fades
 * it out and ends playback. One coroutine applies the ramps each frame and counts loop wraps for
 * an optional callback. The phase runs OFF, START, ON, STOP and back to OFF, and volume is always
 * the starting AudioSource volume times a rate from 0 to 1.
 */
using System.Collections;
using UnityEngine;

public class LoopAudio : MonoBehaviour
{
    AudioSource itsAudioSource;
    float itsBaseVolume;
    float itsVolumeRate;
    float itsVolumeSpeed;
    enum enumLoopAudioPhase { OFF, START, ON, STOP }
    enumLoopAudioPhase itsPhase;
    bool isActive;

    System.Action<int> itsLoopSignal;

    void Start ()
    {
        itsAudioSource = GetComponent<AudioSource>();
        // Start must run before PlayAudio, because the source and its base volume are read here.
        itsBaseVolume = itsAudioSource.volume;
    }

    public void PlayAudio(float theDelay)
    {
        switch (itsPhase)
        {
            case enumLoopAudioPhase.OFF:
                itsPhase = enumLoopAudioPhase.START;
                if (0f < theDelay)
                {
                    itsVolumeRate = 0f;
                    // The ramp speed is the inverse of the delay: 0.25 seconds gives 4 per second,
                    // reaching full volume in a quarter second; a delay of 0 or less jumps
                    // straight to full volume.
                    itsVolumeSpeed = 1f / theDelay;
                }
                else
                {
                    itsVolumeRate = 1f;
                    itsVolumeSpeed = 1f;
                }
                itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
                StartCoroutine("PlaySequence");
                break;
            // A call during a fade-out reverses it from the current rate, and the running
            // coroutine picks up START, so no second coroutine is started; calls in START or ON do
            // nothing.
            case enumLoopAudioPhase.STOP:
                itsPhase = enumLoopAudioPhase.START;
                if (0f < theDelay)
                {
                    itsVolumeSpeed = 1f / theDelay;
                }
                else
                {
                    itsVolumeRate = 1f;
                    itsVolumeSpeed = 1f;
                }
                itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
                break;
        }
    }

    public void StopAudio(float theDelay)
    {
        switch (itsPhase)
        {
            case enumLoopAudioPhase.START:
            case enumLoopAudioPhase.ON:
                itsPhase = enumLoopAudioPhase.STOP;
                if (0f < theDelay)
                {
                    itsVolumeSpeed = 1f / theDelay;
                }
                else
                {
                    // With no delay the rate is already 0, so the coroutine stops playback on its
                    // next step.
                    itsVolumeRate = 0f;
                    itsVolumeSpeed = 1f;
                }
                break;
        }
    }

    IEnumerator PlaySequence()
    {
        int theLoopCount = 0;
        int theCurrentTime = 0;
        itsAudioSource.Play();
        isActive = true;
        while (isActive)
        {
            switch (itsPhase)
            {
                case enumLoopAudioPhase.START:
                    itsVolumeRate += itsVolumeSpeed * Time.deltaTime;
                    if (1f < itsVolumeRate)
                    {
                        itsVolumeRate = 1f;
                        itsPhase = enumLoopAudioPhase.ON;
                    }
                    itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
                    break;
                case enumLoopAudioPhase.STOP:
                    itsVolumeRate -= itsVolumeSpeed * Time.deltaTime;
                    if (itsVolumeRate < 0f)
                    {
                        itsVolumeRate = 0f;
                        isActive = false;
                    }
                    itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
                    break;
            }
            // A drop in the sample position means playback wrapped to the start, so the callback
            // gets 1 on the first wrap, 2 on the second, and so on.
            if (isActive)
            {//기본 AudioControl 안에 포함된 OnLoop 와 같은 기능을 이곳에서 수행하고 결과는 파라메터 첨부 OnLoopSignal 으로 보내는 부분
                int thePlayTime = itsAudioSource.timeSamples;
                if (thePlayTime < theCurrentTime)
                {
                    ++theLoopCount;
                    if (itsLoopSignal != null)
                    {
                        itsLoopSignal(theLoopCount);
                    }
                }
                theCurrentTime = thePlayTime;
                yield return null;
            }
        }
        itsAudioSource.Stop();
        // The phase returns to OFF only here, which lets PlayAudio start a new coroutine once
        // playback has stopped.
        itsPhase = enumLoopAudioPhase.OFF;
    }

    public void SetLoopSignal(System.Action<int> theLoopSignal)
    {
        itsLoopSignal = theLoopSignal;
    }
}
