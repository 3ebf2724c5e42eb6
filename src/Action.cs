/*
 * Drives the player's attacks. Update reads the clip on animator layer 0, decays four combo pump
 * values by one per second into animator floats, returns state to Calm once the hit window lapses,
 * and enlarges the katana or head colliders while special moves play. The Do, DoPunch and kick
 * calls fire triggers or raise pumps, record the striking part in activeBodyPart, nudge the
 * character with AddStep and open a 0.3 s Hit window. GetDamage lowers health on the shared
 * MyCharecterController and calls its Death when health falls below 1.
 */
using UnityEngine;
using System.Collections;

public class Action : MonoBehaviour
{

	public MeleeWeaponTrail maleeWeaponTrail;
	private CameraFX cameraFX;
	private float punchPump;
	private float lowKickPump;
	private float middleKickPump;
	private float highKickPump;
	private Animator anim;
	public EnemyStateEnum state;
	public MyCharecterController myCharController;
	public GameObject bloodPrefub; 
	
	[HideInInspector]
	public AnimationInteraktListner animInteraktListner;
	
	private float lastHitTimer;

	public Transform rightFistTransform;
	public Transform leftFistTransform;
	public Transform headTransform;
	public Transform leftLegTransform;
	public Transform rightLegTransform;
	public Transform bip;

	private AnimationInfo[] animState;
	private SpecialHitHandler special;
	public SphereCollider headSphereCollider;
	public BoxCollider katanaCollider;
	public float fatalHitShakeCamRange =1f;

	private float startHeadRadiusCollider;
	private Vector3 startKatanaColliderSize;
	/// <summary>
	/// Taken from bip when the low air kick starts, and its y holds the character's height while
	/// LowAir plays.
	/// </summary>
	private Vector3 lowAirKickStart = Vector3.zero;
	/// <summary>
	/// Hited clears this, and the katana box and head sphere stay enlarged only while it names
	/// their part.
	/// </summary>
	public string activeBodyPart;
	private string specialHit;
	public bool isAlive = true;
	private bool vibrate;
	 public KatataBehavior katana; 
void Awake()
{
		vibrate = Settings.GetVibrationCheckBoxValue ();
		animInteraktListner = GetComponent <AnimationInteraktListner>();
		anim = GetComponent <Animator>();
		cameraFX = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent <CameraFX>();
		startKatanaColliderSize =  katanaCollider.size;
		startHeadRadiusCollider = headSphereCollider.radius;
		special = GetComponent <SpecialHitHandler>();
}
	/// <summary>
	/// Clearing the part lets the next Update restore the katana and head colliders, unless a
	/// special move is still playing.
	/// </summary>
	public void Hited(string bodyPart)
	{
		activeBodyPart = string.Empty;
		animInteraktListner.AnimationEnd ();
	}
	/// <summary>
	/// AllowSpecialHit runs after SetSwordInteraction, so a special move's part overrides one set
	/// earlier in the same frame.
	/// </summary>
	void Update()
{
		VibrationChacker ();
		animState = anim.GetCurrentAnimationClipState (0);
		DecrisePunchPump ();
		DecriseLowKickPump ();
		DecriseMiddleKickPump ();
		DecriseHighKickPump ();
		SetPlayerStateMachine ();
		SetSwordInteraction ();
		JumpTest ();
		AllowSpecialHit ();
		IsIdle ();
}

	private void VibrationChacker ()
	{
		if (Settings.VibrationIsChanged (vibrate)){
						vibrate = Settings.GetVibrationCheckBoxValue ();
								
				}
	}

	private void IsIdle ()
	{
		if (animState.Length < 1)
						return;


		if (animState [0].clip.name == "Fight Stance 4") {
						maleeWeaponTrail.enabled = false;

		}
	}

	void SetSwordInteraction ()
	{
		if (animState.Length < 1)
						return;
		// This runs every frame the sword clip plays, but AddStep moves the character only from
		// zero horizontal speed, so repeated calls do not stack.
		if (special.IsSwordStarted (animState [0].clip.name)) {
						maleeWeaponTrail.enabled = true;
						katanaCollider.size = new Vector3 (1f, 1f, 1f);
						activeBodyPart = KeyTags.Base.Katana;
						myCharController.AddStep (0.2f);
						UpdateTimer ();
				} else {
			if(activeBodyPart != KeyTags.Base.Katana)
						katanaCollider.size = startKatanaColliderSize;
				}

	}
  
	void AllowSpecialHit ()
	{
		if (animState.Length < 1)
						return;
		specialHit = special.ExternalUpdate (animState [0].clip.name);
		SpecialRoundKick ();
		SpecialHeadButt ();
		SpecialSwordAttack ();
	}

