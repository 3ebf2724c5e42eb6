/*
 * Exercises the player's combat: combo chains that pump the special meter, the enlarged colliders
 * of special attacks, damage taken with and without a block, death, vibration, blows landed
 * through body-part collisions, and damage zones. xUnit builds a new instance for each test, so
 * the constructor gives every test a fresh Level, with its first enemy as adam. Clips are played
 * by name on the player's Animator, and level.Run steps the scene so the scripts react. Animation
 * events are called by hand through level.listener.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : Scene
{
    readonly Level level;
    readonly Level.Foe adam;

    public CombatTests()
    {
        level = Level.Build();
        adam = level.enemies[0];
    }

    /// <summary>
    /// Plays each clip and gives it two frames, so each step of a combo is seen as its own state
    /// before the next starts.
    /// </summary>
    void Clips(params string[] clips)
    {
        foreach (string clip in clips)
        {
            level.playerAnim.Play(clip);
            level.Run(2);
        }
    }

    /// <summary>
    /// Places adam on the x axis at the given distance from the origin and runs 30 frames before
    /// the test strikes.
    /// </summary>
    void Close(float x)
    {
        adam.root.transform.position = new Vector3(x, 0f, 0f);
        level.Run(30);
    }

    /// <summary>
    /// Counts the blood effects by the name a cloned object gets; each landed blow is expected to
    /// add one.
    /// </summary>
    int Blood { get { return Engine.Objects.Count(go => go.name == "Blood(Clone)"); } }

    [Fact]
    public void Job04_CombosAndSpecialAttacks()
    {
        level.Run(5);
        // Three kicks in a row are expected to fill SpecialPump to between 0.9 and 1; after the
        // hand-called AnimationInRightPosition, the spinning kick should mark Foot as the active
        // part.
        Clips("Low Round-Kick[Knee]", "Mid Front-Kick[Chest]", "High Round Kick[Head]");
        Assert.InRange(level.playerAnim.GetFloat(KeyTags.Animator.SpecialPump), 0.9f, 1f);
        level.listener.AnimationInRightPosition();
        Clips("Spinning Round-Kick[Head]");
        Assert.Equal("Foot", level.action.activeBodyPart);

        level.listener.AnimationEnd();
        Clips("Fight Stance 4", "Mid Front-Kick[Chest]", "Right Hook Elbow[Head]");
        // attack02 is the katana special: the box collider should grow to size one on each axis,
        // the trail should turn on, and the active part should become Katana.
        level.playerAnim.Play("attack02");
        level.Run(1);
        Assert.Equal(Vector3.one, level.action.katanaCollider.size);
        Assert.True(level.action.maleeWeaponTrail.enabled);
        Assert.Equal("Katana", level.action.activeBodyPart);

        Clips("High Round Kick[Head]", "Spin Hook Kick[Head]", "Spin Hook Kick[Head] 1", "Right Round Knee[Ribs]");
        level.listener.AnimationInRightPosition();
        Clips("Headbutt [Head-Chest]");
        Assert.Equal(0.5f, level.action.headSphereCollider.radius);

        level.listener.AnimationEnd();
        Close(1f);
        // With adam 1 unit away, a special blow with the right foot is expected to cost him 10 of
        // his 100 health and ragdoll him.
        level.player.SendMessage("SpecialDamageRagdoll", Body.RightFoot);
        Assert.Equal(90f, adam.hp.health);
        Assert.True(adam.ragdoll.ragdolled);
    }

    [Fact]
    public void TheSpecialSizesGoBackOnlyAfterTheBlowLands()
    {
        level.Run(5);
        level.playerAnim.Play("attack02");
        level.Run(1);
        level.playerAnim.Play("Fight Stance 4");
        level.Run(2);
        // Back in a stance, the trail is off but the katana box keeps its special size; only after
        // Hited("Core") and a frame should it return to (0.05, 0.05, 0.5).
        Assert.Equal(Vector3.one, level.action.katanaCollider.size);
        Assert.False(level.action.maleeWeaponTrail.enabled);
        level.action.Hited("Core");
        level.Run(1);
        Assert.Equal(new Vector3(0.05f, 0.05f, 0.5f), level.action.katanaCollider.size);
    }

    [Fact]
    public void Job05_ThePlayerIsHurtBlocksAndDies()
    {
        level.Run(5);
        string printed = Printed(() =>
        {
            // A 10-point head hit is expected to show everywhere: health, slider and label at 90,
            // a PlayerHit message, a vibration and the HitHead flag on the Animator.
            level.action.GetDamage(10, KeyTags.Animator.HitHead, level.core);
            level.Run(1);
        });
        Assert.Equal(90f, level.controller.health);
        Assert.Equal(90f, level.healthSlider.value);
        Assert.Equal("HP: 90", level.healthText.text);
        Assert.Contains("PlayerHit", printed);
        Assert.Contains("[vibration]", printed);
        Assert.True(level.playerAnim.GetBool(KeyTags.Animator.HitHead));

        // While the block button is held, a 30-point blow is expected to take only 2, from 90 to
        // 88, and not to vibrate.
        Input.touches = new Touch[] { new Touch(Level.Centre(level.block), TouchPhase.Began) };
        level.Run(2);
        printed = Printed(() => level.action.GetDamage(30, KeyTags.Animator.HitHead, level.core));
        Assert.Equal(88f, level.controller.health);
        Assert.DoesNotContain("[vibration]", printed);

        Input.touches = new Touch[] { new Touch(Level.Centre(level.block), TouchPhase.Ended) };
        level.Run(2);
        // After the release, 90 damage exceeds the 88 left: the katana should drop free of the
        // hand as a physical body, the special buttons should hide and the defeat screen should
        // show.
        level.action.GetDamage(90, KeyTags.Animator.HitCore, level.core);
        Assert.Null(level.katana.transform.parent);
        Assert.False(level.katana.GetComponent<Rigidbody>().isKinematic);
        Assert.False(level.specialButtons.activeSelf);
        Assert.True(level.defeat.activeSelf);
        // A destroyed player tests false, so the loop stops at destruction or after 1200 frames;
        // level 0 is then expected to be loaded.
        for (int i = 0; i < 1200 && level.player; i++) level.Run(1);
        Assert.False(level.player);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void AHitVibratesOnlyWhileTheSettingIsOn()
    {
        level.Run(5);
        // The toggle stub has no event wiring, so the handler is called by hand after isOn
        // changes.
        level.settings.vibrationCheckBox.isOn = false;
        level.settings.VibrationCheckBoxChanged();
        level.Run(1);
        Assert.DoesNotContain("[vibration]", Printed(() => level.action.GetDamage(5, KeyTags.Animator.HitHead, level.core)));

        level.settings.vibrationCheckBox.isOn = true;
        level.settings.VibrationCheckBoxChanged();
        level.Run(1);
        Assert.Contains("[vibration]", Printed(() => level.action.GetDamage(5, KeyTags.Animator.HitHead, level.core)));
    }

    [Fact]
    public void Job09_BlowsLandThroughBodyPartCollisions()
    {
        level.Run(5);
        Close(1.1f);
        int blood = Blood;
        // DoPunch opens the fist's attack window; the strike that follows is expected to cost adam
        // 5 health, spawn one blood effect and clear the active part.
        level.action.DoPunch(KeyTags.Animator.Punch, "Fist");
        level.Strike(level.playerAnim, "Right Straight[Head]", level.rightFist, Level.Punch);
        Assert.Equal(95f, adam.hp.health);
        Assert.Equal(blood + 1, Blood);
        Assert.Equal("", level.action.activeBodyPart);

        // The enemy's punch is expected to take 5 from the player; a ball placed at adam's core
        // takes 25 more from him, 95 to 70, and is deactivated.
        adam.enemy.Do(KeyTags.Enemy.Punch, "Fist");
        level.Strike(adam.anim, "Punch", adam.rightFist, Level.Punch);
        Assert.Equal(95f, level.controller.health);

        level.ball.transform.position = adam.core.position;
        level.ball.SetActive(true);
        level.Run(1);
        Assert.Equal(70f, adam.hp.health);
        Assert.False(level.ball.activeSelf);
    }

    [Fact]
    public void ALimbTouchingOutsideTheAttackWindowOrWithTheWrongPartHurtsNobody()
    {
        level.Run(5);
        Close(1.1f);
        level.action.DoPunch(KeyTags.Animator.Punch, "Fist");
        // Moving the fist with no window open, and then striking while the open window belongs to
        // Foot, are both expected to leave adam at full health.
        level.rightFist.localPosition += Level.Punch;
        level.Run(3);
        Assert.Equal(100f, adam.hp.health);

        level.action.DoLowKick("Foot");
        level.rightFist.localPosition -= Level.Punch;
        level.Strike(level.playerAnim, "Right Straight[Head]", level.rightFist, Level.Punch);
        Assert.Equal(100f, adam.hp.health);
    }

    [Fact]
    public void ADamageZoneHurtsTheEnemiesInItOnItsTimer()
    {
        GameObject zone = new GameObject("Spikes");
        zone.transform.position = adam.root.transform.position;
        zone.AddComponent<BoxCollider>().isTrigger = true;
        // A zone on adam with a 0.5 s wait is expected to deal nothing in the first 20 frames, 5
        // by frame 40 and no more by frame 60.
        zone.AddComponent<DamageSet>().setWaitTime = 0.5f;
        level.Run(20);
        Assert.Equal(100f, adam.hp.health);
        level.Run(20);
        Assert.Equal(95f, adam.hp.health);
        level.Run(20);
        Assert.Equal(95f, adam.hp.health);
    }
}
