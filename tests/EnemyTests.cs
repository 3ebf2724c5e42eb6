/*
 * Exercises enemy behaviour on a level from Level.Build, which runs again for every test because
 * xUnit creates a new instance of the class per test. The tests move time forward with level.Run
 * and then read animator flags, transforms, health and enabled states. Where an enemy picks a move
 * at random, the test reseeds UnityEngine.Random before it works out the expected value and again
 * before the enemy acts, so both see the same draw. Attack reads the attack flags and then clears
 * them, so each call reports only flags raised since the previous call.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Scene
{
    /// <summary>
    /// Attack reports flags in this order, and Job08 indexes into this array by remainder, so
    /// changing the order changes what those tests expect.
    /// </summary>
    static readonly string[] Attacks = { "Punch", "Punch2", "Kick", "Kick2", "StepBack 0", "StepBack 1" };

    readonly Level level;
    /// <summary>
    /// Taken from the first two entries of level.enemies, so every test relies on the order in
    /// which Level.Build creates its enemies.
    /// </summary>
    readonly Level.Foe adam, vincent;

    public EnemyTests()
    {
        level = Level.Build();
        adam = level.enemies[0];
        vincent = level.enemies[1];
    }

    /// <summary>
    /// Returns the first name in Attacks whose animator bool is true, or null if none is set. It
    /// then clears all six flags either way, so if two flags were set only the earlier one is
    /// reported. Polling it once per frame therefore detects each new attack.
    /// </summary>
    static string Attack(Level.Foe f)
    {
        string set = Attacks.FirstOrDefault(a => f.anim.GetBool(a));
        foreach (string a in Attacks) f.anim.SetBool(a, false);
        return set;
    }

    /// <summary>
    /// Puts the enemy on the x axis with y and z at zero and turns it only about y, so yaw 90 faces
    /// +x and yaw 270 faces -x.
    /// </summary>
    static void Place(Level.Foe f, float x, float yaw)
    {
        f.root.transform.position = new Vector3(x, 0f, 0f);
        f.root.transform.eulerAngles = new Vector3(0f, yaw, 0f);
    }

    [Fact]
    public void Job07_AnEnemySeesApproachesAndAttacksUntilThePlayerDies()
    {
        // After 30 frames adam is expected to have spotted the player and shown its canvas, while
        // vincent's canvas stays hidden.
        level.Run(30);
        Assert.True(adam.enemy.isSawPlayer);
        Assert.True(adam.anim.GetBool(KeyTags.Enemy.PlayerNear));
        Assert.True(adam.canvas.activeSelf);
        Assert.False(vincent.canvas.activeSelf);

        string attack = null;
        // Steps one frame at a time for up to 600 frames and stops at the first attack flag. The
        // distance check then expects adam to stop between 0.75 and 1 units from the player before
        // it attacks.
        for (int i = 0; i < 600 && attack == null; i++)
        {
            level.Run(1);
            attack = Attack(adam);
        }
        Assert.NotNull(attack);
        Assert.InRange(Vector3.Distance(adam.root.transform.position, level.player.transform.position), 0.75f, 1f);

        // The loop's last Attack call cleared every flag, so any attack raised during the next 300
        // frames would still be set when Attack is called after them.
        level.controller.health = 0f;
        level.Run(300);
        Assert.Null(Attack(adam));
    }

    [Fact]
    public void AnEnemyTurnsToAPlayerCloseBehindItAndKeepsItsSpacing()
    {
        // Vincent stands 0.9 units along x facing +x, with its back to the player, and adam is
        // parked at x 30.
        Place(vincent, 0.9f, 90f);
        Place(adam, 30f, 270f);
        level.Run(30);
        // The precision argument 1 compares the yaw rounded to one decimal place, so the enemy
        // must have turned fully round to 270.
        Assert.Equal(270f, vincent.root.transform.eulerAngles.y, 1);
        Assert.True(vincent.enemy.isSawPlayer);

        // Pushing vincent in to 0.4 is expected to make it back off into the 0.75 to 0.85 band,
        // inside the same range in which the first test sees an attack.
        vincent.root.transform.position = new Vector3(0.4f, 0f, 0f);
        level.Run(60);
        Assert.InRange(vincent.root.transform.position.x, 0.75f, 0.85f);
    }

    /// <summary>
    /// Cases: yaw 139 while moving left flips to right and snaps to 90; yaw 141 while moving right
    /// flips to left and snaps to 270. Yaw 139 while already moving right keeps right and stays at
    /// 139, so the snap happens only when the side changes.
    /// </summary>
    [Theory]
    [InlineData(139f, MoveDirection.left, MoveDirection.right, 90f)]
    [InlineData(141f, MoveDirection.right, MoveDirection.left, 270f)]
    [InlineData(139f, MoveDirection.right, MoveDirection.right, 139f)]
    public void FacingSnapsTo90Or270FromEitherSideOf140WhenTheSideChanges(float yaw, MoveDirection from, MoveDirection side, float snapped)
    {
        Place(adam, 30f, yaw);
        adam.enemy.moveDirection = from;
        level.Run(1);
        Assert.Equal(side, adam.enemy.moveDirection);
        Assert.Equal(snapped, adam.root.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void Job08_EachEnemyKindPicksFromItsOwnAttackTable()
    {
        Level.Foe michael = level.AddEnemy<MichaelEnemyController>("Michael", 40f);
        Level.Foe plain = level.AddEnemy<EnemyController>("Brawler", 50f);
        Place(adam, 20f, 270f);
        Place(vincent, 30f, 270f);
        level.Run(2);
        // Every enemy's waitHitTimer is cleared once before the loop, and the loop then expects
        // each Hit call to raise an attack and set the Hit state.
        foreach (Level.Foe f in level.enemies) f.enemy.waitHitTimer = 0f;

        for (int seed = 0; seed < 40; seed++)
        {
            level.Run(1);
            foreach (Level.Foe f in level.enemies)
            {
                // Range(1, 10) gives 1 to 9 for adam and the plain controller, and Range(1, 32)
                // gives 1 to 31 for the others. The plain controller uses the first four entries,
                // adam the first five and the rest all six. For example, a draw of 7 gives Kick2
                // (7 % 4 = 3) for the plain controller, Kick (7 % 5 = 2) for adam and Punch2 (7 %
                // 6 = 1) for the others. Reseeding before Hit relies on Hit's first draw using the
                // same range.
                bool nine = f == adam || f == plain;
                UnityEngine.Random.seed = seed;
                int a = nine ? UnityEngine.Random.Range(1, 10) : UnityEngine.Random.Range(1, 32);
                string expected = f == plain ? Attacks[a % 4] : f == adam ? Attacks[a % 5] : Attacks[a % 6];
                UnityEngine.Random.seed = seed;
                f.enemy.Hit();
                Assert.Equal(expected, Attack(f));
                Assert.Equal(EnemyStateEnum.Hit, f.enemy.state);
            }
        }
    }

    [Fact]
    public void VincentBlocksTheLimbThePlayerAttacksWithAndABlockCutsDamageToATenth()
    {
        Place(vincent, 0.9f, 270f);
        Place(adam, 30f, 270f);
        level.Run(5);
        // Finds the first seed from 0 to 99 whose Range(1, 5) draw, 1 to 4, comes out as 3. First
        // throws if none does. The test reseeds with it before each VinChun so both blocks see
        // that draw.
        int seed = Enumerable.Range(0, 100).First(s => { UnityEngine.Random.seed = s; return UnityEngine.Random.Range(1, 5) == 3; });

        // The player's active body part decides the block: a punch with Fist is expected to give
        // Block, and a low kick with Foot to give BlockLeg.
        level.action.DoPunch(KeyTags.Animator.Punch, "Fist");
        UnityEngine.Random.seed = seed;
        vincent.enemy.VinChun();
        Assert.True(vincent.anim.GetBool("Block"));
        level.action.DoLowKick("Foot");
        UnityEngine.Random.seed = seed;
        vincent.enemy.VinChun();
        Assert.True(vincent.anim.GetBool("BlockLeg"));

        // After a frame in "body block", Block is cleared while BlockLeg stays, and a 30 hit costs
        // only 3, from 100 to 97. After a frame in the stance state the full 30 lands, from 97 to
        // 67.
        vincent.anim.Play("body block");
        level.Run(1);
        Assert.False(vincent.anim.GetBool("Block"));
        Assert.True(vincent.anim.GetBool("BlockLeg"));
        vincent.enemy.GetDamage(30f);
        Assert.Equal(97f, vincent.hp.health);
        vincent.anim.Play("Fight StanceBrawer");
        level.Run(1);
        Assert.False(vincent.anim.GetBool("Block"));
        vincent.enemy.GetDamage(30f);
        Assert.Equal(67f, vincent.hp.health);
    }

    [Fact]
    public void AnAirborneEnemyDropsItsApproach()
    {
        Level.Foe michael = level.AddEnemy<MichaelEnemyController>("Michael", 3f);
        Place(adam, 30f, 270f);
        level.Run(5);
        // With the player grounded, Michael's DistanceToPlayer is expected to lie between 2 and 3.
        // Lifting Michael to y 5 sets it to 0 on the next frame.
        Assert.InRange(michael.anim.GetFloat(KeyTags.Enemy.DistanceToPlayer), 2f, 3f);
        michael.root.transform.position = new Vector3(3f, 5f, 0f);
        level.Run(1);
        Assert.Equal(0f, michael.anim.GetFloat(KeyTags.Enemy.DistanceToPlayer));

        // Drops Michael from y 5 twice, once with frame length Level.Step and once with twice
        // that. fell adds up the time passed to Engine.Frame until y reaches 0, with 3 as a cap.
        // Both runs must land in about one unit of time, so the fall does not depend on the frame
        // length.
        foreach (float step in new[] { Level.Step, 2f * Level.Step })
        {
            michael.root.transform.position = new Vector3(3f, 5f, 0f);
            float fell = 0f;
            for (; michael.root.transform.position.y > 0f && fell < 3f; fell += step) Engine.Frame(step);
            Assert.InRange(fell, 0.9f, 1.1f);
        }
    }

    [Fact]
    public void Job10_EnemyHealthAndDeath()
    {
        // The SFX volume preference is set before the level runs, and the damage sound is expected
        // to print volume 0.2.
        PlayerPrefs.SetFloat(KeyTags.Settings.VolumeSfx, 0.8f);
        level.Run(5);
        string printed = Printed(() => adam.enemy.GetDamage(30f));
        Assert.Equal(70f, adam.hp.healthSlider.value);
        Assert.Contains("volume 0.2", printed);

        // 30 and then 80 damage takes health below zero. The death path is expected to ragdoll the
        // enemy, remove every DamageDetector under it, hide the health slider, disable the enemy,
        // clear its tag and leave the core rigidbody non-kinematic.
        adam.enemy.GetDamage(80f);
        level.Run(2);
        Assert.True(adam.ragdoll.ragdolled);
        Assert.Empty(adam.root.GetComponentsInChildren<DamageDetector>());
        Assert.False(adam.hp.healthSlider.gameObject.activeSelf);
        Assert.False(adam.enemy.enabled);
        Assert.Equal("Untagged", adam.root.tag);
        Assert.False(adam.core.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void Job11_AHitRagdollsTheEnemyPushesTheBodyAndItGetsUpAfterTwoSeconds()
    {
        level.Run(5);
        // After the ragdoll hit the core should be moving faster than 5 along x. It should still
        // be ragdolled 70 frames later and back to animated and kinematic by 130 frames.
        adam.enemy.SetToRagdoll(adam.core.gameObject);
        level.Run(10);
        Assert.True(adam.ragdoll.ragdolled);
        Assert.False(adam.core.GetComponent<Rigidbody>().isKinematic);
        Assert.True(adam.core.GetComponent<Rigidbody>().velocity.x > 5f);
        level.Run(60);
        Assert.True(adam.ragdoll.ragdolled);
        level.Run(60);
        Assert.Equal(RagdollHelper.RagdolState.animatedFromRagdoll, adam.ragdoll.state);
        Assert.True(adam.core.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void Job11_SpaceRagdollsABodyAndReplaserSwapsInTheDoll()
    {
        // RagdollScript is expected to make the child limb kinematic on its first frame. Space
        // then makes the limb non-kinematic and switches off the Animator.
        GameObject body = new GameObject("Dummy");
        Animator anim = body.AddComponent<Animator>();
        body.AddComponent<RagdollScript>();
        Rigidbody limb = new GameObject("Limb").AddComponent<Rigidbody>();
        limb.transform.parent = body.transform;
        Frames(1);
        Assert.True(limb.isKinematic);
        Input.PressKey(KeyCode.Space);
        Frames(1);
        Assert.False(limb.isKinematic);
        Assert.False(anim.enabled);

        // The doll starts inactive, so the assertions show that ReplaceToRagDoll turns it on at
        // brawlwer's position, hides brawlwer, disables its EnemyEye and returns the doll head's
        // transform.
        Replaser replaser = new GameObject("Replaser").AddComponent<Replaser>();
        replaser.brawlwer = vincent.root;
        replaser.doll = new GameObject("Doll");
        replaser.doll.SetActive(false);
        replaser.dollHead = new GameObject("DollHead");
        replaser.dollHead.transform.parent = replaser.doll.transform;
        Assert.Equal(replaser.dollHead.transform, replaser.ReplaceToRagDoll());
        Assert.False(vincent.root.activeSelf);
        Assert.True(replaser.doll.activeSelf);
        Assert.Equal(vincent.root.transform.position, replaser.doll.transform.position);
        Assert.False(vincent.root.GetComponent<EnemyEye>().enabled);
    }

    [Fact]
    public void Job12_ASilentKillFromBehindAnUnawareEnemy()
    {
        UnityEngine.Random.seed = 3;
        level.player.transform.position = new Vector3(12f, 0f, 0f);
        level.Run(1);
        // behind is 9 plus silentKill.xPos, the x the takedown is expected to snap the player to.
        // The player starts 0.5 beyond that point, facing -x toward vincent's back.
        float behind = 9f + vincent.silentKill.xPos;
        level.player.transform.position = new Vector3(behind + 0.5f, 0f, 0f);
        level.player.transform.eulerAngles = new Vector3(0f, 270f, 0f);
        level.Run(10);
        Assert.False(vincent.enemy.isSawPlayer);
        Assert.True(level.silentKillButton.activeSelf);

        // Starting the takedown is expected to move the player to behind, turn off both control
        // scripts, set vincent's health to -1, disable vincent and pass actionNumber to
        // InterKnife.
        level.silentKillButton.GetComponent<SkriptIt>().AllowSilentKill();
        level.Run(5);
        Assert.Equal(behind, level.player.transform.position.x, 2);
        Assert.False(level.controller.enabled);
        Assert.False(level.virtualButtons.enabled);
        Assert.Equal(-1f, vincent.hp.health);
        Assert.False(vincent.enemy.enabled);
        Assert.Equal(vincent.silentKill.actionNumber, level.playerAnim.GetInteger("InterKnife"));

        // Playing the animator states directly drives the end of the takedown. During "Knife
        // Takedown" InterKnife becomes -5 and control stays off; after the stance state control
        // returns and allowAction is reset.
        level.playerAnim.Play("Knife Takedown");
        level.Run(150);
        Assert.Equal(-5, level.playerAnim.GetInteger("InterKnife"));
        Assert.False(level.controller.enabled);
        level.playerAnim.Play("Fight Stance 4");
        level.Run(70);
        Assert.True(level.controller.enabled);
        Assert.True(level.virtualButtons.enabled);
        Assert.False(level.silentKillButton.GetComponent<SkriptIt>().allowAction);
    }
}
