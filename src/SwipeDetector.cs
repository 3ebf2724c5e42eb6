using UnityEngine;

/// <summary>
/// Swipe detector.
/// </summary>
public class SwipeDetector : MonoBehaviour
{
	/// <summary>
	/// The my character controller.
	/// </summary>
	private MyCharecterController myCharacterController;
	
	/// <summary>
	/// The start position.
	/// </summary>
	private Vector2 startPos;

	/// <summary>
	/// The action.
	/// </summary>
	private Action action;
	
	/// <summary>
	/// The gu swipe.
	/// </summary>
	public GUIText guiSwipe;
	
	/// <summary>
	/// The minimum swipe dist.
	/// </summary>
	public float minSwipeDist = 100;

	/// <summary>
	/// Awake this instance.
	/// </summary>			
	void Awake()
	{
		myCharacterController = GetComponent<MyCharecterController>();
		action = GetComponent<Action>();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
    void Update()
    {
        Tilt();

        // Two fingers block and skip all swipe handling for that frame; any other count clears the
        // block.
        if (Input.touchCount == 2)
        {
            action.Blok(true);
            return;
        }
        action.Blok(false);

        if (Input.touchCount == 1)
        {
            Touch touch = Input.touches[0];

            switch (touch.phase)
            {
                case TouchPhase.Began:
                    startPos = touch.position;
                    break;

                // A touch that began outside single-touch mode leaves startPos from an earlier
                // touch.
                case TouchPhase.Ended:
                    float distance = Vector3.Distance(startPos, touch.position);
                    float angle = GetAngleDegrees(startPos, touch.position);
					
					// Swipes shorter than minSwipeDist pixels count as a tap and punch.
					if(distance < this.minSwipeDist)
					{
						action.DoPunch(KeyTags.Animator.Punch, "Fist");
						return;
					}
					
                    // Only real swipes update the on-screen distance text.
                    guiSwipe.text = distance.ToString();

					// Angle is in degrees from the positive x axis, -180 to 180, split into
					// 45-degree sectors around 0, 45, 90 and so on; exact boundary values such as
					// 22.5 match no sector.
					if (angle > -22.5f && angle < 22.5f)
					{
						action.DoMiddleKick(KeyTags.Base.Foot);
					}

					if (angle > 22.5 && angle < 67.5)
					{
						action.DoHighKick(KeyTags.Base.Foot);
					}

					if (angle > 67.5 && angle < 112.5)
					{
						action.Jump();
					}
					if (angle > 112.5 && angle < 157.5)
					{
						action.Do(KeyTags.Animator.DiagonalBecwardUp, KeyTags.Base.Foot);
					}
					
					// Covers both ends of the atan2 range, since a left swipe can give either +180
					// or just above -180.
					if (angle > 157.5 && angle <= 180 || angle < -157.5 && angle >= -180)
					{
						action.Do(KeyTags.Animator.Beckward, KeyTags.Base.Foot);
					}
					
					if (angle < -22.5 && angle > -67.5)
					{
						action.DoLowKick(KeyTags.Base.Foot);
					}
					
					if (angle < -67.5 && angle > -112.5)
					{
						action.Do(KeyTags.Animator.Down);
					}
					
					if (angle < -112.5 && angle > -157.5)
					{
						action.Do(KeyTags.Animator.DiagonalBecwardDown, KeyTags.Base.Foot);
					}
					break;
							
            }
        }
    }
	
	/// <summary>
	/// Tilt this instance.
	/// </summary>
	void Tilt()
	{
		// Movement follows device tilt on x every frame, even while blocking.
		myCharacterController.Move(Input.acceleration.x);
	}
	
	/// <summary>
	/// Gets the angle degrees.
	/// </summary>
	/// <returns>
	/// The angle degrees.
	/// </returns>
	/// <param name='startPos'>
	/// Start position.
	/// </param>
	/// <param name='endPos'>
	/// End position.
	/// </param>
	float GetAngleDegrees(Vector2 startPos, Vector2 endPos)
	{
		
	    Vector2 dif = endPos - startPos;
	    
		float dir = Mathf.Atan2(dif.y, dif.x);
	    
		float degree = dir * Mathf.Rad2Deg;
	    
		return degree;
	}
}
