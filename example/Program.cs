// The start: the host's part for the boot scene, as Unity holds and runs it.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

new GameObject("Boot").AddComponent<Boot>();
var bgm = new GameObject("BGM");
var music = bgm.AddComponent<AudioSource>();
bgm.AddComponent<BGM>();
// Steps fixed 0.02 s frames until build index 1 is active; this never ends if nothing loads it.
while (SceneManager.GetActiveScene().buildIndex != 1)
    Host.Frame(0.02f);
var scene = SceneManager.GetActiveScene();
Console.WriteLine($"Scene {scene.buildIndex} ({scene.name}), music {(music.isPlaying ? "playing" : "stopped")}");
