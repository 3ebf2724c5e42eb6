// Stand-ins for the project's plug-ins, which are not part of this repository:
// MeleeWeaponTrail (a weapon-trail renderer that Action switches on and off), IKControl (the leg IK of
// the animation rig that IkLegController switches), AdMobController (an ad plug-in) and Vibration (the
// phone's vibrator). Nothing is drawn, shown or vibrated: a device or service prints what it would do.
using System;
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour { }

public class IKControl : MonoBehaviour { }

public class AdMobController : MonoBehaviour
{
    public void ShowInterstitialAd() { Console.WriteLine("[ads] AdMob would show an interstitial now"); }
}

public static class Vibration
{
    public static void Vibrate(long milliseconds) { Console.WriteLine("[vibration] the phone would vibrate for " + milliseconds + " ms"); }
}
