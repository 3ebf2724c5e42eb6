using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// its a UI button script, places the noob at the player and activates it after its been pressed
/// </summary>
public class NoobSaibotRun : MonoBehaviour
{
	/// <summary>
	/// The fighter.
	/// </summary>
	public GameObject noob;
    
    /// <summary>
    /// The player.
    /// </summary>
    public GameObject player;

    /// <summary>
    /// The button.
    /// </summary>
    private Button button;
    
    /// <summary>
    /// The image button.
    /// </summary>
    private Image imgButton;
    
    /// <summary>
    /// The is button pressed.
    /// </summary>
    public bool isButtonPressed;

    /// <summary>
    /// Start this instance.
    /// </summary>
	private void Start()
	{
        this.button = GetComponent<Button>();
        this.imgButton = GetComponent<Image>();
	}

    /// <summary>
    /// Update this instance.
    /// </summary>
	private void Update()
	{
	}
	
	/// <summary>
	/// Raises the button pressed event.
	/// </summary>
	public void ButtonPressed()
	{
        // Hides and disables the button until the helper's end coroutine turns it back on.
        SetButtonVisibylity(false);
        // The helper is moved to the player's pose before activation so OnEnable and the first
        // Update run at the new place.
        this.noob.transform.position = player.transform.position;
        this.noob.transform.rotation = player.transform.rotation;
        this.noob.SetActive(true);    
	}

    /// <summary>
    /// Toggles both the Button and its Image, so a hidden button also stops taking clicks.
    /// </summary>
    public void SetButtonVisibylity(bool value)
    {
        this.button.enabled = value;
        this.imgButton.enabled = value;
    }
}
