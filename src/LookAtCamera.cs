using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    Transform camTransform;
    Transform thisTransform;
    // Use this for initialization
    void Start()
    {
        camTransform = Camera.main.transform;
        thisTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        thisTransform.rotation = LookAtMe(camTransform);
    }
    /// <summary>
    /// Returns the camera's rotation so the object stays parallel to the screen rather than aimed
    /// at the camera's position.
    /// </summary>
    Quaternion LookAtMe(Transform target)
    {
        return camTransform.rotation;
    }
}
