using UnityEngine;

/// <summary>
/// Virtual buttons.
/// </summary>
public class VirtualButtons : MonoBehaviour {

	/// <summary>
	/// The my character controller.
	/// </summary>
	private MyCharecterController myCharacterController;

	/// <summary>
	/// The action.
	/// </summary>
	private Action action;
	
	/// <summary>
	/// The button left.
	/// </summary>
	public ButtonBehavior buttonLeft;
	
	/// <summary>
	/// The button right.
	/// </summary>
	public ButtonBehavior buttonRight;
	
	/// <summary>
	/// The button block.
	/// </summary>
	public ButtonBehavior buttonBlock;

	/// <summary>
	/// The is debug mode.
	/// </summary>
	public bool isDebugMode;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{
		myCharacterController = GetComponent<MyCharecterController>();
		action = GetComponent<Action>();
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		Movement();
	}
	
	/// <summary>
	/// Movement this instance.
	/// </summary>
	void Movement()
	{
		// Both buttons held gives Move(-1) then Move(1) in one frame, so right wins.
		if (!buttonRight.isPressed && !buttonLeft.isPressed)
		{
			myCharacterController.Move(0);
		}
		
		if (buttonLeft.isPressed)
		{
            myCharacterController.Move(-1);
		}
		
		if (buttonRight.isPressed)
		{
            myCharacterController.Move(1);
		}
		
		// Block is written every frame, so it ends as soon as the button is released.
		if (buttonBlock.isPressed)
		{
			action.Blok(true);
		}
		else
		{
			action.Blok(false);
		}
		
	}
	
	/// <summary>
	/// Xs the btn_ pressed.
	/// </summary>
	public void X_btn_Pressed()
	{
		IfDebug("X_btn_Pressed");
		
		action.DoMiddleKick("Foot");
	}
	
	/// <summary>
	/// Ys the btn_ pressed.
	/// </summary>
	public void Y_btn_Pressed()
	{
		IfDebug("Y_btn_Pressed");
		
		action.DoHighKick("Foot");
	}
	
	/// <summary>
	/// Bs the btn_ pressed.
	/// </summary>
	public void B_btn_Pressed()
	{
		IfDebug("B_btn_Pressed");
		
		action.DoPunch (KeyTags.Animator.Punch, "Fist");
	}
	
	/// <summary>
	/// As the btn_ pressed.
	/// </summary>
	public void A_btn_Pressed()
	{
		IfDebug("A_btn_Pressed");
		
		action.DoLowKick("Foot"); 
	}
	
	/// <summary>
	/// Jumps the btn_ pressed.
	/// </summary>
	public void Jump_btn_Pressed()
	{
		IfDebug("Jump_btn_Pressed");
		
		action.Jump();
	}
	
	/// <summary>
	/// L bs the btn_ pressed.
	/// </summary>
	public void LB_btn_Pressed()
	{
		IfDebug("LB_btn_Pressed");
		
		action.Do(KeyTags.Animator.DiagonalBecwardUp, KeyTags.Base.Foot);
	}
	
	/// <summary>
	/// R bs the btn_ pressed.
	/// </summary>
	public void RB_btn_Pressed()
	{
		IfDebug("RB_btn_Pressed");
		
		action.Do(KeyTags.Animator.Beckward, KeyTags.Base.Foot);
	}
	
	/// <summary>
	/// R ts the btn_ pressed.
	/// </summary>
	public void RT_btn_Pressed()
	{
		IfDebug("RT_btn_Pressed");
		
		action.Do(KeyTags.Animator.DiagonalBecwardDown, KeyTags.Base.Foot);
	}
	
	/// <summary>
	/// L ts the btn_ pressed.
	/// </summary>
	public void LT_btn_Pressed()
	{
		IfDebug("LT_btn_Pressed");
		
		action.Do(KeyTags.Animator.Down);
	}
	
	/// <summary>
	/// Ifs the debug.
	/// </summary>
	private void IfDebug(string message)
	{
		if (this.isDebugMode)
		{
			Debug.Log(message);
		}
	}
}
