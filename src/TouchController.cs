using UnityEngine;

public class TouchController : MonoBehaviour
{
    // This class watch touches. Can rewrite  public void OnTuchBegan(),
    // public void OnTuchEnded() and OnOnTuchStayed() functions. 
    // Put this script to gui Texture of canvas gui virtual joystick.

    public static int curentTouch = 0; //currently tracking touch position
    /// <summary>
    /// Only ever reset to NOTHINGTOWATCH here; a subclass is expected to store a touch index from 0
    /// to 5.
    /// </summary>
    public int touch2Watch = NOTHINGTOWATCH;//NOTHINGTOWATCH - 64 string  and from 0...5 marked which one cuch we watch
    public static int NOTHINGTOWATCH = 64;
    public bool lerper = false;

    void Update()
    {
        if (Input.touches.Length <= 0)
        {
            //No touches
            touch2Watch = NOTHINGTOWATCH;
        }
        else
        {
            //find a touch
            for (int index = 0; index < Input.touchCount; index++)
            {
                // Static, so it holds the index of the touch being handled for whichever instance
                // ran last this frame.
                curentTouch = index;

                if (GetComponent<GUITexture>().HitTest(Input.GetTouch(index).position))// is touch within the GUI touch zone?
                {
                    if (Input.GetTouch(index).phase == TouchPhase.Began)    // if (the touch has began) end switch on/off on items/button
                    {
                        OnTuchBegan();
                    }

                    if (Input.GetTouch(index).phase == TouchPhase.Ended)
                    {
                        OnTouchEndedAnywhere();
                    }

                    if (Input.GetTouch(index).phase == TouchPhase.Moved)
                    {
                        OnTuchMovedAnywhere(); //have to call it in all cases because right justistic must know all other touches
                    }

                    if (Input.GetTouch(index).phase == TouchPhase.Stationary)
                    {
                        OnTuchStayedAnywhere();  //have to call it in all cases because right justistic must know all other touches
                    }
                }

                if (Input.GetTouch(index).phase == TouchPhase.Ended && !GetComponent<GUITexture>().HitTest(Input.GetTouch(index).position))
                {
                    OnTouchEndedAnywhere();  // touches ending outside the zone too, because right justistic must know all other touches
                }

                // While lerper is set the stayed callback fires once per touch every frame,
                // letting a subclass keep pulling the stick back.
                if (lerper)
                {
                    OnTuchStayedAnywhere();  // have to call it on all cases because right justistic must know all other touches
                }
            }

        }
    }

    public virtual void OnTuchBegan()                   // a finger tuch has touced the GUI
    {

    }

    public virtual void OnTouchEndedAnywhere()          //when wtch touce end
    {

    }

    public virtual void OnTuchMovedAnywhere()                  //when kwatch moved
    {

    }

    public virtual void OnTuchStayedAnywhere()                 // when watch stayed. have to do it becose using Lerp to pull back joystick after touch end
    {

    }


}
