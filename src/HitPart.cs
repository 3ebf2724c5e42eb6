/// <summary>
/// The enemy limb that an animation event names; its name becomes Enemies.activeBodyPart.
/// </summary>
public enum HitPart
{
    Fist,
    Foot
}
