using UnityEngine;

public class DoneLaserBlinking : MonoBehaviour
{
    public float onTime; // How long, in seconds, the laser will stay activated.
    public float offTime; // How long, in seconds, the laser will stay deactivated.
    
    /// <summary>
    /// Seconds since the last switch. Each toggle resets it, so with onTime 2 and offTime 1 the
    /// beam is on 2 s of every 3 s cycle.
    /// </summary>
    private float timer; // A timer to determine when to activate and deactivate.
    
    
    // Update is called once per frame
    void Update ()
    {
        // Update the timer.
        timer += Time.deltaTime;
        
        // If the beam is active and the timer exceeds the time the beam should be on...
        if(renderer.enabled && timer >= onTime)
        // ... switch the beam off.
            SwitchBeam ();
        
        // If the beam is inactive and the timer exceeds the time the beam should be off...
        if(!renderer.enabled && timer >= offTime)
        // ... switch the beam on.
            SwitchBeam ();
    }
    
    
    void SwitchBeam ()
    {
        // Reset the timer.
        timer = 0f;

        // The renderer's state is the beam's on/off flag; toggling it keeps on and off phases
        // alternating.
        renderer.enabled = !renderer.enabled;
        
        // change whether or not the beam is active and also its light.
        light.enabled = !light.enabled;
    }
}
