using UnityEngine;

public class DoneKeyPickup : MonoBehaviour
{
    public AudioClip keyGrab; // The audioclip to play when the player collects the key.
    
    private GameObject player; // Reference to the player.
    private DonePlayerInventory playerInventory; // Reference to the player's inventory.
    
    // Use this for initialization
    void Awake ()
    {
        // Set up the references.
        player = GameObject.FindGameObjectWithTag ("Player");
        // Without a Player-tagged object this line throws in Awake.
        playerInventory = player.GetComponent<DonePlayerInventory> ();
    }
    
    
    /// <summary>
    /// PlayClipAtPoint uses its own temporary audio source, so the sound keeps playing after this
    /// key is destroyed below.
    /// </summary>
    void OnTriggerEnter (Collider other)
    {
        // If the colliding gameobject is the player...
        if(other.gameObject == player)
        {
            // ... play the key collection audioclip at the key's position.
            AudioSource.PlayClipAtPoint(keyGrab, transform.position);
            
            // The playerInventory has the key.
            playerInventory.hasKey = true;
            
            // Destroy the key game object.
            Destroy (gameObject);
        }
    }
}
