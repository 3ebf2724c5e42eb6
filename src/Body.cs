/// <summary>
/// The player limb that an animation event names for SpecialDamageRagdoll.
/// </summary>
public enum Body
{
    LeftFist,
    RightFist,
    Head,
    LeftFoot,
    RightFoot
}
