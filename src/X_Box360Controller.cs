/*
 * Turns gamepad input into player actions each frame. The horizontal axis moves the character
 * through the character controller. Button presses call kicks, punches, moves and block on Action,
 * and the GUI text shows the last button. Pushing the vertical stick up jumps, at most once per
 * second and only while grounded.
 */
using UnityEngine;

/// <summary>
/// X box (360) controller.
/// </summary>
public class X_Box360Controller : MonoBehaviour
{
	/// <summary>
	/// The gu.
	/// </summary>
	public GUIText gu;
	
	/// <summary>
	/// The action.
	/// </summary>
	private Action action;
	
	/// <summary>
	/// The mycharacter controller.
	/// </summary>
	private MyCharecterController mycharacterController;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		// Update uses both references without checks, so both components must sit on this same
		// object.
		this.action = GetComponent<Action>();
		this.mycharacterController = GetComponent<MyCharecterController>();
	}

    /// <summary>
    /// Update this instance.
    /// </summary>
	void Update()
	{ 
        // The axis runs from -1 to 1 and is sent every frame, so a centred stick passes 0.
        mycharacterController.Move(Input.GetAxis("Horizontal"));
		
		if (Input.GetButtonDown("Fire"))
		{ 
			gu.text = "Aim"; 
		}
		
		if (Input.GetButtonDown("Fire1"))
		{
			action.DoLowKick("Foot");
			gu.text = "A";
		}
		
		if (Input.GetButtonDown("Fire2"))
		{ 
			action.DoMiddleKick("Foot");
			gu.text = "X";
		}
		
		if (Input.GetButtonDown("Fire3"))
		{ 
			action.DoPunch (KeyTags.Animator.Punch, "Fist");
			gu.text = "B";
		}
		
		if (Input.GetButtonDown("Fire4"))
		{ 
			action.DoHighKick("Foot");
			gu.text = "Y";
		}
		
		if (Input.GetButtonDown("Fire5"))
		{ 
			gu.text = "RB";
			action.Do(KeyTags.Animator.Beckward, KeyTags.Base.Foot);
		}
		
		if (Input.GetButtonDown("Fire6"))
		{ 
			gu.text = "RT";
			action.Do(KeyTags.Animator.DiagonalBecwardDown, KeyTags.Base.Foot);
		}
		
		if (Input.GetButtonDown("Fire7"))
		{ 
			gu.text = "LT";
		}
		
		if (Input.GetButtonDown("Fire8"))
		{ 
			gu.text = "LB";
			action.Do(KeyTags.Animator.DiagonalBecwardUp, KeyTags.Base.Foot);
		}
		
		if (Input.GetButtonDown("Fire9"))
		{ 
			gu.text = "XboxBtn";
			action.Blok(true);
		}
		
		// Block is held from the Fire9 press until its release.
		if (Input.GetButtonUp("Fire9"))
		{
			gu.text = "XboxBtnRelised";
			action.Blok(false);
		}
		
		if (Input.GetButtonDown("Start"))
		{ 
			gu.text = "Start";
		}
		
		if (Input.GetButtonDown("Back"))
		{
			gu.text = "Back";
		}
		
		// jumpTimer starts at 0, so the first jump is allowed at once.
		if (this.jumpTimer < Time.time && mycharacterController.player.isGrounded)
		{ 
			if(Input.GetAxis("Vertical") > 0.8f)
			{
				// A jump at time 10 blocks the next until 11.
				this.jumpTimer = Time.time + 1f;
				action.Jump();
			}

			if(Input.GetAxis("Vertical") < -0.8f)
			{
				// Down has no timer and repeats each frame while the stick is held down and the
				// character is grounded.
				action.Do(KeyTags.Animator.Down);
			}
		}
	}
	
	/// <summary>
	/// The jump timer.
	/// </summary>
	private float jumpTimer;
}
