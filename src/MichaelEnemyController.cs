/*
 * An enemy variant with its own frame loop. It refreshes block state through AnimatorHelper,
 * freezes while airborne, scans every frame instead of waiting on scanTimer, and adds step-back
 * moves to its attack choice. Setup and the other shared behaviour come from Enemies.
 */
using UnityEngine;

[RequireComponent(typeof(EnemyEye))]
[RequireComponent(typeof(RagdollHelper))]
[RequireComponent(typeof(AnimationInteraktListner))]
[RequireComponent(typeof(StairDismount))]
[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(EnemyHP))]
public class MichaelEnemyController : Enemies
{
    private void Awake()
    {
        Aweker();
        thisTransform = transform;
        CashReference();
        moveDirection = Direction();
    }
    private void Update()
    {
        Behavior();
    }
    public override void Behavior()
    {
        if (!CheckIfDeathOrLiedOnTheGround())
        {
            return;
        }
        RightZ();
        // Runs before the player-health check, so block flags are still cleared after the player
        // dies.
        AnimatorHelper();
        if (playerCharController.health < 1)
        {
            return;
        }



        // In the air the distance parameter is zeroed and nothing else runs, including the state
        // reset and silent-kill update at the end.
        if (!enemyCharecterController.isGrounded)
        {
            anim.SetFloat(KeyTags.Enemy.DistanceToPlayer, 0f);
            return;
        }

        float distance = enemyEyes.Distance();

        if (distance < 15f && !ragHelp.ragdolled)
        {
            TurnOnAnimator(true);
            TurnOnDetectors(true);
        }
        else
        {
            TurnOnAnimator(false);
            TurnOnDetectors(false);
        }


        if (distance > enemyEyes.radius * 2)
        {
            if (canvasShown)
            {
                Debug.Log("once");
                ShowCanvas(false);
            }
        }
        else
        {

            if (!canvasShown)
            {
                ShowCanvas(true);
            }
            // No throttle here: the sphere is tested every frame, into a local array rather than
            // the shared cols field.
            var cols = Physics.OverlapSphere(enemyEyes.eyesTransform.position, enemyEyes.radius);

            if (enemyEyes.OnEyeStay(cols) || !enemyEyes.OnEyeExit())
            {
                isSawPlayer = true;

                anim.SetBool(KeyTags.Enemy.PlayerNear, true);

                if (IsPlayerNear())
                {
                    Hit();
                }
                enemyEyes.ChooseSide();
            }

            else
            {
                anim.SetFloat(KeyTags.Enemy.DistanceToPlayer, 0f);
                if (isSawPlayer && enemyEyes.OnEyeExit())
                {
                    anim.SetBool(KeyTags.Enemy.PlayerNear, false);

                    enemyEyes.ChooseSide();
                }
            }

            if (enemyEyes.OtherEnemyNeear(cols))
            {
                KeepDistance(enemyEyes.otherEnemy);
                anim.SetBool(KeyTags.Enemy.OtherEnemyObstackle, true);
                if (!enemyEyes.iSee && enemyEyes.otherEnemy.GetComponent<EnemyEye>().iSee)
                {
                    enemyEyes.ChooseSide();
                }
            }

            else
            {
                anim.SetBool(KeyTags.Enemy.OtherEnemyObstackle, false);
            }

        }



        SetPlayerStateMachine();

        SilentKillTriggerPosition();

    }

    public override void Hit()
    {
        if (timer < Time.time)
        {
            timer = Time.time + waitHitTimer;
            // Random.Range(1, 32) gives 1 to 31, so a % 6 picks Punch2 for 6 of the 31 values and
            // every other move for 5. Step-backs fire their trigger directly, so activeBodyPart
            // keeps its last value, yet state still becomes Hit.
            int a = Random.Range(1, 32);

            switch (a % 6)
            {
                case 0:
                    Do(KeyTags.Enemy.Punch, "Fist");
                    break;
                case 1:
                    Do(KeyTags.Enemy.Punch2, "Fist");
                    break;
                case 2:
                    Do(KeyTags.Enemy.Kick, "Foot");
                    break;
                case 3:
                    Do(KeyTags.Enemy.Kick2, "Foot");
                    break;
                case 4:
                    anim.SetTrigger("StepBack 0");
                    break;
                case 5:
                    anim.SetTrigger("StepBack 1");
                    break;
            }
            lastHitTimer = Time.time + 0.5f;
            state = EnemyStateEnum.Hit;
        }
    }




}
