/*
 * Plays a scripted session through one level and prints what happens. Main loads level 1, builds
 * it, then feeds a fixed sequence: walking, punch, kick, blocking, a swipe, the gamepad, the
 * energy ball and the walk to the exit. Every frame goes through Play, which stops once another
 * level is loaded. After each frame, Report prints a status line only when it has changed since
 * the last print. The static level and status fields are shared by all these methods.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays one level on the engine stand-in: the level is built in code, the player's touches, swipes and
/// gamepad buttons are fed in, and what the clips would do is done between frames.
/// </summary>
public static class Program
{
    static Level level;
    static string status = "";

    public static void Main()
    {
        // A fixed seed makes the engine's random choices repeat from run to run.
        UnityEngine.Random.seed = 7;
        Application.levels = new string[] { "MainMenu", "Level1", "Level2" };
        Application.LoadLevel(1);
        Engine.Frame(Level.Step);
        level = Level.Build();
        Say("The level fades in");
        Play(60);

        Say("Walk right: a touch held on the right arrow");
        // A held touch is fed as Began for one frame, Stationary while held, Ended for one frame,
        // then an empty list.
        Input.touches = new Touch[] { new Touch(Level.Centre(level.right), TouchPhase.Began) };
        Play(1);
        Input.touches = new Touch[] { new Touch(Level.Centre(level.right), TouchPhase.Stationary) };
        Level.Foe adam = level.enemies[0];
        // Walks until Adam is within 1.2 m, or for at most 300 frames (5 seconds).
        for (int i = 0; i < 300 && Distance(adam) > 1.2f; i++) Play(1);
        Input.touches = new Touch[] { new Touch(Level.Centre(level.right), TouchPhase.Ended) };
        Play(1);
        Input.touches = new Touch[0];
        Play(1);
        Say("Adam " + (adam.enemy.isSawPlayer ? "has seen" : "has not seen") + " the player, " + Distance(adam).ToString("0.0") + " m away");

        Say("Punch: the B button");
        level.virtualButtons.B_btn_Pressed();
        level.Strike(level.playerAnim, "Right Straight[Head]", level.rightFist, Level.Punch);
        Report();
        Say("Kick: the A button");
        level.virtualButtons.A_btn_Pressed();
        level.Strike(level.playerAnim, "Low Round-Kick[Knee]", level.rightFoot, Level.Kick);
        Report();

        Say("Block: a touch held on the block button while Adam attacks");
        Input.touches = new Touch[] { new Touch(Level.Centre(level.block), TouchPhase.Began) };
        Play(1);
        Input.touches = new Touch[] { new Touch(Level.Centre(level.block), TouchPhase.Stationary) };
        EnemyAttacks(adam, 240);
        Input.touches = new Touch[] { new Touch(Level.Centre(level.block), TouchPhase.Ended) };
        Play(1);
        Input.touches = new Touch[0];
        Say("Unblocked, Adam attacks again");
        EnemyAttacks(adam, 240);

        Say("The swipe scheme, chosen in the settings menu; a swipe to the right kicks");
        // The index is given as in ControllerType's numbering: 0 for swipes, 2 for xbox360real.
        level.inputChanger.IsPressed(0);
        Play(2);
        Vector2 start = new Vector2(600f, 300f);
        Input.touches = new Touch[] { new Touch(start, TouchPhase.Began) };
        Play(1);
        // A swipe 250 px right and 10 px up, from Began to Ended in one frame.
        Input.touches = new Touch[] { new Touch(start + new Vector2(250f, 10f), TouchPhase.Ended) };
        Play(1);
        Input.touches = new Touch[0];
        level.Strike(level.playerAnim, "Mid Front-Kick[Chest]", level.rightFoot, Level.Kick);

        Say("The gamepad scheme; button 3 punches");
        level.inputChanger.IsPressed(2);
        Play(30);
        Input.PressButton("Fire3");
        Play(1);
        level.Strike(level.playerAnim, "Left Straight[Head]", level.leftFist, Level.Punch);

        Say("The energy ball button");
        level.powerBall.ButtonPressed();
        // Waits up to 120 frames, 2 seconds, the ball's aliveTime.
        for (int i = 0; i < 120 && level.ball.activeSelf; i++) Play(1);
        Say("Energy ball " + (level.ball.activeSelf ? "still flying" : "gone") + "; the button is " + (level.powerBall.GetComponent<UnityEngine.UI.Button>().enabled ? "back" : "hidden"));
        Play(310);
        Say("Five seconds later the energy ball button is " + (level.powerBall.GetComponent<UnityEngine.UI.Button>().enabled ? "back" : "hidden"));

        Say("Walk to the exit with the gamepad stick");
        Input.SetAxis("Horizontal", 1f);
        // Holds the stick right for up to 1500 frames (25 seconds), until the exit loads another
        // level.
        for (int i = 0; i < 1500 && Application.loadedLevel == 1; i++) Play(1);
        Say("The loaded level is now " + Application.loadedLevel);
    }

    static float Distance(Level.Foe f)
    {
        return Vector3.Distance(f.root.transform.position, level.player.transform.position);
    }

    /// <summary>
    /// Lets an enemy pick its attacks and plays each clip, its events and its limb's swing.
    /// </summary>
    static void EnemyAttacks(Level.Foe f, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Play(1);
            foreach (string trigger in new string[] { KeyTags.Enemy.Punch, KeyTags.Enemy.Punch2, KeyTags.Enemy.Kick, KeyTags.Enemy.Kick2 })
            {
                if (!f.anim.GetBool(trigger)) continue;
                f.anim.SetBool(trigger, false);
                Say(f.root.name + " attacks: " + trigger);
                bool fist = f.enemy.activeBodyPart == "Fist";
                level.Strike(f.anim, trigger, fist ? f.rightFist : f.rightFoot, fist ? Level.Punch : Level.Kick);
                Report();
            }
        }
    }

    static void Play(int frames)
    {
        for (int i = 0; i < frames && Application.loadedLevel == 1; i++)
        {
            level.Run(1);
            Report();
        }
    }

    /// <summary>
    /// The status line is printed only when it differs from the last one, so quiet frames print
    /// nothing.
    /// </summary>
    static void Report()
    {
        string now = "player HP " + level.controller.health;
        foreach (Level.Foe f in level.enemies) now += ", " + f.root.name + " HP " + f.hp.health + (f.enemy.isSawPlayer ? " (sees the player)" : "");
        if (now == status) return;
        status = now;
        Say(now);
    }

    static void Say(string line)
    {
        Console.WriteLine("== " + line);
    }
}
