/// <summary>
/// The enemy body part that a DamageDetector sits on.
/// </summary>
public enum BodyPart
{
    Head,
    Core,
    Leg
}
