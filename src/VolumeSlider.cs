/*
 * Ties a slider to the AudioManager's music volume: it starts at the current volume and passes
 * each change to SetBGMVolume.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeSlider : MonoBehaviour
{
    public Slider bgmSlider;

    void Start()
    {
        // Without an AudioManager at Start, the slider stays unlinked.
        if (AudioManager.Instance != null)
        {
            bgmSlider.value = AudioManager.Instance.bgmAudioSource.volume;
            bgmSlider.onValueChanged.AddListener(AudioManager.Instance.SetBGMVolume);
        }
    }
}
