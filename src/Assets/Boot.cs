/*
 * Loads the scene at build index 1 as soon as the game starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Boot : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene(1);
    }
}
