using UnityEngine;
using System.Collections;

/// <summary>
/// This creates noobs and set damage on them.
/// </summary>
public class NoobController : MonoBehaviour
{
	/// <summary>
	/// The this transform.
	/// </summary>
	private Transform thisTransform;
	
	/// <summary>
	/// The character controller.
	/// </summary>
	private CharacterController characterController;
    
    /// <summary>
    /// The noob anim.
    /// </summary>
    private Animator anim;

    /// <summary>
    /// The leg transform.
    /// </summary>
    public Transform legTransform;
    
    /// <summary>
    /// The particle smoke.
    /// </summary>
    public GameObject particleSmoke;
    
    /// <summary>
    /// The fighter.
    /// </summary>
    public NoobSaibotRun button;
    
    /// <summary>
    /// How much damage noob causes.
    /// </summary>
    public float setDamage = 25f;
    
    /// <summary>
    /// How long noob is alive..
    /// </summary>
    public float shadowAliveTime = 5f;
	
	/// <summary>
	/// The timer.
	/// </summary>
	private float timer;
	
	/// <summary>
	/// Is ending.
	/// </summary>
	private bool isEnding;
			
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		this.isEnding = false;
		this.thisTransform = transform;
		this.characterController = GetComponent<CharacterController>();
        this.anim = GetComponent<Animator>();
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		this.RightZ();	
		this.Gravity();
		this.LifeCycle();
	}
	
	/// <summary>
	/// Lifes the cycle.
	/// </summary>
	private void LifeCycle()
	{
		// The timer is set in OnEnable, so each activation lives shadowAliveTime seconds; isEnding
		// stops the end coroutine being started again on later frames.
		if(!this.isEnding && this.timer < Time.time)
		{
			this.isEnding = true;
			StartCoroutine(LayedOnTheGround());
		}
	}
	   
	/// <summary>
	/// Rights the z.
	/// </summary>
	private void RightZ()
	{
		// Keeps the helper on the play plane by forcing its z to Values.layerZ every frame,
		// whatever movement or physics did.
		Vector3 rightZ = this.thisTransform.position;
		rightZ.z = Values.layerZ;
		this.thisTransform.position = rightZ;
	}
	
	/// <summary>
	/// Gravity this instance.
	/// </summary>
	private void Gravity()
	{
		// Gravity is applied as a fixed displacement of 9.81 * deltaTime per frame, not an
		// accumulating velocity; at 60 fps that is about 0.16 units down per frame.
		if(!this.characterController.isGrounded)
		{
			Vector3 gravity = Vector3.zero;
			gravity.y -= 9.81f * Time.deltaTime;
			this.characterController.Move(gravity);
		}
	}

    /// <summary>
    /// Determines whether this instance noob controller trigger the stay.
    /// </summary>
    /// <param name="c">The other.</param>
	private void OnTriggerStay(Collider c)
    {
        // Only tagged enemies feed the animator; the distance drives the "Distance" float, and
        // "EnemyIsNear" is only ever set true here.
        if (c.tag == KeyTags.Enemy.IsEnemy)
        {
            Debug.Log("Noob: I see you");
            float distance = Vector3.Distance(thisTransform.position, c.transform.position);
            anim.SetBool("EnemyIsNear", true);
            anim.SetFloat("Distance", distance);
        }
    }

    /// <summary>
    /// Hit by this instance.
    /// </summary>
	public void HitPush()
    {
        // Hits at most one enemy: the loop breaks after the first "Body" collider within 1.5 units
        // of the leg whose parents carry Enemies.
        Collider[] c = Physics.OverlapSphere(this.legTransform.position, 1.5f);
        foreach (Collider col in c)
        {
            // Any exception from a single collider is swallowed so the rest of the overlap list is
            // still checked.
            try
            {
                if (col.tag == "Body")
                {
                    Enemies enemy = col.gameObject.GetComponentInParent<Enemies>();
                    if (enemy != null)
                    {
                        enemy.GetDamage(this.setDamage);
                        enemy.SetToRagdoll(col.gameObject);
                        break;
                    }
                }
            }
            catch { }
        }
    }
	
	/// <summary>
	/// Layeds the on the ground.
	/// </summary>
	/// <returns>
	/// The on the ground.
	/// </returns>
	public IEnumerator LayedOnTheGround()
	{
		// Smoke is hidden first and the object is disabled one fixed step later, after the button
		// has been handed back to the player.
		this.particleSmoke.SetActive(false);
		yield return new WaitForFixedUpdate();
        this.button.isButtonPressed = false;
        this.button.SetButtonVisibylity(true);
		this.gameObject.SetActive(false);
	}

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    private void OnEnable()
	{
		this.particleSmoke.SetActive(true);
		// Restarts the lifetime on every enable; Time.time + 5 gives a helper activated at 12 s an
		// end at 17 s.
		this.timer = Time.time + this.shadowAliveTime;
		this.isEnding = false;
	}
}
