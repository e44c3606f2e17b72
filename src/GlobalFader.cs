/*
 * Drives one full-screen Image cover, held in static state, through a phase machine: Awake makes
 * it opaque, and Start waits out a delay, then either fades it in or leaves it closed. The static
 * FadeIn, FadeOut and FadeColor each run only from one phase, set a new phase when their coroutine
 * ends, and then call a one-shot done callback. Start options must be set before Start runs, and
 * OnDestroy resets the per-scene statics but keeps the default color.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GlobalFader : MonoBehaviour
{
    [SerializeField]
    float itsDelayTime;
    Image itsImage;
    BoxCollider2D itsCollider;//UI 에 붙일 경우 Image Raycast Target 체크를 해제하고 BoxCollider2D 도 붙여서 Toggle UI 탭 압력을 뺏을 수 있음.
    /// <summary>
    /// Static methods act on the most recently awakened fader.
    /// </summary>
    static GlobalFader itsInstance;
    static bool itsDefaultColorFlag = false;
    static Color itsDefaultColor;
    static Color itsFadeColor;
    static float itsFadeSpeed;
    static float itsStartFadeInTime = -1.0f;
    static bool itsQuickStartFlag = false;
    /// <summary>
    /// Declaration order matters: several static methods compare phases with &lt; and &lt;=, so
    /// INIT, AWAKE and DELAY must stay first.
    /// </summary>
    enum enumFaderPhase { INIT, AWAKE, DELAY, CLOSE, OPEN, FADEIN, FADEOUT, FADECOLOR };
    static enumFaderPhase itsPhase = enumFaderPhase.INIT;
    static System.Action itsOpenSignal;
    static System.Action itsDoneSignal;

    private void Awake()
    {
        itsInstance = this;
        itsImage = GetComponent<Image>();
        itsCollider = GetComponent<BoxCollider2D>();//타 입력을 방지하려면 UI.Image에서 Raycast Target 체크 해제 필수
        // The default color is read from the Image only once across instances, unless
        // SetDefaultColor set it first; later scenes reuse it.
        if (!itsDefaultColorFlag)
        {
            itsDefaultColor = itsImage.color;
            itsDefaultColorFlag = true;
        }
        Color theCurrentColor = itsDefaultColor;
        // Alpha is forced to 1 so the scene starts fully covered, and the enabled collider blocks
        // taps until the fade-in ends.
        theCurrentColor.a = 1f;
        itsImage.color = theCurrentColor;
        itsImage.enabled = true;
        if (itsCollider)
        {
            itsCollider.enabled = true;
        }
        itsPhase = enumFaderPhase.AWAKE;
    }

    void Start()
    {
        itsPhase = enumFaderPhase.DELAY;
        StartCoroutine(OpeningSequence());
    }

    IEnumerator OpeningSequence()
    {
        if (itsQuickStartFlag || (itsDelayTime < 0.02f))
        {
            yield return null;// 프레임시작 오류 방지용 :  Raycast Miss 현상 방지
        }
        else
        {
            yield return new WaitForSeconds(itsDelayTime);
        }
        if (itsOpenSignal != null)
        {
            itsOpenSignal();
            itsOpenSignal = null;
        }
        // A negative start time, including the reset value -1, skips the opening fade-in and
        // leaves the cover closed.
        if (0f <= itsStartFadeInTime)
        {
            // Speed is the inverse of the clamped time: 0.5 seconds gives 2 alpha per second, and
            // 20 seconds is clamped to 10, giving 0.1 per second.
            itsFadeSpeed = 1f / Mathf.Clamp(itsStartFadeInTime, 0.1f, 10f);
            itsPhase = enumFaderPhase.FADEIN;
            itsInstance.StartCoroutine(itsInstance.FadeInSequence());
        }
        else
        {
            itsPhase = enumFaderPhase.CLOSE;
            SendDoneSignal();
        }
    }

    public static void FadeIn(float theFadeTime, System.Action theDoneSignal)
    {
        if (itsPhase == enumFaderPhase.CLOSE)
        {
            itsFadeSpeed = 1f / Mathf.Clamp(theFadeTime, 0.1f, 10f);
            itsDoneSignal = theDoneSignal;
            itsPhase = enumFaderPhase.FADEIN;
            itsInstance.StartCoroutine(itsInstance.FadeInSequence());
        }
        else
        {
            print("GlobalFader: FadeIn denied");
            // A denied request still calls its callback at once, so a caller chained on it goes on
            // even though no fade runs.
            theDoneSignal?.Invoke();
        }
    }

    IEnumerator FadeInSequence()
    {
        Color theCurrentColor = itsImage.color;
        // Fade-in always starts at alpha 1 and keeps the Image's current RGB.
        float theAlpha = 1f;
        yield return null;//끊김 초진행 방지
        yield return null;
        while (0f < theAlpha)
        {
            theAlpha -= itsFadeSpeed * Time.deltaTime;
            theCurrentColor.a = Mathf.Max(theAlpha, 0f);
            itsImage.color = theCurrentColor;
            yield return null;
        }
        // Disabling the Image and collider at alpha 0 lets input reach the UI beneath.
        itsImage.enabled = false;
        if (itsCollider)
        {
            itsCollider.enabled = false;
        }
        itsPhase = enumFaderPhase.OPEN;
        SendDoneSignal();
    }

    public static void FadeOut(float theFadeTime, System.Action theDoneSignal)
    {
        FadeOut(theFadeTime, itsDefaultColor, theDoneSignal);
    }

    public static void FadeOut(float theFadeTime, Color theTargetColor, System.Action theDoneSignal)
    {
        if (itsPhase == enumFaderPhase.OPEN)
        {
            itsFadeColor = theTargetColor;
            itsFadeSpeed = 1f / Mathf.Clamp(theFadeTime, 0.1f, 10f);
            itsDoneSignal = theDoneSignal;
            itsPhase = enumFaderPhase.FADEOUT;
            itsInstance.StartCoroutine(itsInstance.FadeOutSequence());
        }
        else
        {
            print("GlobalFader: FadeOut denied");
            theDoneSignal?.Invoke();
        }
    }

    IEnumerator FadeOutSequence()
    {
        // Fade-out uses the target color's RGB with alpha rising from 0, whatever color the cover
        // had before.
        Color theCurrentColor = itsFadeColor;
        float theAlpha = 0f;
        // The collider is enabled before the two waiting frames, so taps are blocked from the
        // moment FadeOut is called; the Image appears only afterwards.
        if (itsCollider)
        {
            itsCollider.enabled = true;
        }
        yield return null;//끊김 초진행 방지
        yield return null;
        itsImage.enabled = true;
        while (theAlpha < 1f)
        {
            theAlpha += itsFadeSpeed * Time.deltaTime;
            theCurrentColor.a = Mathf.Min(theAlpha, 1f);
            itsImage.color = theCurrentColor;
            yield return null;
        }
        itsPhase = enumFaderPhase.CLOSE;
        SendDoneSignal();
    }

    public static void FadeColor(float theFadeTime, Color theTargetColor, System.Action theDoneSignal)
    {
        if (itsPhase == enumFaderPhase.CLOSE)
        {
            itsFadeColor = theTargetColor;
            itsFadeSpeed = 1f / Mathf.Clamp(theFadeTime, 0.1f, 10f);
            itsDoneSignal = theDoneSignal;
            itsPhase = enumFaderPhase.FADECOLOR;
            itsInstance.StartCoroutine(itsInstance.FadeColorSequence());
        }
        else
        {
            print("GlobalFader: FadeColor denied");
            theDoneSignal?.Invoke();
        }
    }

    IEnumerator FadeColorSequence()
    {
        // FadeColor blends the whole color, alpha included, from the closed cover's current color;
        // Color.Lerp clamps rates above 1, and the phase returns to CLOSE.
        Color theStartColor = itsImage.color;
        float theRate = 0f;
        yield return null;//끊김 초진행 방지
        yield return null;
        while (theRate < 1f)
        {
            theRate += itsFadeSpeed * Time.deltaTime;
            itsImage.color = Color.Lerp(theStartColor, itsFadeColor, theRate);
            yield return null;
        }
        itsPhase = enumFaderPhase.CLOSE;
        SendDoneSignal();
    }

    void SendDoneSignal()
    {
        if (itsDoneSignal != null)
        {
            // The callback is cleared before it is invoked, so it can start another fade that
            // registers a new done callback without that one being wiped.
            System.Action signal = itsDoneSignal;
            itsDoneSignal = null;
            signal();
        }
    }

    public static void SetDefaultColor(Color theColor)
    {
        itsDefaultColor = theColor;
        itsDefaultColorFlag = true;
        // The new color shows at once only during the opening phases; unlike Awake, it keeps
        // theColor's own alpha.
        if ((itsPhase <= enumFaderPhase.DELAY) && itsInstance)
        {
            itsInstance.itsImage.color = itsDefaultColor;
        }
    }

    public static void SetStartAction(float theFadeTime, System.Action theOpenSignal, System.Action theDoneSignal)
    {//OpenSignal: 최초 딜레이가 끝나면 한번만 발신됨 DoneSignal: 최초 페이드인이 끝나면 한번만 발신됨
        if (itsPhase < enumFaderPhase.DELAY)
        {//Start() 이후에 설정할 경우 무시됨
            itsStartFadeInTime = theFadeTime;
            itsOpenSignal = theOpenSignal;
            itsDoneSignal = theDoneSignal;
        }
    }

    /// <summary>
    /// This overload clears any open callback and also sets the quick-start flag, which cuts the
    /// opening delay to one frame.
    /// </summary>
    public static void SetStartAction(float theFadeTime, System.Action theDoneSignal, bool theQuickStartFlag = false)
    {
        if (itsPhase < enumFaderPhase.DELAY)
        {//Start() 이후에 설정할 경우 무시됨
            itsStartFadeInTime = theFadeTime;
            itsOpenSignal = null;
            itsDoneSignal = theDoneSignal;
            itsQuickStartFlag = theQuickStartFlag;
        }
    }

    public static void SetStartDelegate(System.Action theDoneSignal)
    {
        if (itsPhase < enumFaderPhase.DELAY)
        {
            itsDoneSignal = theDoneSignal;
        }
    }

    private void OnDestroy()
    {
        // Resetting these statics returns the next fader to its defaults, while itsDefaultColor
        // and its flag carry over into the next scene.
        itsStartFadeInTime = -1.0f;
        itsQuickStartFlag = false;
        itsPhase = enumFaderPhase.INIT;
        itsOpenSignal = null;
        itsDoneSignal = null;
    }
}
