using UnityEngine;
using System.Collections;

// This class does silent kill, it checks for conditions and after everything is set up
// it runs randomly choosen confrontated death scene, it moves player and enemy to right places
// and starts all kind of animations. 
public class SilentKill : MonoBehaviour
{
	/// <summary>
	/// The set controller visibility.
	/// </summary>
	private SetControllerVisibility setControllerVisibility;
	
	/// <summary>
	/// The once.
	/// </summary>
	private bool once;
	
	/// <summary>
	/// The anim.
	/// </summary>
	public Animator anim;
	
	/// <summary>
	/// The action number.
	/// </summary>
	public int actionNumber;
	
	/// <summary>
	/// The x position.
	/// </summary>
	public float xPos;
	
	/// <summary>
	/// The enemy go.
	/// </summary>
	public GameObject enemyGo;
	
	/// <summary>
	/// The user button.
	/// </summary>
	public GameObject uiButton;
	
	/// <summary>
	/// The SkriptIt of the prompt button.
	/// </summary>
	private SkriptIt skriptIt;
	
	/// <summary>
	/// The player anim.
	/// </summary>
	private Animator playerAnim;
	
	/// <summary>
	/// The exit.
	/// </summary>
	private bool exit;
	
	/// <summary>
	/// The timer.
	/// </summary>
	private float timer;
	
	/// <summary>
	/// The wait timer.
	/// </summary>
	private float waitTimer = 0.5f;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ()
	{
		this.setControllerVisibility = GameObject.FindWithTag("SetControllerVisibility").GetComponent<SetControllerVisibility>();
		this.once = false;
		// Random.Range with ints excludes the upper bound, so actionNumber is 2 to 7 and case 8 in
		// the position switch is never reached.
		this.actionNumber = GetRandomInt();
		this.xPos = GetRightAnimationPosition();
	}
			
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		// The prompt is hidden only after waitTimer has passed since the last stay frame;
		// re-entering before then clears exit and keeps it shown.
		if(this.exit && this.timer < Time.time)
		{
			this.uiButton.SetActive(false);
			this.exit = false;
		}
	}
	
	/// <summary>
	/// Gets the random int.
	/// </summary>
	/// <returns>
	/// The random int.
	/// </returns>
	private int GetRandomInt()
	{
		return UnityEngine.Random.Range(2,8);
	}

    /// <summary>
    /// Gets the right animation position.
    /// </summary>
    /// <returns>
    /// The right animation position.
    /// </returns>
	private float GetRightAnimationPosition()
	{
		switch(this.actionNumber)
		{
		case 2:
			return 2.2f;
		
		case 3:
			return 2.1f;
		
		case 4:
			return 1.5f;
		
		case 5:
			return 1f;

		case 6:
			return 1.2f;
		
		case 7:
			return 1.955f;
		
		case 8:
			return 3.36f;
		
		default:
			return 10f;
		}
		
	} 
	
	/// try scripked event
	void OnTriggerStay(Collider c)
      {
	    // once makes the takedown run a single time per instance; it is never reset here.
	    if(c.tag == KeyTags.Base.KenJi && !once)
	    {
			this.timer = Time.time + this.waitTimer;
			this.exit = false;
	    	this.uiButton.SetActive(true);
			// The SkriptIt lookup is cached and cleared at the end of Takedown, so the next trigger
			// fetches it again.
			if(skriptIt == null)
			{
				this.skriptIt = this.uiButton.GetComponent<SkriptIt>();
			}

			if(this.skriptIt.allowAction)
			{
		       	// Started by name so the string must match the coroutine method; OnTriggerStay can
		       	// fire again before once is set inside Takedown.
		       	StartCoroutine("Takedown", c);
			}
        }
    }
	
	void OnTriggerExit(Collider c)
	{
		if(c.tag == KeyTags.Base.KenJi)
		{
			this.exit = true;
		}
	} 
	
	IEnumerator Takedown (Collider o)
     {
		// Setup order: UI, prompt and projector off, once set, then the player is turned, frozen
		// and aligned before the enemy is switched to its silent death.
		this.setControllerVisibility.DiasbleUI();
		this.uiButton.SetActive(false);
		this.GetComponentInChildren<Projector>().enabled = false;
		this.once = true;
		Debug.Log("SilentKill");
		RotatePlayerToRightDirection(o);
		DeactivatePlayer(o, false);
		SetToRightPositionPlayer(o);
        DeactivateEnemy ();
		
		// A short wait lets the disabled controllers and new positions settle before the animator
		// integers are set.
		yield return new WaitForSeconds(0.02f);
		
		PlayAnimation(o);
		yield return new WaitForSeconds(2f);
		
		// After 2 seconds -5 is written to InterKnife on the player only; the enemy animator keeps
		// the action number.
		playerAnim.SetInteger("InterKnife", -5);

		AnimationInfo[] curAnimInfo = playerAnim.GetCurrentAnimationClipState(0);
		
		Debug.Log(curAnimInfo[0].clip.name);
		string t = curAnimInfo[0].clip.name;
		
		// Polls once a second until the player's current clip on layer 0 changes, then gives
		// control back; this relies on the clip array being non-empty.
		while(t == curAnimInfo[0].clip.name)
		{
			yield return new WaitForSeconds(1f);
			
			curAnimInfo = playerAnim.GetCurrentAnimationClipState(0);
		}

		DeactivatePlayer(o, true);
		this.skriptIt.RestoreValues();
		this.setControllerVisibility.Restart();
		this.skriptIt = null;
     }
	
	private void RotatePlayerToRightDirection(Collider other)
    {
        other.transform.rotation = this.enemyGo.transform.rotation;
    }
	
	private void PlayAnimation(Collider o)
	{
		this.playerAnim = o.gameObject.GetComponent<Animator>();
		this.playerAnim.SetInteger("InterKnife", this.actionNumber);
		anim.SetInteger("InterKnife", this.actionNumber);
	} 
	
	private void SetToRightPositionPlayer(Collider o)
	{
		Vector3 position = o.gameObject.transform.position;
        // Only x is snapped to the trigger's x; y and z of the player are kept.
        position.x = this.transform.position.x;
        o.gameObject.transform.position = position;	
	} 
	
	private void DeactivateEnemy()
	{
       this.enemyGo.GetComponent<Enemies>().DeathSilentKill();
	}
	
	private void DeactivatePlayer(Collider o, bool setActive)
	{
        // Only the controller matching the current setting is toggled, so the other input
        // components keep their state.
        o.gameObject.GetComponent<MyCharecterController>().enabled = setActive;
		   
		   //Disable or Enable Controllers
		   ControllerType controllerType = Settings.GetControllerType();
		   switch(controllerType)
		   {
		   case ControllerType.swipes:
		   o.gameObject.GetComponent<SwipeDetector>().enabled = setActive;
		   break;
			   
		   case ControllerType.virtualButtons:
		   o.gameObject.GetComponent<VirtualButtons>().enabled = setActive;
		   break;
			   
		   case ControllerType.xbox360real:
		   o.gameObject.GetComponent<X_Box360Controller>().enabled = setActive;
		   break;

		   default:
		   break; 
		   } 
	}
}
