using UnityEngine;

/// <summary>
/// Volume is stored as an integer position 0–1000 and mapped exponentially to AudioListener.volume.
/// </summary>
public class AudioVolumeManager : MonoBehaviour
{
    [SerializeField]
    string itsPrefsKey;
    [SerializeField]
    int itsDefaultPosition;

    int itsCurrentPosition;

    private void Awake()
    {
        // An empty key disables load and save; the default is used instead.
        if (0 < itsPrefsKey.Length)
        {
            itsCurrentPosition = Mathf.Clamp(PlayerPrefs.GetInt(itsPrefsKey, itsDefaultPosition), 0, 1000);
        }
        else
        {
            itsCurrentPosition = Mathf.Clamp(itsDefaultPosition, 0, 1000);
        }
        SetAudioVolume(itsCurrentPosition);
    }

    public void SetVolumePosition(int thePosition)
    {
        itsCurrentPosition = Mathf.Clamp(thePosition, 0, 1000);
        SetAudioVolume(itsCurrentPosition);
    }

    public int LinearToPosition(float theLinearPosition)
    {
        // Inverse of SetAudioVolume: linear 0.5 gives log101(51)·1000 ≈ 852.
        return Mathf.RoundToInt(Mathf.Log((theLinearPosition * 100) + 1, 101) * 1000);
    }

    public int RefVolumePosition()
    {
        return itsCurrentPosition;
    }

    public void SavePrefs()
    {
        if (0 < itsPrefsKey.Length)
        {
            PlayerPrefs.SetInt(itsPrefsKey, itsCurrentPosition);
        }
    }

    void SetAudioVolume(int thePosition)
    {
        // Position 500 gives (101^0.5 − 1)/100 ≈ 0.0905; 0 gives 0 and 1000 gives 1.
        AudioListener.volume = Mathf.Clamp01((Mathf.Pow(101, thePosition * 0.001f) - 1) / 100);
    }
}
/*
 * thePosition 값은 [0, 1000] 사이의 정수
 * AudioListener.volume 값은 [0, 1] 사이의 실수로 다음 식으로 변환된다.
 * Out = Mathf.Clamp01((Mathf.Pow(101, In * 0.001f) - 1) / 100);
 * 입력 In 은 0 ~ 1000 의 범위로 처리되기 때문에 0.001f 를 곱해 0.0f ~ 1.0f 범위로 바꿔 주었다.
 * 사람의 귀는 음량을 Log 형태로 느낀다고 하여 지수 형태의 변환을 사용하였다.
 * Mathf.Clamp01 로 출력을 0 ~ 1 범위로 제한한다.
 * 
 * LinearToPosition 은 위 변환의 역함수로 선형 음량 값을 Position 값으로 변환해준다.
 */
