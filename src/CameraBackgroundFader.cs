/*
 * Fades the background color of the Camera on this GameObject toward a target over a given time,
 * or sets it at once for 0.02 seconds or less; a new call stops any fade still running.
 */
using System.Collections;
using UnityEngine;

public class CameraBackgroundFader : MonoBehaviour
{
    bool itsBusyFlag;
    public void FadeColor(Color theTargetColor, float theFadeTime)
    {
        if (itsBusyFlag)
        {
            StopAllCoroutines();
        }
        else
        {
            itsBusyFlag = true;
        }
        if (0.02f < theFadeTime)
        {
            StartCoroutine(FadeSequence(theTargetColor, theFadeTime));
        }
        else
        {
            gameObject.GetComponent<Camera>().backgroundColor = theTargetColor;
        }
    }

    IEnumerator FadeSequence(Color theTargetColor, float theFadeTime)
    {
        Camera theCamera = GetComponent<Camera>();
        // Starting from the current color lets an interrupted fade continue from wherever the last
        // one stopped.
        Color theStartColor = theCamera.backgroundColor;
        float theStartTime = Time.time;
        yield return null;
        yield return null;
        while (true)
        {
            yield return null;
            float dtime = Time.time - theStartTime;
            if (theFadeTime <= dtime)
            {
                break;
            }
            // Progress comes from elapsed time: in a 2 second fade, 0.5 seconds in gives a blend
            // of 0.25.
            theCamera.backgroundColor = Color.Lerp(theStartColor, theTargetColor, dtime / theFadeTime);
        }
        theCamera.backgroundColor = theTargetColor;
        itsBusyFlag = false;
    }
}
