using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Ability button that places the ereiki object at the player's hand and activates it; the button
/// stays hidden until Restore is called.
/// </summary>
public class PowerBall : MonoBehaviour
{
    /// <summary>
    /// The ereiki.
    /// </summary>
    public GameObject ereiki;

    /// <summary>
    /// The player hand.
    /// </summary>
    public GameObject playerHand;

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
    /// Awake this instance.
    /// </summary>
    private void Awake()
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
        SetButtonVisibylity(false);
        // Position and rotation are copied before SetActive so the object starts from the hand.
        this.ereiki.transform.position = playerHand.transform.position;
        this.ereiki.transform.rotation = playerHand.transform.rotation;
        this.ereiki.SetActive(true); 
	}

    /// <summary>
    /// Sets the button visibylity.
    /// </summary>
    /// <param name="value">If set to <c>true</c> value.</param>
    public void SetButtonVisibylity(bool value)
    {
        this.button.enabled = value;
        this.imgButton.enabled = value;
	}

    /// <summary>
    /// Restore by timer.
    /// </summary>
    public void Restore()
    {
        // Restore is not called here; whoever ends the ability must call it to bring the button
        // back.
        StartCoroutine(RestoreTimed());
    }

    /// <summary>
    /// this makes button work again..
    /// </summary>
    /// <returns></returns>
    IEnumerator RestoreTimed()
    {
        // Fixed cooldown: the button reappears 5 seconds after Restore, and calling Restore twice
        // starts two timers.
        yield return new WaitForSeconds(5f);
        SetButtonVisibylity(true);
    }
}
