/*
 * Gives an enemy sight of the player. A caller passes colliders from an overlap sphere around
 * eyesTransform, and OnEyeStay decides by distance or by a raycast whether the player is seen.
 * Each sighting stamps lastSowPlayer two seconds ahead, so OnEyeExit reports that the player is
 * lost only after that. OtherEnemyNeear finds a neighbouring enemy in the same colliders, and
 * ChooseSide turns the body to face the player. Start must run first to find the player and place
 * the eyes.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class EnemyEye : MonoBehaviour
{
    [HideInInspector]
    Transform thisEnemyTransform;
    [HideInInspector]
    public Transform player;
    [HideInInspector]
    public Transform otherEnemy;
    public Transform eyesTransform;
    public float radius = 3;
    public float eyesAltitude = 1.62f;
    public float lastSowPlayer;
    public bool iSee;
    RaycastHit hit;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag(KeyTags.Base.KenJi).GetComponent<Transform>();
        thisEnemyTransform = GetComponent<Transform>();
        CalculatePosition();
    }
    void CalculatePosition()
    {
        Vector3 v = eyesTransform.localPosition;
        // Places the eyes radius - 0.35 along local z; radius 3 gives 2.65.
        v.z = radius - 0.35f;
        eyesTransform.localPosition = v;
    }

    public bool OnEyeStay(Collider[] cols)
    {
        if (cols.Length > 0)
        {
            foreach (var c in cols)
            {
                // Being within interactDistance counts as seen with no line-of-sight test;
                // otherwise a ray from 1.8 above the enemy to 1.5 above the collider must first
                // hit an object tagged KenJi.
                if (c.tag == KeyTags.Base.KenJi || c.tag == KeyTags.Base.Player)
                {
                    if (Distance() < Values.interactDistance)
                    {
                        Debug.DrawLine(GetPosition(thisEnemyTransform.position), c.transform.position);
                        lastSowPlayer = Time.time + 2;
                        iSee = true;
                        Debug.Log("ENEMY: I see player :-|     [byDistance()]");
                        ChooseSide();

                        return iSee;

                    }

                    Vector3 a = thisEnemyTransform.position + new Vector3(0, 1.8f, 0);

                    Vector3 b = c.transform.position + new Vector3(0, 1.5f, 0);
                    Vector3 dir = b - a;
                    if (Physics.Raycast(a, dir, out hit))
                    {

                        if (hit.collider.gameObject.tag == KeyTags.Base.KenJi)
                        {
                            Debug.DrawLine(a, b);
                            lastSowPlayer = Time.time + 2;
                            iSee = true;
                            Debug.Log("ENEMY: I see player :-|     [byRay]");
                            return iSee;
                        }

                    }

                }
            }
        }

        return false;

    }
    public bool OtherEnemyNeear(Collider[] cols)
    {

        if (cols.Length > 0)
        {

            foreach (var c in cols)
            {
                // Skips colliders that share this object's parent; the first remaining collider
                // tagged as an enemy is stored in otherEnemy.
                if (c.gameObject.transform.parent == transform.parent)
                {
                    continue;
                }
                if (c.tag == KeyTags.Enemy.IsEnemy)
                {
                    otherEnemy = c.gameObject.transform;
                    return true;
                }
            }
        }

        return false;
    }
    public float Distance()
    {
        return Vector3.Distance(thisEnemyTransform.position, player.position);
    }
    public void ChooseSide()
    {
        // Turns only the yaw to face the player; pitch and roll are kept.
        Quaternion rotationOfPlayer = Quaternion.LookRotation(player.position - thisEnemyTransform.position, Vector3.up);
        Quaternion memoryRotation = thisEnemyTransform.rotation;
        Vector3 memoryEuler = memoryRotation.eulerAngles;
        memoryEuler.y = rotationOfPlayer.eulerAngles.y;
        thisEnemyTransform.eulerAngles = memoryEuler;
    }
    public bool OnEyeExit()
    {
        // False while within two seconds of the last sighting.
        if (lastSowPlayer > Time.time)
        {
            return false;
        }
        return true;
    }
    Vector3 GetPosition(Vector3 point)
    {
        Vector3 temp = point;
        temp.y += eyesAltitude;
        return temp;
    }
}
