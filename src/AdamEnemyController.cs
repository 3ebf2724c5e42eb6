/*
 * Update runs Behavior every frame, and Behavior returns early if CheckIfDeathOrLiedOnTheGround is
 * false, the player's health is below 1 or the enemy is not grounded. Otherwise the distance to
 * the player drives the animator, the detectors and the canvas, and a throttled sphere scan
 * decides whether the player is seen, lost or blocked by another enemy. Hit picks a random attack
 * under its own cooldown.
 */
using UnityEngine;

public class AdamEnemyController : Enemies
{
    void Awake()
    {
        Aweker();

        thisTransform = transform;
        CashReference();

        moveDirection = Direction();
    }

    void Update()
    {
        Behavior();
    }

    public override void Behavior()
    {
        if (CheckIfDeathOrLiedOnTheGround() == false)
            return;

        RightZ();

        if (playerCharController.health < 1)
            return;

        if (enemyCharecterController.isGrounded == false)
            return;

        float d = enemyEyes.Distance();

        // Within 15 units and not ragdolled, the animator and detectors run; otherwise both are
        // switched off.
        if (d < 15 && !ragHelp.ragdolled)
        {
            TurnOnAnimator(true);
            TurnOnDetectors(true);
        }
        else
        {
            TurnOnAnimator(false);
            TurnOnDetectors(false);
        }

        //HIDE SHOW UI
        if (d > enemyEyes.radius * 2)
        {
            // The canvas hides beyond twice the eye radius, e.g. beyond 10 units for radius 5, and
            // scanning happens only inside that range.
            if (canvasShown)
            {
                Debug.Log("once");
                ShowCanvas(false);
            }
        }
        else
        {
            if (!canvasShown)
                ShowCanvas(true);


            //What a see
            if (scanTimer < Time.time)
            {
                // This throttles the scan: with waitTimer 0.5 the sphere scan runs at most twice a
                // second.
                scanTimer = Time.time + waitTimer;

                Collider[] players = Physics.OverlapSphere(enemyEyes.eyesTransform.position, enemyEyes.radius);

                // The player counts as seen if OnEyeStay finds them in the overlap, or if
                // OnEyeExit still reports false.
                if (enemyEyes.OnEyeStay(players) || enemyEyes.OnEyeExit() == false) // while player is alive sow him or after player died
                {
                    isSawPlayer = true;
                    anim.SetBool(KeyTags.Enemy.PlayerNear, true);

                    if (IsPlayerNear())
                        Hit();

                    enemyEyes.ChooseSide();
                }
                else
                {
                    anim.SetFloat(KeyTags.Enemy.DistanceToPlayer, 0);
                    if (isSawPlayer && enemyEyes.OnEyeExit()) // if a see player and dont know where he is , then get small stik and belibe a kenji where he was hem seen last time
                    {
                        anim.SetBool(KeyTags.Enemy.PlayerNear, false);
                        enemyEyes.ChooseSide();
                    }
                }

                // The same overlap result is reused here; if this enemy cannot see the player but
                // the nearby one can, it also calls ChooseSide.
                if (enemyEyes.OtherEnemyNeear(players))
                {
                    KeepDistance(enemyEyes.otherEnemy);
                    anim.SetBool(KeyTags.Enemy.OtherEnemyObstackle, true);

                    if (!enemyEyes.iSee && enemyEyes.otherEnemy.GetComponent<EnemyEye>().iSee)
                        enemyEyes.ChooseSide();

                }
                else
                {
                    anim.SetBool(KeyTags.Enemy.OtherEnemyObstackle, false);
                }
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

            // Integer Random.Range excludes 10, so r is 1 to 9. Then r % 5 is 0 only for r = 5 (1
            // in 9), and each of 1 to 4 comes from two values (2 in 9).
            int r = Random.Range(1, 10);

            //Punch
            switch (r % 5)
            {
                case 0:
                    Do(KeyTags.Enemy.Punch, "Fist");
                    break;
                case 1:
                    Do(KeyTags.Enemy.Punch2, "Fist");
                    break;
                //Foot
                case 2:
                    Do(KeyTags.Enemy.Kick, "Foot");
                    break;
                case 3:
                    Do(KeyTags.Enemy.Kick2, "Foot");
                    break;

                case 4:
                    anim.SetTrigger("StepBack 0");
                    break;
            }

            lastHitTimer = Time.time + 0.5f;
            state = EnemyStateEnum.Hit;
        }
    }
}
