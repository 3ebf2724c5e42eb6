/*
 * Groups string constants under MainMenu, Settings, Base, Animator and Enemy, reached as
 * KeyTags.Group.Name without an instance. The fields are static but not readonly, so any code can
 * reassign one at runtime, and every later use sees the new value.
 */
using UnityEngine;

public class KeyTags : MonoBehaviour 
{
    public static class MainMenu
    {
        public static string LastPlayerLevel = "LastPlayerLevel";
    }

    public static class Settings
    {
        public static string VolumeSfx = "VolumeSfx";
        public static string VolumeMusic = "VolumeMusic";
        public static string Vibrate = "Vibrate";
        public static string ControllerType = "ControllerType";
        public static string QualityGPU = "QualityGPU";
    }

    public static class Base
    {
        public static string Player = "Player";
        public static string Obstakles = "Obstakles";
        public static string Fist = "Fist";
        public static string Foot = "Foot";
        public static string Elbow = "Elbow";
        public static string Knee = "Knee";
        public static string Head = "Head";
        public static string Body = "Body";
        /// <summary>
        /// Used as a tag: IgnoreCharacterControllers finds the player object by it, and
        /// LevelCompleate compares the tag of entering colliders to it.
        /// </summary>
        public static string KenJi = "KenJi";
        public static string Katana = "Katana";
    }

    /// <summary>
    /// Inside KeyTags, this nested class hides UnityEngine.Animator, so code here must write the
    /// full name to reach the component type.
    /// </summary>
    public static class Animator
    {
        public static string Fist = "Fist";
        public static string PunchPump = "PunchPump";
        public static string LowKickPump = "LowKickPump";
        public static string MiddleKickPump = "MiddleKickPump";
        public static string HighKickPump = "HighKickPump";
        public static string SpecialPump = "SpecialPump";
        public static string Foot = "Foot";
        public static string Forward = "Forward";
        public static string Punch = "Punch";
        public static string Direct = "Direct";
        public static string DiagonalRightUp = "DiagonalRightUp";
        public static string Vert = "Vert";
        public static string DiagonalBecwardUp = "DiagonalBecwardUp";
        public static string Beckward = "Beckward";
        public static string DiagonalRightDown = "DiagonalRightDown";
        public static string Down = "Down";
        public static string DiagonalBecwardDown = "DiagonalBecwardDown";
        public static string Mavashy = "Mavashy";
        public static string Jump = "Jump";
        public static string JumpDown = "JumpDown";
        public static string HitHead = "HitHead";
        public static string HitCore = "HitCore";
        public static string HitLeg = "HitLeg";
    }

    /// <summary>
    /// HitHead, HitCore, HitLeg, Jump and Punch repeat values found under Animator, but as separate
    /// fields, so changing one copy leaves the other as it was.
    /// </summary>
    public static class Enemy
    {
        /// <summary>
        /// Field names differ from their values: IsEnemy holds Enemy and IsEnemyWrapper holds
        /// EnemyWrapper.
        /// </summary>
        public static string IsEnemy = "Enemy";
        public static string IsEnemyWrapper = "EnemyWrapper";
        public static string HitHead = "HitHead";
        public static string HitCore = "HitCore";
        public static string HitLeg = "HitLeg";
        public static string Fatal = "Fatal";
        public static string IsAlive = "IsAlive";
        public static string PlayerNear = "PlayerNear";
        public static string DistanceToPlayer = "DistanceToPlayer";
        public static string StepBack = "StepBack";
        public static string OtherEnemyObstackle = "OtherEnemyObstackle";
        public static string Jump = "Jump";
        public static string Punch = "Punch";
        public static string Punch2 = "Punch2";
        public static string Kick = "Kick";
        public static string Kick2 = "Kick2";
    }
}
