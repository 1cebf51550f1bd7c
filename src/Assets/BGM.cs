/*
 * Keeps one music source alive across scene loads and lets any script start or stop it through a
 * static toggle that ignores repeated play requests.
 */
using UnityEngine;

public class BGM : MonoBehaviour
{
    private static AudioSource bgm;

    void Awake()
    {
        bgm = GetComponent<AudioSource>();
        DontDestroyOnLoad(gameObject);
        ToggleMusic(Settings.isMusicOn);
    }

    public static void ToggleMusic(bool music)
    {
        if (music) {
            if(bgm.isPlaying)
                return;
            bgm.Play();
        }
        else {
            bgm.Stop();
        }
    }
}
