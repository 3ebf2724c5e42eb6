/// <summary>
/// The steps that Fader runs: fade in, reload, next level, load a given level, idle.
/// </summary>
public enum States
{
    start,
    refresh,
    nextLevel,
    loadLevel,
    none
}
