/*
 * Drives a melee enemy each frame. Behavior first lets CheckIfDeathOrLiedOnTheGround handle death,
 * ragdoll recovery, gravity and spacing. It then switches the animator, damage detectors and
 * health canvas on or off by distance to the player, scans an overlap sphere through EnemyEye to
 * decide whether the player is seen, and attacks through Hit when close enough. Deadlines compared
 * with Time.time gate scanning (scanTimer), attacks (timer) and how long the Hit state lasts
 * (lastHitTimer). Aweker must run before Behavior, since it caches the components, the animator
 * and the damage detectors that later calls use.
 */
using UnityEngine;

[RequireComponent(typeof(EnemyEye))]
[RequireComponent(typeof(RagdollHelper))]
[RequireComponent(typeof(AnimationInteraktListner))]
[RequireComponent(typeof(StairDismount))]
[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(EnemyHP))]
public class Enemies : MonoBehaviour
{
    /// <summary>
    /// Deadline in Time.time for the next overlap-sphere scan; Behavior pushes it waitTimer seconds
    /// ahead after each scan.
    /// </summary>
    protected float scanTimer;
    [HideInInspector]
    public MyCharecterController playerCharController;
    /// <summary>
    /// Same component as enemyCharecterController, since both are filled from
    /// GetComponent&lt;CharacterController&gt;() in CashReference; Gravity and JumpObstakle use
    /// this one, most other methods use the other.
    /// </summary>
    CharacterController characterController;
    protected CharacterController enemyCharecterController;
    public MoveDirection moveDirection;
    [HideInInspector]
    public RagdollHelper ragHelp;
    [HideInInspector]
    public StairDismount stairDismount;
    /// <summary>
    /// Set by Do to "Fist", "Foot" or a HitPart name, recording which limb the current attack uses.
    /// </summary>
    public string activeBodyPart;
    /// <summary>
    /// True while a block clip plays (set in AnimatorHelper); it cuts damage to a tenth and
    /// suppresses blood.
    /// </summary>
    protected bool useBlock;
    EnemyHP health;
    protected Animator anim;
    public EnemyStateEnum state;
    protected EnemyEye enemyEyes;
    [HideInInspector]
    public Transform thisTransform;
    public GameObject bloodPrefub;
    /// <summary>
    /// Attack cooldown deadline: Hit does nothing until Time.time passes it, and damage with a
    /// pause can push it later.
    /// </summary>
    protected float timer;
    public float waitHitTimer;
    /// <summary>
    /// Once Time.time passes this, SetPlayerStateMachine returns state to Calm; Hit sets it half a
    /// second ahead.
    /// </summary>
    protected float lastHitTimer;
    public float laiOnTheGroundTimer;
    /// <summary>
    /// Velocity in units per second applied by Gravity through CharacterController.Move; Jump sets
    /// it and Gravity decays it.
    /// </summary>
    Vector3 move = Vector3.zero;
    public float gravity = 9.81f;
    protected AnimationInfo[] animationInfo;
    [HideInInspector]
    public AnimationInteraktListner animationInteraktListner;
    protected string activeBodyPlayerPart;
    public bool isSawPlayer;
    protected Collider[] cols;
    private DamageDetector[] ownDetectors;
    /// <summary>
    /// Seconds between overlap-sphere scans in Behavior.
    /// </summary>
    protected float waitTimer = 0.4f;
    private Rigidbody[] ownRigidbodeys;
    [Range(0.6f, 0.9f)]
    public float keepDiistance = 0.8f;
    public GameObject canvasGo;
    /// <summary>
    /// Starts true so that the first ShowCanvas(false) in Aweker really deactivates the canvas.
    /// </summary>
    protected bool canvasShown = true;
    public SilentKill silentKill;
    /// <summary>
    /// CashReference must come first because TurnOnAnimator uses the cached Animator; the detectors
    /// gathered last are what TurnOnDetectors and both death methods iterate.
    /// </summary>
    public virtual void Aweker()
    {
        CashReference();
        moveDirection = Direction();
        ShowCanvas(false);
        TurnOnAnimator(false);
        GetAllDamageDetectors();
    }
    public virtual void GetAllDamageDetectors()
    {
        // Collects detectors on this object and on all its children.
        ownDetectors = GetComponentsInChildren<DamageDetector>();
    }
    public virtual void TurnOnDetectors(bool value)
    {
        foreach (var item in ownDetectors)
        {
            item.enabled = value;
        }
    }
    public virtual void TurnOnAnimator(bool value)
    {
        anim.enabled = value;
    }
    public virtual void ShowCanvas(bool value)
    {
        // SetActive is called only when the requested value differs from the cached one.
        if (canvasShown != value)
        {
            canvasGo.SetActive(value);
            canvasShown = value;
        }
    }
    public virtual void Jump()
    {
        // Only from the ground. Gravity then pulls y down, and once landed it decays x by 3 per
        // second, so an x of 6 needs about two seconds of ground contact to reach zero.
        if (enemyCharecterController.isGrounded)
        {
            anim.SetTrigger("Roll");
            move.y = 4.2f;
            if (moveDirection == MoveDirection.right)
            {
                move.x = 6;
            }
            else
            {
                move.x = -6;
            }
        }
    }
    public virtual void Behavior()
    {
        // Stops here when dead or still ragdolled; that call has already run gravity and spacing
        // for this frame.
        if (!CheckIfDeathOrLiedOnTheGround())
        {
            return;
        }
        RightZ();
        // Once the player's health drops below 1, nothing further happens: no animator switching,
        // scanning or attacks.
        if (playerCharController.health < 1)
        {
            return;
        }
        float distance = enemyEyes.Distance();

        // Within 15 units and not ragdolled, the animator and damage detectors run; beyond that,
        // or while ragdolled, both are switched off every frame.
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


        // The health canvas shows only within twice the eye radius; with radius 3 it hides beyond
        // 6 units, and scanning also happens only inside that range.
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


            // With waitTimer 0.4, the sphere test runs at most about 2.5 times per second.
            if (scanTimer < Time.time)
            {
                scanTimer = Time.time + waitTimer;


                cols = Physics.OverlapSphere(enemyEyes.eyesTransform.position, enemyEyes.radius);

                // The player counts as seen when found in this scan or when seen within the last 2
                // seconds, because OnEyeExit stays false until lastSowPlayer passes.
                if (enemyEyes.OnEyeStay(cols) || !enemyEyes.OnEyeExit())
                {
                    isSawPlayer = true;

                    anim.SetBool(KeyTags.Enemy.PlayerNear, true);

                    // IsPlayerNear also closes the gap to keepDiistance and feeds DistanceToPlayer
                    // to the animator; Hit itself is throttled by timer.
                    if (IsPlayerNear())
                    {
                        Hit();
                    }
                    enemyEyes.ChooseSide();
                }
                else
                {
                    // When the player is not seen, the distance parameter is zeroed, and only an
                    // enemy that had seen the player drops PlayerNear and turns toward them once
                    // its memory expires.
                    anim.SetFloat(KeyTags.Enemy.DistanceToPlayer, 0f);
                    if (isSawPlayer && enemyEyes.OnEyeExit())
                    {
                        anim.SetBool(KeyTags.Enemy.PlayerNear, false);

                        enemyEyes.ChooseSide();
                    }
                }

                // Uses the same collider set. A nearby enemy is nudged away by
                // KeepDistance(Transform), and if only that neighbour sees the player, this enemy
                // turns to face the player too.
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
        }


        // Runs every frame that reaches this point, outside the scan throttle.
        SetPlayerStateMachine();
        SilentKillTriggerPosition();
    }
    /// <summary>
    /// Returns true only when alive and animated; false means either Death has run or ragdoll
    /// recovery was started.
    /// </summary>
    public virtual bool CheckIfDeathOrLiedOnTheGround()
    {
        if (health.health <= 0)
        {
            Death();
            return false;
        }
        else
        {
            // Gravity and spacing run every living frame before the ragdoll check, though Gravity
            // moves the body only while animated.
            Gravity();
            KeepDistance();
            if (ragHelp.state == RagdollHelper.RagdolState.animatedFromRagdoll)
            {
                moveDirection = Direction();
                animationInfo = anim.GetCurrentAnimationClipState(0);
                // Collisions are re-enabled only once layer 0 plays the "Fight StanceBrawer" clip,
                // so a recovering enemy stays non-colliding through any other clip.
                if (animationInfo.Length > 0 && animationInfo[0].clip.name == "Fight StanceBrawer")
                {
                    characterController.detectCollisions = true;
                }
                return true;
            }
            else
            {
                // While ragdolled: collisions are off, recovery is requested from StairDismount,
                // and isSawPlayer is forced true, which also switches off the silent-kill option
                // in SilentKillTriggerPosition.
                characterController.detectCollisions = false;
                stairDismount.ReturnToAnimation();
                isSawPlayer = true;
                return false;
            }
        }
    }

