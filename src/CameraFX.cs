/*
 * Moves and turns a camera after each frame's updates. While a shake timer runs, it jitters the
 * position and eases the field of view toward zoom. Otherwise it eases the view back and follows
 * forCamera. An accent timer set by SetAkcent turns the camera toward a chosen target with time
 * slowed; when no accent runs, it turns toward look. Both timers drop by deltaTime times
 * decreaseFactor.
 */
using UnityEngine;

public class CameraFX : MonoBehaviour {

    [Range(-1, -10)]
    public float zDistance = -4;
   
    Transform camTransform;
    Quaternion startRotation;
    public Transform forCamera;
    public Transform look;
    public float shake;
    public float shakeAmount = 0.7f;
    public float akcentTimer, decreaseFactor = 1;
    public float zoom = 50, speed = 3, rangeErrorPosition = 1, rangeErrorAngle = 1;

    float startFoV;
    Camera cam;
    Transform akcentTarget;
    float startRotationY;
    float zChanged;
    Vector3 originalPos;
    public bool b;
    Vector3 directionToTarget;
    void Awake()
    {
        startRotationY = transform.rotation.y;
        startRotation = transform.rotation;
        startFoV = camera.fieldOfView;
        cam = GetComponent<Camera>();
        camTransform = GetComponent<Transform>();
        zChanged = Values.layerZ + zDistance;
    }

    void LateUpdate()
    {
        ShakeHandler();
        AkcentHandler();
    }

    private void AkcentHandler()
    {
        if (akcentTimer > 0)
        {
            camTransform.rotation = LookAtMe(akcentTarget);
            akcentTimer -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            // This runs every frame outside an accent, so it overwrites any timeScale set
            // elsewhere and undoes SetAkcent's 0.2 once the timer ends.
            Time.timeScale = 1;
            akcentTimer = 0;
            camTransform.rotation = LookAtMe(look);
        }
    }

    private bool IsNeedChangeAngle(Transform target)
    {
        return (camTransform.rotation.x >= directionToTarget.x - rangeErrorAngle && camTransform.rotation.x <= directionToTarget.x + rangeErrorAngle
            && camTransform.rotation.y >= directionToTarget.y - rangeErrorAngle && camTransform.rotation.y <= directionToTarget.y + rangeErrorAngle);
    }

    private void ShakeHandler()
    {
        if (shake > 0)
        {
            Shake();
        }
        else
        {
            shake = 0.0f;
            // Eases back only while the view is more than 2 below the start value; for example,
            // with start 60 after zooming to 50, easing stops at about 58.
            if (cam.fieldOfView < startFoV - 2)
            {
                cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, startFoV, speed * Time.deltaTime);
            }
            FollowPlayer();
        }
    }

    void Shake()
    {
        // Offsets come from the position saved by Startshake, not the last jittered one, so the
        // jitter stays within shakeAmount of that point.
        camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
        cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, zoom, speed * Time.deltaTime);
        shake -= Time.deltaTime * decreaseFactor;
    }

    void FollowPlayer()
    {
        // Dead zone: the camera does not move while x and y are both within rangeErrorPosition of
        // forCamera; z is not checked.
        if (camTransform.position.x >= forCamera.position.x - rangeErrorPosition && camTransform.position.x <= forCamera.position.x + rangeErrorPosition
            && camTransform.position.y >= forCamera.position.y - rangeErrorPosition && camTransform.position.y <= forCamera.position.y + rangeErrorPosition)
        {
            return;
        }
        else
        {
            SmoothTransition();
            return;
        }
    }

    private void SmoothTransition()
    {
        Vector3 newPos = forCamera.position;
        newPos.x = forCamera.position.x;
        newPos.y = forCamera.position.y;
        newPos.z = Values.layerZ + zDistance;
        // Covers deltaTime*speed of the remaining gap per frame; at speed 3 and 60 fps that is 5%,
        // so the approach slows near the target.
        camTransform.position = Vector3.Lerp(camTransform.position, newPos, Time.deltaTime * speed);
    }

    internal void SetAkcent(Transform trans, float timeAkcent)
    {
        // The accent timer falls by the scaled Time.deltaTime, so with timeScale 0.2 a 2-second
        // accent lasts about 10 real seconds when decreaseFactor is 1.
        Time.timeScale = .2f;
        akcentTimer = timeAkcent;
        akcentTarget = trans;
    }

    internal void Startshake(float amount)
    {
        originalPos = camTransform.localPosition;
        shake = amount;
    }

    Quaternion LookAtMe(Transform target)
    {
        directionToTarget = target.position - transform.position;
        return Quaternion.Lerp(camTransform.rotation, Quaternion.LookRotation(directionToTarget, Vector3.up), 10 * Time.deltaTime);
    }
    Quaternion LookAtMe(Quaternion startRotation)
    {
        return Quaternion.Lerp(camTransform.rotation, startRotation, 10 * Time.deltaTime);
    }

    internal void ChangeFov(float targetDistance)
    {
        // Moves zDistance toward targetDistance by a deltaTime fraction per call, so it must be
        // called every frame to get close.
        zDistance = Mathf.Lerp(zDistance, targetDistance, Time.deltaTime);
    }

    public void ChangeRotationAngle(MoveDirection dir)
    {
    }
}
