// Stand-in for the scene-fade asset's Initiate: it loads the scene and keeps the fade colour
// asked for; the fade on screen is the renderer's and is not rebuilt.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Initiate
{
    public static Color fadeColor;

    public static void Fade(string scene, Color col, float multiplier)
    {
        fadeColor = col;
        SceneManager.LoadScene(scene);
    }
}
