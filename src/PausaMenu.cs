using UnityEngine;

/// <summary>
/// The pause menu: the pause button calls Pausa, the resume button Resume.
/// </summary>
public class PausaMenu : MonoBehaviour
{
    public GameObject[] hud;
    public GameObject menu;

    public void Pausa()
    {
        GameController.state = GameState.Pause;
        StopGame.Pausa();
        StopGame.HUD(hud, false);
        menu.SetActive(true);
    }

    public void Resume()
    {
        GameController.state = GameState.Play;
        StopGame.Resume();
        StopGame.HUD(hud, true);
        menu.SetActive(false);
    }
}
