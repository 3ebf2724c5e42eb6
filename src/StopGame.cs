/*
 * Pauses gameplay statically: Pausa snapshots the Enemy-tagged objects, freezes their Animators,
 * disables their enabled Enemies components, and stops the player's controller and animation;
 * Resume reverses this from the same snapshot, so Pausa must run first.
 */
using UnityEngine;
using System.Collections.Generic; 

public class StopGame : MonoBehaviour
{
    private static Animator[] animations;
    private static GameObject[] enem;
    private static List<Enemies> enemies;   

    public static void Pausa()
    {
        enemies = new List<Enemies>();
        enem = GameObject.FindGameObjectsWithTag("Enemy");

        FillEnemiesArray ();
        FillAnimationArray();
        PauseAnimation (true);
        SetEnemiesActive (false);
        SetPlayerActive (false);
    }


    /// <summary>
    /// Shows or hides each given object, independent of the pause state.
    /// </summary>
    public static void HUD(GameObject[] gameObjects, bool value)
    {
        foreach (GameObject go in gameObjects) 
        {
            go.SetActive(value);
        }
    }

    internal static void Resume ()
    {
        PauseAnimation (false);
        SetEnemiesActive (true);                
        SetPlayerActive (true);
    }

    private static void FillEnemiesArray ()
    {
        foreach (GameObject enemy in enem) {
            Enemies e = enemy.GetComponent<Enemies>();
            // Enemies already disabled are left out, so Resume keeps them disabled.
            if (e.enabled == true) {
                enemies.Add (e);
            }
        }
    }

    private static void SetEnemiesActive (bool value)
    {
        foreach (Enemies e in enemies) {
            e.enabled = value;
        }
    }

    private static void FillAnimationArray ()
    {
        animations = new Animator[enem.Length];
        for (int i = 0; i < enem.Length; i++) {
            animations[i] = enem[i].GetComponent<Animator>();
        }
    }

    private static void PauseAnimation (bool value)
    {
        // Speed 0 freezes an Animator and 1 is normal playback, so any custom speed is reset to 1
        // on resume.
        int n = value ? 0 : 1;
        foreach (Animator a in animations) {
            a.speed = n;
        }
    }

    private static void SetPlayerActive (bool value)
    {
        int n = value ? 1 : 0;

        // Looked up afresh on every pause and resume.
        GameObject kenjy = GameObject.FindGameObjectWithTag(KeyTags.Base.KenJi);
        kenjy.GetComponent<MyCharecterController>().enabled = value;
        kenjy.GetComponent<Animator>().speed = n;
    }
}
