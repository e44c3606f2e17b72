using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slider handler that eases the real volume toward the slider value while a looping test sound
/// plays, then saves it.
/// </summary>
public class AudioVolumeSettingSd : MonoBehaviour
{
    [SerializeField]
    Slider itsAudioVolumeSlider;
    [SerializeField]
    bool isSelfAvail;
    [SerializeField]
    Text itsAudioVolumeDisplay;

    AudioVolumeManager itsAudioVolumeManager;
    LoopAudio itsLoopAudio;

    float itsTargetPosition;
    float itsCurrentPosition;

    bool isOperationAvail;
    bool isAudioTestOn;

    private void Awake()
    {
        itsAudioVolumeManager = GetComponent<AudioVolumeManager>();
        itsLoopAudio = GetComponent<LoopAudio>();
    }

    private void Start()
    {
        itsTargetPosition = itsAudioVolumeManager.RefVolumePosition();
        itsCurrentPosition = itsTargetPosition;
        itsAudioVolumeSlider.SetValueWithoutNotify(itsCurrentPosition);
        // The display shows position/10, so 0–1000 reads as 0–100.
        itsAudioVolumeDisplay.text = (itsCurrentPosition / 10f).ToString("N0");
        SetOperationAvail(isSelfAvail);
    }

    public void SetOperationAvail(bool theValue)
    {
        isOperationAvail = theValue;
        itsAudioVolumeSlider.interactable = theValue;
    }

    public void ChangeAudioVolume(float theValue)
    {
        if (isOperationAvail)
        {
            // Only one test sequence runs at a time; later slider moves just update the target.
            if (!isAudioTestOn)
            {
                itsLoopAudio.PlayAudio(0.25f);
                isAudioTestOn = true;
                // Started by name so it can be stopped by name.
                StartCoroutine("AudioTestSequence");
            }
            itsTargetPosition = theValue;
            itsAudioVolumeDisplay.text = Mathf.RoundToInt(theValue / 10f).ToString();
        }
    }

    IEnumerator AudioTestSequence()
    {
        // Keeps going while the mouse is held or the volume has not reached the target.
        while (Input.GetMouseButton(0) || (itsTargetPosition != itsCurrentPosition))
        {
            if (itsTargetPosition != itsCurrentPosition)
            {
                if (itsTargetPosition < itsCurrentPosition)
                {
                    // Ramps at 4000 positions per second, so the full 0–1000 range takes 0.25 s.
                    itsCurrentPosition -= 4000f * Time.deltaTime;
                    if (itsCurrentPosition < itsTargetPosition)
                    {
                        itsCurrentPosition = itsTargetPosition;
                    }
                }
                else
                {
                    itsCurrentPosition += 4000f * Time.deltaTime;
                    if (itsTargetPosition < itsCurrentPosition)
                    {
                        itsCurrentPosition = itsTargetPosition;
                    }
                }
                itsAudioVolumeManager.SetVolumePosition(Mathf.RoundToInt(itsCurrentPosition));
            }
            yield return null;
        }
        // The value is saved only after release and settling, not per frame.
        yield return new WaitForSeconds(0.1f);
        itsAudioVolumeManager.SavePrefs();
        isAudioTestOn = false;
        itsLoopAudio.StopAudio(0.5f);
    }
}
/*
 * ChangeAudioVolume 에서 슬라이더의 움직임을 검출한다.
 * 오동작 방지 isOperationAvail 값을 체크한다.
 * 오동작 방지 isAudioTestOn 값을 체크한다 off 일 경우 PlayAudio 를 호출 후 AudioTestSequence 를 시작하고 isAudioTestOn 을 on 으로 설정한다.
 * itsTargetPosition 값을 검출한 값으로 설정한다.
 * 열거자인 AudioTestSequence는 현재 값이 원하는 값에 도달할 떄까지 선형비율로 변화시킨다.
 * 원하는 값에 도달하고 마우스 버튼을 놓으면 0.1초 후 itsAudioVolumeManager.SavePrefs() 를 통해 변경된 내용을 저장한다.
 * 그 후 isAudioTestOn = false를 통해 다시 사용할 수 있도록 돌려놓음
 * 그 후 itsLoopAudio.StopAudio(0.5f) 를 통해 사운드 루프처리를 정지시킨다.
 */
