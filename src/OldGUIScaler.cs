/*
 * Scales this object once at Start so that its y scale grows with the screen's width-to-height
 * ratio.
 */
using UnityEngine;

public class OldGUIScaler : MonoBehaviour
{
    private Transform myTrans;
    private float widthHeightRatio;
    public Vector2 scaleOnRatio1 = new Vector2(0.1f, 0.1f);
    // Use this for initialization
    void Start()
    {
        myTrans = transform;
        SetScale();
    }
    void SetScale()
    {
        // A 1920 by 1080 screen gives about 1.78, so the default 0.1 becomes a y scale near 0.178.
        widthHeightRatio = (float)Screen.width / Screen.height;
        myTrans.localScale = new Vector3(scaleOnRatio1.x, widthHeightRatio * scaleOnRatio1.y, 1);
    }
}
