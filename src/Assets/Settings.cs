/*
 * Builds the settings screen. On Start it collects supported resolutions that share the current
 * refresh rate, with width divisible by 16 and height by 9, fills the dropdown with them, and
 * matches the fullscreen and music toggles to the current state. The toggle handlers switch
 * between windowed and fullscreen-window mode and store the music choice in a static flag that BGM
 * reads. SetResolution applies the chosen dropdown index using the same list order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    [SerializeField]
    private Toggle fullscreen;
    [SerializeField]
    private Toggle music;
    public static bool isMusicOn = true;

    [SerializeField]
    private Dropdown resolutions_dropdown;
    private List<Resolution> resolutionsList;
    public void Start()
    {
        resolutionsList = new List<Resolution>();
        foreach (Resolution resolution in Screen.resolutions) {
            // For example, 1920x1080 passes (1920/16 = 120 and 1080/9 = 120), while 1366x768 fails
            // because neither side divides evenly.
            if(resolution.refreshRate == Screen.currentResolution.refreshRate && 
               resolution.width % 16 == 0 && resolution.height % 9 == 0) {
                Debug.Log(resolution);
                resolutionsList.Add(resolution);
            }
        }

        if(Screen.fullScreenMode == FullScreenMode.FullScreenWindow)
        {
            fullscreen.GetComponent<Toggle>().isOn = true;
        }
        
        music.GetComponent<Toggle>().isOn = isMusicOn;

        PutResolutionToDropdown(resolutionsList);
    }
    public void ChangeFulscreenMode()
    {
        if(Screen.fullScreenMode == FullScreenMode.FullScreenWindow) {
            Screen.fullScreenMode = FullScreenMode.Windowed;
        }
        else {
            Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
        }
    }

    public void GoToMainMenu()
    {
        SceneManager.LoadScene(1);
    }

    public void ToggleMusic()
    {
        isMusicOn = music.GetComponent<Toggle>().isOn;
        BGM.ToggleMusic(isMusicOn);
    }

    private void PutResolutionToDropdown(List<Resolution> resolutions)
    {
        resolutions_dropdown.options.Clear();
        foreach (Resolution resolution in resolutions) {
            Dropdown.OptionData optionData = new Dropdown.OptionData(resolution.width + " x " + resolution.height);
            resolutions_dropdown.options.Add(optionData);

            // If no listed resolution equals the current one, the dropdown value stays as it was.
            if(resolution.Equals(Screen.currentResolution))
            {
                resolutions_dropdown.value = resolutions_dropdown.options.IndexOf(optionData);
            }
        }
    }

    public void SetResolution(int resolution_index)
    {
        // The index is valid only because the dropdown options were built from resolutionsList in
        // the same order.
        Resolution resolution = resolutionsList[resolution_index];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreenMode);
    }
}