	private void SpecialSwordAttack ()
	{
		if ((animState [0].clip.name == "attack02" || animState [0].clip.name =="attack03") && animInteraktListner.rightValue) {
						activeBodyPart = KeyTags.Base.Katana;
						// special.once allows a single forward step per move, while the Hit window
						// is refreshed every frame.
						if (special.once) {
								special.once = false;
								myCharController.AddStep (0.2f);

						}

						UpdateTimer ();
				}
	}

	private void SpecialHeadButt ()
	{
		if (animState [0].clip.name == "Headbutt [Head-Chest]" && animInteraktListner.rightValue) {
						// The headbutt grows the head sphere to radius 0.5.
						headSphereCollider.radius = 0.5f;
						activeBodyPart = KeyTags.Base.Head;
						if (special.once) {
								special.once = false;
								myCharController.AddStep (0.2f);

						}
						UpdateTimer ();
				} else {
			if(activeBodyPart != KeyTags.Base.Head)
						headSphereCollider.radius = startHeadRadiusCollider;
				}
	}

	private void SpecialRoundKick ()
	{
		if (animState [0].clip.name == "Spinning Round-Kick[Head]" && animInteraktListner.rightValue) {
						activeBodyPart = KeyTags.Base.Foot;
						if (special.once) {
								special.once = false;
								myCharController.AddStep (0.2f);

						}
						UpdateTimer ();
				}
	}

	private void JumpTest ()
	{
		animState = anim.GetCurrentAnimationClipState (0);
		if (animState.Length < 1)
						return;
		if (animState [0].clip.name == "LowAir") {
			Vector3 p =  myCharController.transform.position;
			p.y = lowAirKickStart.y;
			myCharController.transform.position = p;
				}
		// The low air kick can only start from JumpLong, and only when Fire1 is pressed.
		if (animState.Length > 0 && animState [0].clip.name == "JumpLong" && Input.GetButtonDown ("Fire1")) {
						lowAirKickStart = bip.transform.position;
						anim.Play ("LowAir");
						Debug.Log ("LowAirKick");
				}
	}

	public void GetDamage (float amount, string animationTriggerName, Transform t)
	{
		// Blocking turns any hit into a flat 2 with no trigger, blood or vibration. For example,
		// health 10 becomes 8 on a blocked hit, while an unblocked 15 leaves -5, which is below 1,
		// so Death is called.
		if (anim.GetBool ("Blok")) {

						myCharController.health -= 2;


				} else {
						myCharController.health = myCharController.health - amount;
						Vibrate ();
						anim.SetTrigger (animationTriggerName);
						Instantiate (bloodPrefub, t.position, t.rotation);
				}
		if (myCharController.health < 1) {
						myCharController.Death ();
				}
	}

	void Vibrate ()
	{
		if (vibrate)
						Vibration.Vibrate (100L);
	}

	public void Jump ()
	{
		// Jumps only from the ground. Root motion is switched off so moveDirectionFloat carries
		// the jump, with x set to 1.5 toward the facing side.
		if (myCharController.player.isGrounded) {
						anim.SetTrigger (KeyTags.Animator.Down);
						myCharController.anim.applyRootMotion = false;
						myCharController.moveDirectionFloat.y = myCharController.jumpSpeed;
						if (myCharController.moveDirection == MoveDirection.right)
								myCharController.moveDirectionFloat.x = 1.5f;
						else
								myCharController.moveDirectionFloat.x = -1.5f;
			
				}
	}


	void DecrisePunchPump ()
	{
		// Once the pump reaches or passes zero, it is clamped to exactly 0 on the next frame,
		// which is the value SetPlayerStateMachine waits for.
		if (punchPump > 0f) {
						punchPump -= Time.deltaTime;
				} else
						punchPump = 0f;

		anim.SetFloat (KeyTags.Animator.PunchPump, punchPump);
	}

	void DecriseLowKickPump ()
	{
		if (lowKickPump > 0f) {
						lowKickPump -= Time.deltaTime;
				} else
						lowKickPump = 0f;

		anim.SetFloat (KeyTags.Animator.LowKickPump, lowKickPump);
	}

	void DecriseMiddleKickPump ()
	{
		if (middleKickPump > 0f) {
						middleKickPump -= Time.deltaTime;
				} else
						middleKickPump = 0f;

		anim.SetFloat (KeyTags.Animator.MiddleKickPump, middleKickPump);
	}

	void DecriseHighKickPump ()
	{
		if (highKickPump > 0f) {
						highKickPump -= Time.deltaTime;
				} else
						highKickPump = 0f;

		anim.SetFloat (KeyTags.Animator.HighKickPump, highKickPump);
	}

	public void Do (string parameterName)
	{
		anim.SetTrigger (parameterName);
		UpdateTimer ();

	}
	
	public void Do (string parameterName, string s)
	{
			myCharController.AddStep (0.2f);
		activeBodyPart = s;
		anim.SetTrigger (parameterName);
		UpdateTimer ();
	}

