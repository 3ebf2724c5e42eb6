using UnityEngine;
using System.Collections;

/// <summary>
/// This class handles special hit E.g. executing a action in animator makes special hit to happen.
/// It listens certain animations, if an animation is heard it does action for that animation.
/// </summary>
public class SpecialHitHandler : MonoBehaviour 
{

	/// <summary>
	/// The animat list.
	/// </summary>
	private ArrayList animArray;
	
	/// <summary>
	/// The previous animation.
	/// </summary>
	string prewiousAnimatoin;
	
	/// <summary>
	/// The anim.
	/// </summary>
	private Animator anim;
	
	/// <summary>
	/// The once.
	/// </summary>
	public bool once;
	
	/// <summary>
	/// The special pump.
	/// </summary>
	private float specialPump;
	
	/// <summary>
	/// The is debug.
	/// </summary>
	public bool isDebug;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		this.anim = GetComponent<Animator>();
		this.animArray = new ArrayList();
	}

    /// <summary>
    /// Determines whether this instance is sword started the specified animatin name.
    /// </summary>
    /// <returns>
    /// <c>true</c> if this instance is sword started the specified animatin name; otherwise, <c>false</c>.
    /// </returns>
    /// <param name="animatinName">Animatin name.</param>
	public bool IsSwordStarted(string animatinName)
	{
		// Repeated calls with the same name as the last recorded animation return false even for
		// attack02 or attack03.
		if(this.prewiousAnimatoin == animatinName){ return false; }
		
		if (animatinName == "attack02" || animatinName == "attack03")
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// Externals the update.
    /// </summary>
    /// <returns>
    /// The update.
    /// </returns>
    /// <param name="animatinName">Animatin name.</param>
	public string ExternalUpdate(string animatinName)
	{
		// Consecutive duplicates are ignored so an animation reported every frame is recorded
		// once.
		if(this.prewiousAnimatoin == animatinName)
		{ 
			return string.Empty;
		}
		
		this.animArray.Add(animatinName);
		this.prewiousAnimatoin = animatinName;
		
		// Keeps a sliding window of the last four distinct animations, oldest at index 0.
		if (this.animArray.Count > 4)
		{
			this.animArray.RemoveAt(0);
		}
		
		ShowDebugInfo();
		
		#region Combos
		
		// Only slots 1 to 3 are checked, so any animation may sit in slot 0; the combo still needs
		// four entries.
		if (this.animArray.Count == 4 && 
		    this.animArray[1].ToString() == "Low Round-Kick[Knee]" &&
		    this.animArray[2].ToString() == "Mid Front-Kick[Chest]" &&
		    this.animArray[3].ToString() == "High Round Kick[Head]")
		{
			// Sets SpecialPump to 1, which DecriseSpecialPump then drains by deltaTime, reaching 0
			// about one second later.
			this.specialPump = 1f;
			this.anim.SetFloat(KeyTags.Animator.SpecialPump, this.specialPump);
            this.once = true;
			return "SpecialRoundKick";
		}
		
		if (this.animArray.Count == 4 && 
		    this.animArray[0].ToString() == "High Round Kick[Head]" &&
		    this.animArray[1].ToString() == "Spin Hook Kick[Head]" &&
		    this.animArray[2].ToString() == "Spin Hook Kick[Head] 1" &&
		    this.animArray[3].ToString() == "Right Round Knee[Ribs]")
		{
			this.specialPump = 1f;
			this.anim.SetFloat(KeyTags.Animator.SpecialPump, this.specialPump);
            this.once = true;
			return "SpecialHeadButt";
		}
		
		// Also ignores slot 0; the order of checks decides the result when more than one pattern
		// matches.
		if (this.animArray.Count == 4 &&
		    this.animArray[1].ToString() == "Mid Front-Kick[Chest]" &&
		    this.animArray[2].ToString() == "Right Hook Elbow[Head]" &&
		    this.animArray[3].ToString() == "attack02")
		{
			this.specialPump = 1f;
			this.anim.SetFloat(KeyTags.Animator.SpecialPump, this.specialPump);
            this.once = true;
			return "SpecialSwordAttack";
		}
		
		#endregion
		
		return string.Empty;
	}
	
	/// <summary>
	/// Shows the debug info.
	/// </summary>
	private void ShowDebugInfo()
	{
		if (this.isDebug && this.animArray.Count == 4)
		{
			Debug.Log(string.Format("1 :  {0} || 2 : {1} || 3 : {2} || 4 : {3}",
			                        this.animArray[0], this.animArray[1], this.animArray[2], this.animArray[3]));
		}
	}
	
	/// <summary>
	/// Decrises the special pump.
	/// </summary>
	private void DecriseSpecialPump()
	{
		// The value can dip slightly below zero for one frame before being clamped to 0 on the
		// next.
		if (this.specialPump > 0f)
	   	{
		   this.specialPump -= Time.deltaTime;
	   	}
	   	else
	   	{
		   this.specialPump = 0f;
	   	}
		this.anim.SetFloat(KeyTags.Animator.SpecialPump, this.specialPump);
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		DecriseSpecialPump();
	}
}
