using UnityEngine;

public class DoneCCTVPlayerDetection : MonoBehaviour
{
    
    
    
    private GameObject player;
    private DoneLastPlayerSighting lastPlayerSighting;
    
    // Use this for initialization
    void Awake ()
    {
        // Setting up the references.
        player = GameObject.FindGameObjectWithTag ("Player");
        // Without a GameController-tagged object this line throws in Awake.
        lastPlayerSighting = GameObject.FindGameObjectWithTag ("GameController").GetComponent<DoneLastPlayerSighting>();
    }
    
    
    /// <summary>
    /// Runs every physics step while the player is inside. The raycast reports only the first
    /// collider hit, so anything between camera and player blocks the sighting.
    /// </summary>
    void OnTriggerStay (Collider other)
    {
        // If the player has entered the trigger sphere...
        if(other.gameObject == player)
        {
            // Create a vector from the camera to the player.
            Vector3 direction = player.transform.position - transform.position;
            
            // Create a RaycastHit variable to store information about what was hit by the ray.
            RaycastHit hit;
            
            // Perform the raycast and if it hits something...
            if(Physics.Raycast (transform.position, direction, out hit))
            {
                // ... and if the raycast hits the player...
                if(hit.collider.gameObject == player)
                {
                    // Set the last global sighting is the players current position.
                    lastPlayerSighting.position = player.transform.position;
                }
            }
        }
    }
}
