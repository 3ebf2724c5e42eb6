/// <summary>
/// The side a character faces in the side view.
/// </summary>
public enum MoveDirection
{
    right,
    left
}
