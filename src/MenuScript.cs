/*
 * Holds menu button handlers that show or hide the credits panel, load the main or menu scene
 * through Initiate.Fade, or quit with exit code 0.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour
{
    public GameObject creditsPanel;

    public void CreateCredits()
    {
        creditsPanel.SetActive(true);
    }

    public void DestroyCredits()
    {
        creditsPanel.SetActive(false);
    }

    public void LoadMainScene()
    {
        Initiate.Fade("MainScene", Color.black, 10.0f);
    }

    public void LoadMenuScene()
    {
        Initiate.Fade("MenuScene", Color.black, 10.0f);
    }

    public void QuitGame()
    {
        Application.Quit(0);
    }

}
