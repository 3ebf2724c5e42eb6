using UnityEngine;

/// <summary>
/// Tilts the object based on touch coordinates; the touch doesn't have to be centered.
/// </summary>

public class TiltWindow : MonoBehaviour
{

    Transform mTrans;
    Quaternion mStart;
    Vector2 mRot = Vector2.zero;

    /// <summary>
    /// Maximum rotation in degrees.
    /// </summary>

    public Vector2 range = new Vector2(5f, 3f);

    /// <summary>
    /// Remember the starting rotation.
    /// </summary>

    void Start()
    {
        mTrans = transform;
        mStart = mTrans.localRotation;
    }

    /// <summary>
    /// Rotate the object based on the touch position within the screen.
    /// </summary>

    void Update()
    {
        // With no touch, or several, pos stays at zero, which maps to the corner (-1, -1).
        Vector3 pos = Vector3.zero;

        if (Input.touchCount == 1)
        {
            pos = Input.touches[0].position;
        }

        float halfWidth = Screen.width * 0.5f;
        float halfHeight = Screen.height * 0.5f;

        // Maps screen position to -1..1 around the centre; on a 1000-wide screen, x 750 gives 0.5.
        float x = Mathf.Clamp((pos.x - halfWidth) / halfWidth, -1f, 1f);
        float y = Mathf.Clamp((pos.y - halfHeight) / halfHeight, -1f, 1f);

        // Eases toward the target by about 5 per second instead of snapping.
        mRot = Vector2.Lerp(mRot, new Vector2(x, y), Time.deltaTime * 5f);

        // Vertical offset pitches, horizontal yaws, scaled by range degrees on top of the start
        // rotation.
        mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * range.y, mRot.x * range.x, 0f);
    }
}
