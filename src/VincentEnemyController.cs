/*
 * Runs one enemy's fight logic each frame. Behavior stops early when CheckIfDeathOrLiedOnTheGround
 * returns false, when the player's health is below 1, or while this enemy is airborne. Otherwise
 * it enables the animator and detectors only within 15 units and when not ragdolled, and shows its
 * canvas within twice the eye radius. Inside that range it scans for the player and other enemies
 * every waitTimer seconds. Hit picks a random attack or step back at most once per waitHitTimer.
 */
using UnityEngine;

public class VincentEnemyController : Enemies
{

	void Awake()
	{

		Aweker ();
		thisTransform = transform;
		CashReference ();

		
		moveDirection = Direction ();
	}


	void Update()
	{
		Behavior ();
	}

	public override void Behavior()
	{
		if (!CheckIfDeathOrLiedOnTheGround ())
						return;
		RightZ ();
		AnimatorHelper ();

		if (playerCharController.health < 1)
						return;


		if (!enemyCharecterController.isGrounded) {
						anim.SetFloat (KeyTags.Enemy.DistanceToPlayer, 0);
						return;
		}

		float distance = enemyEyes.Distance ();
		if (distance < 15 && !ragHelp.ragdolled) {
						
						TurnOnAnimator (true);
						TurnOnDetectors (true);
		} else {
						TurnOnAnimator (false);
						TurnOnDetectors (false);
		}

		if (distance > enemyEyes.radius*2) {
			if(canvasShown){
			Debug.Log("once");
				ShowCanvas(false);
			}
		} else {
			if(!canvasShown){
				ShowCanvas(true);
			}
	
		if (scanTimer < Time.time) {
						scanTimer = Time.time + waitTimer;
						Collider[] c = Physics.OverlapSphere (enemyEyes.eyesTransform.position, enemyEyes.radius);
						// The player counts as seen if the sphere finds them or the eyes have not
						// registered an exit, and attacks start only when IsPlayerNear also holds.
						if (enemyEyes.OnEyeStay (c) || !enemyEyes.OnEyeExit ()) {
										isSawPlayer = true;
										anim.SetBool (KeyTags.Enemy.PlayerNear, true);

										if (IsPlayerNear ()) {
											VinChun();
											Hit ();
										}
									
										enemyEyes.ChooseSide ();
						} else {
										anim.SetFloat (KeyTags.Enemy.DistanceToPlayer, 0);

										if (isSawPlayer && enemyEyes.OnEyeExit ()) {
														anim.SetBool (KeyTags.Enemy.PlayerNear, false);
														enemyEyes.ChooseSide ();
										}
						}

						if (enemyEyes.OtherEnemyNeear (c)) {
										KeepDistance (enemyEyes.otherEnemy);
										anim.SetBool (KeyTags.Enemy.OtherEnemyObstackle, true);
										if (!enemyEyes.iSee && enemyEyes.otherEnemy.GetComponent <EnemyEye>().iSee) {
														enemyEyes.ChooseSide ();
										}

						} else {
										anim.SetBool (KeyTags.Enemy.OtherEnemyObstackle, false);

						}
		}
	}

		SetPlayerStateMachine ();
		SilentKillTriggerPosition ();
	}


	public override void Hit()
	{
		if (timer < Time.time) {
			timer = Time.time + waitHitTimer;
			// Range(1,32) yields 1 to 31, so remainder 1 (Punch2) comes up 6 times in 31 and each
			// other case 5 times. For example, 14 gives 2, a kick with the foot.
			int s = Random.Range(1,32);
			switch(s%6){
			case 0:
				Do (KeyTags.Enemy.Punch,"Fist");
				break;
			case 1:
				Do (KeyTags.Enemy.Punch2,"Fist");
				break;
			case 2:
				Do (KeyTags.Enemy.Kick,"Foot");
				break;
			case 3:
				Do (KeyTags.Enemy.Kick2,"Foot");
				break;
			case 4:
				anim.SetTrigger ("StepBack 0");
				break;
			case 5:
				anim.SetTrigger ("StepBack 1");
				break;
			}
			
			// Step-backs also set the Hit state for 0.5 s.
			lastHitTimer = Time.time + 0.5f;
			state = EnemyStateEnum.Hit;
		}
	}
}
