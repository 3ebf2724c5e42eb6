/*
 * Shows a slider value on the attached Text as a rounded percentage.
 */
using UnityEngine;
using UnityEngine.UI;              

[RequireComponent(typeof(Text))]
public class ShowSliderValue : MonoBehaviour 
{

    public void UpdateLabel( float value )
    {
        Text textComponent = GetComponent<Text>();

        if( textComponent != null  )
        {
            // For example, 0.456 × 100 = 45.6, which rounds to 46%.
            textComponent.text = Mathf.RoundToInt( value * 100 ) + "%"; 
        }
    }

}
