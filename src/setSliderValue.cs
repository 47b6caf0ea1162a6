/*
 * Reads the saved sound-effect and music volumes from PlayerPrefs at startup and shows them on two
 * sliders found by object name.
 */
using UnityEngine;
using UnityEngine.UI;

public class setSliderValue : MonoBehaviour
{
    private float SFXVolume;
    private Slider SFXSlider;
    
    private float BGMVolume;
    private Slider BGMSlider;
    void Start()
    {
        // A key that was never saved reads as 0, so its slider starts at zero.
        SFXVolume = PlayerPrefs.GetFloat("effectsVolumePercent");
        BGMVolume = PlayerPrefs.GetFloat("backgroundMusicVolumePercent");
        Debug.Log(SFXVolume);

        SFXSlider = GameObject.Find("SFXslide").GetComponent<Slider>();
        SFXSlider.value = SFXVolume;

        BGMSlider = GameObject.Find("BGMSlider").GetComponent<Slider>();
        BGMSlider.value = BGMVolume;
    }
}
