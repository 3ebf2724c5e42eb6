/// <summary>
/// Whether the game runs or is paused by PausaMenu.
/// </summary>
public enum GameState
{
    Play,
    Pause
}
