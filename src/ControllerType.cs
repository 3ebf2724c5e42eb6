/// <summary>
/// The control scheme; Settings stores swipes as 0, virtualButtons as 1 and xbox360real as 2.
/// </summary>
public enum ControllerType
{
    swipes,
    virtualButtons,
    xbox360real
}
