using UnityEngine;

public class DoneLaserPlayerDetection : MonoBehaviour
{
    
    
    
    private GameObject player;
    private DoneLastPlayerSighting lastPlayerSighting;
    
    // Use this for initialization
    void Awake ()
    {
        // Setting up the references.
        player = GameObject.FindGameObjectWithTag ("Player");
        lastPlayerSighting = GameObject.FindGameObjectWithTag ("GameController").GetComponent<DoneLastPlayerSighting>();
    }
    
    
    /// <summary>
    /// While the renderer is disabled, the beam detects nothing, even with the player standing in
    /// it.
    /// </summary>
    void OnTriggerStay (Collider other)
    {
        // as long as the beam is active and the other collider is the player...
		if(renderer.enabled && other.gameObject == player)
        // ... set the last global sighting of the player the the player's current position.
            lastPlayerSighting.position = other.transform.position;
    }
}