	/// <summary>
	/// Setting xForce to 1 makes MyCharecterController push the character along its facing for one
	/// second.
	/// </summary>
	public void Do (string parameterName, bool b)
	{
			myCharController.AddStep (0.2f);
		myCharController.xForce = 1f;
			
			anim.SetTrigger (parameterName);
			UpdateTimer ();
			
		
	}

	public void DoPunch (string parameterName, string s)
	{
		// A punch registers only while the pump is below 0.5, which caps it at 1. From 0 it goes
		// to 0.5, and after 0.2 s of decay (0.3) the next punch lifts it to 0.8.
		if (punchPump < 0.5f) {
												myCharController.AddStep (0.2f);
						punchPump += 0.5f;
						activeBodyPart = s;
						UpdateTimer ();
				}

		anim.SetFloat (KeyTags.Animator.PunchPump, punchPump);
	}

	public void DoLowKick (string s)
	{
		// A kick adds 1 only while its pump is below 1, so a repeat kick waits until the pump
		// decays under 1.
		if (lowKickPump < 1f) {
						myCharController.AddStep (0.2f);
						lowKickPump ++;
						activeBodyPart = s;
						UpdateTimer ();
				}
		anim.SetFloat (KeyTags.Animator.LowKickPump, lowKickPump);
	}

	public void DoMiddleKick (string s)
	{
		if (middleKickPump < 1f) {
						myCharController.AddStep (0.2f);
						middleKickPump ++;
						activeBodyPart = s;
						UpdateTimer ();
				}
		anim.SetFloat (KeyTags.Animator.MiddleKickPump, middleKickPump);
	}


	public void DoHighKick (string s)
	{
		if (highKickPump < 1f) {
						myCharController.AddStep (0.2f);
						highKickPump ++;
						activeBodyPart = s;
						UpdateTimer ();
				}
		anim.SetFloat (KeyTags.Animator.HighKickPump, highKickPump);
	}

	private Vector3 targetPos;
	/// <summary>
	/// Body values other than the five limbs return without any physics check, and the overlap
	/// sphere has radius 1.6.
	/// </summary>
	public void SpecialDamageRagdoll (Body part)
	{
		switch (part) {
				case  Body.LeftFist:
						targetPos = leftFistTransform.position; 
			
						break;
				case  Body.RightFist:
						targetPos = rightFistTransform.position;
						break;
				case  Body.Head:
						targetPos = headTransform.position;
						break;
				case  Body.LeftFoot:
						targetPos = leftLegTransform.position;
						break;
				case  Body.RightFoot:
						targetPos = rightLegTransform.position;
						break;
				default:
						return;
				}
		FindEnemy (Physics.OverlapSphere (targetPos, 1.6f));

				
	}

	private void FindEnemy (Collider[] colliders)
	{
		
		// Stops at the first collider that has an Enemies parent and a rigidbody, so one call
		// damages and ragdolls a single part.
		foreach (var c in colliders) {
						Enemies en = c.gameObject.GetComponentInParent <Enemies>();
						if (en != null) {
				
								if (c.rigidbody) {
										en.GetDamage (10);
										en.SetToRagdoll (c.gameObject);
										en.ShowBlood (c.transform);
										return;
										
								}
								
						}
				}
	}

	/// <summary>
	/// With a target, horizontal motion stops and the camera shakes by a tenth of
	/// fatalHitShakeCamRange. Every existing collider with a rigidbody is then pushed away from the
	/// player with force 1000 within radius 3.
	/// </summary>
	private void AddForce (Collider[] colliders, Transform target)
	{
		if (target != null) {
			
						myCharController.moveDirectionFloat.x = 0;
						cameraFX.Startshake (fatalHitShakeCamRange/10);
						cameraFX.SetAkcent (target, 1.2f);
				}
		Vector3 v = myCharController.transform.position;
		foreach (var c in colliders) {
			if(c)
			if (c.rigidbody) {
								c.rigidbody.AddExplosionForce (1000, v, 3.0F);
								

				}
		}
	}

	IEnumerator Terminator (string target)

	{
		yield return new WaitForSeconds (0.02f);
		anim.SetBool (target, false);

	}

	void SetPlayerStateMachine ()
	{
		
		// Calm needs both a lapsed window and a punch pump of exactly 0, and each check pushes the
		// window another 0.3 s ahead.
		if (lastHitTimer < Time.time && punchPump == 0) {
			lastHitTimer = Time.time + 0.3f;
			state = EnemyStateEnum.Calm;
		}
	}
	void UpdateTimer ()
	{
			lastHitTimer = Time.time + 0.3f;
			state = EnemyStateEnum.Hit;
	}

	internal void Blok (bool value)
	{
		anim.SetBool ("Blok", value);
	}
}
