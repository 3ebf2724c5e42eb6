/*
 * Moves the player through a CharacterController. While alive, Update refreshes cached settings,
 * updates the health display, applies gravity and the decaying horizontal momentum in
 * moveDirectionFloat, pins z to the play layer, applies any xForce push and shifts the capsule
 * during JumpLong. Action writes health, moveDirectionFloat and xForce, and calls AddStep and
 * Death. Move turns an input axis into facing changes and the Forward animator flag at most once
 * per tiltWait seconds. Death ragdolls the body, hides the UI and after one second sets the fader
 * to refresh.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class MyCharecterController : MonoBehaviour
{
		
	private ControllerType controllerType;
		[HideInInspector]
		public Vector3 moveDirectionFloat = Vector3.zero;
		public float gravity = 9.81f;
		public float health = 100;
		public MoveDirection moveDirection;
		public float speed;
		public float jumpSpeed;
		[Range(0.1f, 0.8f)]
		public float deathZone;
		public float tiltWait = 1f;
		public GameObject objectWithAnimation;

		private bool isAlive = true;
		
		[HideInInspector]
		public Action action;
		[HideInInspector]
		public Animator anim;
		public CharacterController player;
		public bool newB = true;
		private Vector3 vecX = new Vector3();
		public AnimationInfo[] state;
		
		public Slider healthSlider;

		public Text heathText;
		public GameObject btnsSpecial;
		[HideInInspector]
		public float xForce;

		private float timer;
		private float jumpTimer;
		private Transform thisTransform;
		private AnimationInfo[] animInfo;
		public GUIText guiXspeed;
		public GameObject go;
		public Transform sliderPointer;
		public CameraFX cameraFX;
		public AudioClip audioClipHit;
		public GameObject youLooserNotifi;
		public Fader fader;

		public SetControllerVisibility setControllerVisibility;
public	GameObject silentKillBtn;
		private float sfxVolume;
		public GameObject pointer;
		public MoveDirection mDir {
				get { return moveDirection; }
		}

	void Awake ()
	{
				sfxVolume = StoreSFXValue.GetValue ();
				controllerType = Settings.GetControllerType ();
				healthSlider.value = health;
				heathText.text = "HP: " + health.ToString ();
				thisTransform = GetComponent <Transform>();
				anim = objectWithAnimation.GetComponent <Animator>();
				action = GetComponent <Action>();
				animInfo = anim.GetCurrentAnimationClipState (0);
				// Child rigidbodies float without gravity until Death switches gravity on for the
				// ragdoll.
				SetAllRigidBodys (false);
		}

	void SetAllRigidBodys (bool value)
	{
		Rigidbody[] rs = gameObject.GetComponentsInChildren <Rigidbody>();
		foreach (var c in rs) {
						c.useGravity = value;
				}
	}
	void Update ()
	{
		if(!isAlive)
			return;
		if (Settings.ControllerTypeIsChanged (controllerType)) {
						controllerType = Settings.GetControllerType ();
				}
		if (!StoreSFXValue.IsEquals (sfxVolume))
			sfxVolume = StoreSFXValue.GetValue ();
		UpdateHealtSlider ();
		Gravity ();
		RightZ ();
		AddedForce ();
		AvoidJumpCollision ();
		
	}

	private void UpdateHealtSlider ()
	{
		// Any health change refreshes the slider and text and plays the hit clip once. For
		// example, 100 dropping to 90 shows "HP: 90".
		if (healthSlider.value != health){
						healthSlider.value = health;
						heathText.text = "HP: " + health.ToString ();
			AudioSource.PlayClipAtPoint (audioClipHit, thisTransform.position, sfxVolume);
			
						
				}
	}

	private void AvoidJumpCollision ()
	{
			state = anim.GetCurrentAnimationClipState (0);
			if (state.Length < 1)
					return;
			// While JumpLong plays, the capsule center shifts 0.4 on x, and it resets to 0
			// afterward.
			if (state [0].clip.name == "JumpLong") {
					Vector3 p = player.center;
					p.x = 0.4f;
					player.center = p;
			
					}
			else if (player.center.x != 0) {
					Vector3 p = player.center;
					p.x = 0;
					player.center = p;
					}
	}

	public void AddStep (float moveX)
	{
		// Adds a step only when horizontal speed is zero, so repeated calls do not stack. For
		// example, AddStep(0.2) facing right gives x = 0.6, which Gravity decays at 3 per second,
		// about 0.2 s of glide on the ground.
		if (moveDirectionFloat.x == 0) {
				if (mDir == MoveDirection.right)
						moveDirectionFloat.x += moveX*3;
				if (mDir == MoveDirection.left)
						moveDirectionFloat.x -= moveX*3;
				
		}
	}

	private bool Punches (string s)
	{
		
	
		if (s == "Fight Stance 4" || s == "Left Straight[Head]" || s == "Right Straight[Head]"
						|| s == "Left Hook[Head]" || s == "Right Uppercut[Stomach]" || s == "Push Kick[Chest]" || s == "JumpLong") {
						return true;
				}
		return false;
	}

	/// <summary>
	/// Reports whether the layer 0 clip is one of the names in Punches, and gives false for a
	/// missing or empty clip state.
	/// </summary>
	private bool Acces ()
	{
			

		animInfo = anim.GetCurrentAnimationClipState (0);
			if (animInfo == null)
				return false;
			if (animInfo.Length < 1)
					return false;
			if (Punches (animInfo [0].clip.name))
					return true;
			return false;

	}
	void Gravity ()
	{
		
		// On the ground, root motion drives the character again, downward speed is cleared, and x
		// decays toward 0 at 3 per second. If x points against the facing side, it is set to 0 at
		// once.
		if (player.isGrounded) {
				anim.applyRootMotion = true;
				if (moveDirectionFloat.y < 0)
						moveDirectionFloat.y = 0;
				if (moveDirection == MoveDirection.right) {
						if (moveDirectionFloat.x > 0) {
								moveDirectionFloat.x -= Time.deltaTime * 3;
						} else
								moveDirectionFloat.x = 0;
						
				}
				if (moveDirection == MoveDirection.left) {
						if (moveDirectionFloat.x < 0) {
								moveDirectionFloat.x += Time.deltaTime*3;
						} else
								moveDirectionFloat.x = 0;
						
				}
		}
		// Gravity pulls y down per second and a landing stops the fall; Jump overwrites y with
		// jumpSpeed.
		moveDirectionFloat.y -= gravity * Time.deltaTime;
		player.Move (moveDirectionFloat * Time.deltaTime);
	}
	
	public void Move (float x)
	{
		// Controller types not listed here are ignored.
		switch (controllerType) {
		case ControllerType.swipes:
			MovePlayerWhenSwipesActive (x);
			break;
		case ControllerType.virtualButtons:
			MovePlayer (x);
			break;
		case ControllerType.xbox360real:
			MovePlayer (x);
			break;
		}
	}
	
	void MovePlayer (float x)
	{
		// Input is sampled at most once per tiltWait seconds, and between samples Forward keeps
		// its last value. For example, with deathZone 0.3, x = 0.5 turns right and sets Forward,
		// while x = 0.1 clears it.
		if (timer < Time.time) {
			timer = Time.time + tiltWait;
			if (x > deathZone || x < -deathZone) {
				DebugIt (x.ToString ());
				if (x > deathZone) {
					SwitchRight ();
					
				}
				if (x < -deathZone) {
					SwitchLeft ();
					
				}

					anim.SetBool (KeyTags.Animator.Forward, true);
									
			} else {
				
				anim.SetBool (KeyTags.Animator.Forward, false);
				
			}
		}
	}
	
	public void MovePlayerWhenSwipesActive (float x)
	{
		// Any touch on screen stops walking and skips the sample without starting the wait.
		if (Input.touchCount != 0)
		{
			anim.SetBool (KeyTags.Animator.Forward, false);
			return;
		}
		if (timer < Time.time) {
			timer = Time.time + tiltWait;
			
			if (x > deathZone || x < -deathZone) {
				DebugIt (x.ToString ());
				if (x > deathZone) {
					SwitchRight ();
					
				}
				if (x < -deathZone) {
					SwitchLeft ();
					
				}
								
				if (Input.touchCount == 0) {
					anim.SetBool (KeyTags.Animator.Forward, true);
				}
			} else {
				
				anim.SetBool (KeyTags.Animator.Forward, false);
				
			}
		}
	}
	void RightZ ()
	{
			Vector3 v = transform.position;
				v.z = Values.layerZ;
			transform.position = v;
	}

	public void JumpObstakle2 ()
	{
		if (player.isGrounded) {
		anim.SetBool(KeyTags.Enemy.Jump,true);
		}
		}
	
	void Direction ()
	{
		Vector3 et = thisTransform.eulerAngles;
		float angle = thisTransform.eulerAngles.y;
		// A yaw between 0 and 140 counts as facing right and snaps to 90, anything else snaps to
		// 270, and the camera is told the new side.
		if (angle > 0 && angle < 140f) {
			if (moveDirection != MoveDirection.right) {
				moveDirection = MoveDirection.right;
				et.y = 90;
				
			}
		} else {
			if (moveDirection != MoveDirection.left) {
				moveDirection = MoveDirection.left;
				et.y = 270;
				
			}
		}
		cameraFX.ChangeRotationAngle (moveDirection);
		thisTransform.eulerAngles = et;
	}

		void SwitchRight ()
	{
		Vector3 et = thisTransform.eulerAngles;
		float angle = thisTransform.eulerAngles.y;
		// Turns to 90 only from a yaw between 140 and 360, and SwitchLeft turns to 270 only from a
		// yaw between 0 and 140.
		if (angle < 360f && angle > 140f) {
						if (moveDirection != MoveDirection.right) {
								moveDirection = MoveDirection.right;
								et.y = 90;
						}
				}
		thisTransform.eulerAngles = et;
	}
	
	void SwitchLeft ()
	{
		Vector3 et = thisTransform.eulerAngles;
		float angle = thisTransform.eulerAngles.y;
		if (angle > 0 && angle < 140f) {
			if (moveDirection != MoveDirection.left) {
				moveDirection = MoveDirection.left;
				et.y = 270;
			}
		}
		thisTransform.eulerAngles = et;
	}
	
	void DebugIt (string s)
	{
		guiXspeed.text = s;
	}

	void AddedForce ()
	{
		// For example, xForce 1 moves the character about 0.5 units over one second as the speed
		// falls linearly to 0.
		if (xForce > 0) {
			xForce -= Time.deltaTime;
			if (moveDirection == MoveDirection.right) {
				vecX.x = xForce;
				player.Move (vecX  * Time.deltaTime);
			}
			if (moveDirection == MoveDirection.left) {
				vecX.x = -xForce;
				player.Move (vecX  * Time.deltaTime);
			}
		}
	}

	internal void JumpObstakle ()
	{
		anim.SetTrigger (KeyTags.Animator.JumpDown);
	}

	/// <summary>
	/// Clearing isAlive here and in Action stops both Update loops. Child rigidbodies get gravity
	/// and the katana is released before the animator is disabled.
	/// </summary>
	internal void Death ()
	{
		SetAllRigidBodys (true);
		action.katana.ReliseKatana ();
			anim.enabled = false;
		isAlive = false;
			cameraFX.SetAkcent (thisTransform, 1);
		btnsSpecial.SetActive (false);
		action.isAlive = false;
		youLooserNotifi.SetActive (true);
		setControllerVisibility.DiasbleUI ();
		silentKillBtn.SetActive (false);
		pointer.SetActive (false);
		Debug.Log ("Death once true?");
			StartCoroutine (DeathCoroutine ());
	}

	IEnumerator DeathCoroutine ()
	{
		
		// Gives the ragdoll one second before the fader enters its refresh state.
		yield return new WaitForSeconds (1f);
		fader.state = States.refresh;
	}
}