    public virtual void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        // Any exception from missing references, such as enemyEyes before CashReference has run,
        // is swallowed so gizmo drawing carries on.
        try
        {
            Gizmos.DrawWireSphere(enemyEyes.eyesTransform.position, enemyEyes.radius);

        }
        catch
        {

        }
    }
    public virtual void SilentKillTriggerPosition()
    {
        // Until the player has been seen, the silent-kill trigger is held at local z = -xPos each
        // frame; after that its button is hidden and an enabled trigger is marked inactive.
        if (!isSawPlayer)
        {
            Vector3 temp = silentKill.transform.localPosition;
            temp.z = -silentKill.xPos;
            silentKill.transform.localPosition = temp;
        }
        else
        {
            silentKill.uiButton.SetActive(false);
            if (silentKill.enabled)
            {
                silentKill.active = false;
            }
        }
    }
    public virtual MoveDirection Direction()
    {
        // Yaw snaps to 90 or 270 only when the direction changes; otherwise the current angles are
        // written back unchanged. Example: yaw 100 gives right, while yaw 0 or 200 gives left
        // because the right range excludes 0.
        Vector3 euler = transform.eulerAngles;
        float angle = transform.eulerAngles.y;
        if (angle > 0 && angle < 140)
        {
            if (moveDirection != MoveDirection.right)
            {
                moveDirection = MoveDirection.right;
                euler.y = 90;
            }
        }
        else
        {
            if (moveDirection != MoveDirection.left)
            {
                moveDirection = MoveDirection.left;
                euler.y = 270;
            }
        }
        transform.eulerAngles = euler;
        return moveDirection;
    }
    public virtual void JumpObstakle(MoveDirection direction)
    {
        // Only sets the animator's Jump flag; unlike Jump, no velocity is applied here.
        if (characterController.isGrounded && moveDirection == direction)
        {
            anim.SetBool(KeyTags.Enemy.Jump, true);
        }
    }
    public virtual void KeepDistance()
    {
        // Pushes apart only on the ground. If the player is left of the enemy and closer than
        // keepDiistance, the enemy eases toward a point keepDiistance to the player's right,
        // mirrored otherwise. With 0.8, the player at x 0 and the enemy at x 0.5, the target is x
        // 0.8, and a 0.02 s frame covers 10% of the gap. Lerp also moves y and z toward the
        // player's values.
        if (!enemyCharecterController.isGrounded) return;

        if (enemyEyes.player.position.x < thisTransform.position.x)
        {
            if (Vector3.Distance(enemyEyes.player.position, thisTransform.position) < keepDiistance)
            {
                thisTransform.position = Vector3.Lerp(thisTransform.position, enemyEyes.player.position + new Vector3(keepDiistance, 0), Time.deltaTime * 5f);
            }
        }
        else
        {
            if (Vector3.Distance(enemyEyes.player.position, thisTransform.position) < keepDiistance)
            {
                thisTransform.position = Vector3.Lerp(thisTransform.position, enemyEyes.player.position - new Vector3(keepDiistance, 0), Time.deltaTime * 5f);
            }
        }
    }

    public virtual void KeepRightDistance()
    {
        // Mirror of KeepDistance: it pulls the enemy in when it is farther than keepDiistance. It
        // is skipped while attacking or while the player's first clip state is "JumpLong".
        if (state == EnemyStateEnum.Hit ||
        playerCharController.state[0].clip.name == "JumpLong")
        {
            return;
        }
        if (enemyEyes.player.position.x < thisTransform.position.x)
        {
            if (Vector3.Distance(enemyEyes.player.position, thisTransform.position) > keepDiistance)
            {
                thisTransform.position = Vector3.Lerp(thisTransform.position, enemyEyes.player.position + new Vector3(keepDiistance, 0), Time.deltaTime * 5f);
            }
        }
        else
        {
            if (Vector3.Distance(enemyEyes.player.position, thisTransform.position) > keepDiistance)
            {
                thisTransform.position = Vector3.Lerp(thisTransform.position, enemyEyes.player.position - new Vector3(keepDiistance, 0), Time.deltaTime * 5f);
            }
        }
    }
    public virtual void KeepDistance(Transform a)
    {
        // Moves the other enemy, not this one: within 0.5 units it is eased out to keepDiistance
        // on whichever side of this enemy it already stands.
        if (Vector3.Distance(a.position, thisTransform.position) < 0.5f)
        {
            if (a.position.x > thisTransform.position.x)
            {
                a.position = Vector3.Lerp(a.position, thisTransform.position + new Vector3(keepDiistance, 0), Time.deltaTime * 5f);
            }
            else
            {
                a.position = Vector3.Lerp(a.position, thisTransform.position - new Vector3(keepDiistance, 0), Time.deltaTime * 5f);
            }
        }
    }
    public virtual void SetPlayerStateMachine()
    {
        // Fires repeatedly: each time, state becomes Calm and the next check is 0.3 s later, so
        // after Hit the Hit state lasts at least 0.5 s.
        if (lastHitTimer < Time.time)
        {
            lastHitTimer = Time.time + 0.3f;
            state = EnemyStateEnum.Calm;
        }
    }
    /// <summary>
    /// Fires an attack trigger and records the limb in activeBodyPart, the same kind of value
    /// VinChun reads from the player's action.
    /// </summary>
    public virtual void Do(string trigerName, string s)
    {
        anim.SetTrigger(trigerName);
        activeBodyPart = s;
    }
    public virtual void Hit()
    {
        if (timer < Time.time)
        {
            timer = Time.time + waitHitTimer;
            // Random.Range(1, 10) yields 1 to 9, so a % 4 picks Punch2 for 1, 5 and 9 (3 chances
            // in 9) and each other attack for 2 chances in 9.
            int a = Random.Range(1, 10);

            switch (a % 4)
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
            }
            lastHitTimer = Time.time + 0.5f;
            state = EnemyStateEnum.Hit;
        }
    }

    public virtual void HItSetedFromAnimator(HitPart hitPart)
    {
        // Always fires the Punch trigger whatever hitPart is; only the recorded body part follows
        // hitPart. The cooldown and Hit state are restarted as in Hit.
        timer = Time.time + waitHitTimer;
        Do(KeyTags.Enemy.Punch, hitPart.ToString());
        lastHitTimer = Time.time + 0.5f;
        state = EnemyStateEnum.Hit;
    }


    public virtual void GetDamage(float amount)
    {
        // Ignored once health is at or below zero; a block divides damage by 10, so 20 becomes 2.
        if (health.health > 0)
        {
            health.GetDamage(useBlock ? amount / 10 : amount);
        }
    }
    public virtual void ShowBlood(Transform t)
    {
        if (useBlock)
        {
            return;
        }
        Instantiate(bloodPrefub, t.position, t.rotation);

    }
    /// <summary>
    /// Unlike the one-argument overload, this applies damage without checking health. An enemy that
    /// had not seen the player turns to face them, and the cooldown is only ever extended to now +
    /// pauseMovementTimer, never shortened.
    /// </summary>
    public virtual void GetDamage(float amount, float pauseMovementTimer, string damagedBodyPart)
    {
        if (!isSawPlayer)
        {
            enemyEyes.ChooseSide();
        }
        health.GetDamage(useBlock ? amount / 10 : amount);
        anim.SetTrigger(damagedBodyPart);
        if (timer < Time.time + pauseMovementTimer)
        {
            timer = Time.time + pauseMovementTimer;
        }
    }
    public virtual void Harm()
    {
        health.Harm();
    }
    public virtual void SetToRagdoll(GameObject go)
    {
        // The impact direction follows the player's facing, not the relative positions: a
        // right-facing player pushes along +x.
        stairDismount.SetImpact(go.rigidbody, playerCharController.moveDirection == MoveDirection.right ? Vector2.right : -Vector2.right);
    }
    public virtual void RightZ()
    {
        Vector3 a = thisTransform.position;


        // While ragdolled, z snaps to Values.layerZ; while animated it eases toward it by a
        // Time.deltaTime fraction per frame.
        if (ragHelp.state != RagdollHelper.RagdolState.animatedFromRagdoll)
        {
            a.z = Values.layerZ;

        }
        else
        {
            a.z = Mathf.Lerp(a.z, Values.layerZ, Time.deltaTime);
        }

        thisTransform.position = a;
    }
    public virtual bool IsPlayerNear()
    {
        float d = enemyEyes.Distance();

        // Inside interactDistance, KeepRightDistance pulls in to keepDiistance and
        // DistanceToPlayer is sent as 0; outside, the real distance is sent.
        if (d < Values.interactDistance)
        {
            KeepRightDistance();
            anim.SetFloat(KeyTags.Enemy.DistanceToPlayer, 0);
            return true;
        }
        else
        {
            anim.SetFloat(KeyTags.Enemy.DistanceToPlayer, enemyEyes.Distance());

            return false;
        }
    }
    /// <summary>
    /// Ends with enabled = false, so Update no longer calls Behavior; before that the tag is
    /// cleared, the detectors are destroyed and the health slider is hidden.
    /// </summary>
    public virtual void Death()
    {
        tag = "Untagged";
        anim.SetBool(KeyTags.Enemy.IsAlive, false);

        anim.enabled = false;
        ragHelp.ragdolled = true;
        enemyCharecterController.detectCollisions = false;
        foreach (var item in ownDetectors)
        {
            Destroy(item);
        }
        state = EnemyStateEnum.Calm;
        enemyEyes.enabled = false;
        ragHelp.enabled = false;
        stairDismount.enabled = false;
        DestroyCanvas();
        enabled = false;

    }
    public virtual void DeathSilentKill()
    {

        // Makes every child rigidbody non-kinematic so physics takes over the body. Health is set
        // to -1 before EnemyHP is destroyed, and the box collider and character controller are
        // removed.
        Rigidbody[] rigs = GetComponentsInChildren<Rigidbody>();
        foreach (var item in rigs)
        {
            item.isKinematic = false;
        }
        enabled = false;

        tag = "Untagged";
        foreach (var item in ownDetectors)
        {
            Destroy(item);
        }
        DestroyCanvas();
        GetComponent<IgnoreCharacterController>().enabled = false;
        ragHelp.enabled = false;
        stairDismount.enabled = false;
        health.health = -1;
        Destroy(health);
        enemyEyes.enabled = false;
        Destroy(GetComponent<BoxCollider>());
        GetComponent<IgnoreCharacterController>().enabled = false;
        GetComponent<IgnoreCharacterControllers>().enabled = false;
        Destroy(enemyCharecterController);
        enemyCharecterController.enabled = false;
    }
    public void DestroyCanvas()
    {
        health.DestroyCanvas();
    }
    public virtual void CashReference()
    {
        // Finds the player by the KenJi tag; the fields cached here are used by every per-frame
        // method, so this must run before Behavior.
        playerCharController = GameObject.FindGameObjectWithTag(KeyTags.Base.KenJi).GetComponent<MyCharecterController>();
        if (thisTransform == null)
        {
            thisTransform = GetComponent<Transform>();
        }
        ragHelp = GetComponent<RagdollHelper>();
        stairDismount = GetComponent<StairDismount>();
        characterController = GetComponent<CharacterController>();
        health = GetComponent<EnemyHP>();
        anim = GetComponentInChildren<Animator>();
        state = EnemyStateEnum.Calm;
        enemyEyes = GetComponent<EnemyEye>();
        animationInteraktListner = GetComponent<AnimationInteraktListner>();
        enemyCharecterController = GetComponent<CharacterController>();
    }
    /// <summary>
    /// Applies only while animated. On the ground, x speed from Jump decays by 3 per second toward
    /// zero and a landing stops the fall; in the air, gravity is taken off y per second.
    /// </summary>
    public virtual void Gravity()
    {
        if (ragHelp.state == RagdollHelper.RagdolState.animatedFromRagdoll)
        {

            // Root motion is on while grounded and negative y is cleared on landing. x decays
            // toward 0 only in the facing direction; an x opposite to the facing is zeroed at
            // once.
            if (enemyCharecterController.isGrounded)
            {
                anim.applyRootMotion = true;
                if (move.y < 0)
                {
                    move.y = 0;
                }

                if (moveDirection == MoveDirection.right)
                {
                    if (move.x > 0)
                    {
                        move.x -= Time.deltaTime * 3f;
                    }
                    else
                    {
                        move.x = 0;
                    }
                }

                if (moveDirection == MoveDirection.left)
                {
                    if (move.x < 0)
                    {
                        move.x += Time.deltaTime * 3f;
                    }
                    else
                    {
                        move.x = 0;
                    }
                }

            }
            if (!enemyCharecterController.isGrounded)
            {
                move.y -= gravity * Time.deltaTime;
            }
            // move is a velocity, so it is scaled by Time.deltaTime here.
            characterController.Move(move * Time.deltaTime);
        }
    }
    public virtual void VinChun()
    {
        // While the player attacks, a 1-in-4 roll (Random.Range(1, 5) gives 1 to 4, with a block
        // on 3) raises Block for a fist or BlockLeg for a foot; AnimatorHelper clears the flag
        // once the block clip plays.
        if (playerCharController.action.state == EnemyStateEnum.Hit)
        {
            int rnd = UnityEngine.Random.Range(1, 5);
            if (rnd == 3)
            {
                activeBodyPlayerPart = playerCharController.action.activeBodyPart;
                if (activeBodyPlayerPart == "Fist")
                {
                    anim.SetBool("Block", true);
                }
                if (activeBodyPlayerPart == "Foot")
                {
                    anim.SetBool("BlockLeg", true);
                }
            }

        }
    }
    public virtual void AnimatorHelper()
    {
        // During "roll 1" nothing changes, so useBlock keeps its old value. A block clip sets
        // useBlock and clears its own request flag, and any other clip clears both flags and
        // useBlock. An empty clip array leaves everything as it was.
        animationInfo = anim.GetCurrentAnimationClipState(0);
        if (animationInfo.Length > 0)
        {
            if (animationInfo[0].clip.name == "roll 1")
            {
                return;
            }
            if (animationInfo[0].clip.name == "body block" || animationInfo[0].clip.name == "Duck")
            {
                useBlock = true;
                if (animationInfo[0].clip.name == "body block")
                {
                    anim.SetBool("Block", false);

                }
                if (animationInfo[0].clip.name == "Duck")
                {
                    anim.SetBool("BlockLeg", false);
                }
            }
            else
            {
                useBlock = false;
                anim.SetBool("Block", false);
                anim.SetBool("BlockLeg", false);
            }
        }
    }
}
