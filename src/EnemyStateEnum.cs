/// <summary>
/// Whether a fighter is attacking (Hit) or not (Calm).
/// </summary>
public enum EnemyStateEnum
{
    Calm,
    Hit
}
