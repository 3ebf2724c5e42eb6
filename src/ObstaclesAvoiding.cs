using UnityEngine;

/// <summary>
/// This is simple script that makes the player, who touches its trigger, to jump over an obstacle. 
/// </summary>
public class ObstaclesAvoiding : MonoBehaviour
{
    /// <summary>
    /// Whitch direction we are moving, left or right.
    /// </summary>
	public MoveDirection dir;
	
	/// <summary>
	/// The timer.
	/// </summary>
	private float timer;

    /// <summary>
    /// Height of the jump.
    /// </summary>
    public float jumpHeigh = 10f;

    /// <summary>
    /// Waiting time to be able to continue.
    /// </summary>
    public float waiter = 4f;
    
    /// <summary>
    /// Determines whether this instance obstacles avoiding on trigger enter the specified other.
    /// </summary>
    /// <param name="c">The other.</param>
	private void OnTriggerEnter(Collider c)
	{
		// Only the object tagged KenJi is handled, and it must carry MyCharecterController or
		// GetComponent returns null; jumpHeigh, waiter and dir are not read here.
		if(c.tag == KeyTags.Base.KenJi)
		{
            c.gameObject.GetComponent<MyCharecterController>().JumpObstakle();
		}
	}

}
