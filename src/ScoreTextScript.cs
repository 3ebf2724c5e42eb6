    /*
     * Drifts the text upward one unit per second, fading it out, then destroys it.
     */
    using UnityEngine;
    
    public class ScoreTextScript : MonoBehaviour 
    {
	
	    private float startTime;

	    public float fadeTime = 1f;

	
	    void Start () 
	    {
		    startTime = Time.time;
	    }
	
	    void Update () 
	    {
			transform.Translate(0, Time.deltaTime * 1f, 0);
		    // With fadeTime 1, alpha is 0.5 after half a second and reaches 0 at one second.
		    float alpha = 1.0f - ((Time.time - startTime) / fadeTime);
			
		    GetComponent<TextMesh>().color = new Color(1f, 1f, 1f, alpha);

		    if (alpha <= 0)
			    Destroy(gameObject);
	    }
    }
