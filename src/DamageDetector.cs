/*
 * This handles collisions for one enemy body part, and each collision is checked twice. EnemyHit
 * treats it as the enemy striking the player, and PlayerSetDamage treats it as the player striking
 * this enemy. Both mostly gate on an animation listener's rightValue and match the other
 * collider's tag against the attacker's activeBodyPart to pick the damage. Camera, player and
 * parent enemy components are looked up once in Awake and shared by every hit.
 */
using UnityEngine;

public class DamageDetector : MonoBehaviour
{
    public BodyPart bodyPart;

    public Animator an;

    private string hitedBodyPart;
    private Transform thisTransform;
    private Action playerAction;
    private Enemies enemyController;
    private CameraFX cam;
    private EnemyEye enemyAye;

    public bool isDebug;

    void Awake()
    {
        // Anything other than Head or Core maps to the leg hit tag.
        if (bodyPart == BodyPart.Head)
            hitedBodyPart = KeyTags.Enemy.HitHead;
        else if (bodyPart == BodyPart.Core)
            hitedBodyPart = KeyTags.Enemy.HitCore;
        else
            hitedBodyPart = KeyTags.Enemy.HitLeg;

        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraFX>();
        playerAction = GameObject.FindGameObjectWithTag(KeyTags.Base.KenJi).GetComponent<Action>();
        enemyController = gameObject.GetComponentInParent<Enemies>();
        enemyAye = gameObject.GetComponentInParent<EnemyEye>();
        thisTransform = transform;
    }

    void OnCollisionEnter(Collision c)
    {
        if (playerAction.isAlive == false)
            return;

        if (c.gameObject.tag == "Default")
            return;

        EnemyHit(c.gameObject.tag, enemyController.activeBodyPart, c);
        PlayerSetDamage(c.gameObject.tag, playerAction.activeBodyPart, c.gameObject, c);
    }

    public static float KineticEnergy(Rigidbody rb)
    {
        // This is kinetic energy ½mv²; for mass 2 and speed 3 it returns 0.5 × 2 × 9 = 9.
        return 0.5f * rb.mass * Mathf.Pow(rb.velocity.magnitude, 2);
    }

    void PlayerSetDamage(string tag, string activeBodyPart, GameObject otherObject, Collision other)
    {
        // EnergyHit is handled before the rightValue gate, so whatever animation is playing it
        // deals 25 damage with a 3 second pause, ragdolls the enemy and deactivates the hitting
        // object.
        if (tag == "EnergyHit")
        {
            playerAction.Hited(hitedBodyPart);
            enemyController.Harm();
            enemyController.ShowBlood(otherObject.transform);
            enemyController.GetDamage(25, 3, hitedBodyPart);
            enemyController.SetToRagdoll(otherObject);
            cam.Startshake(0.1f);
            AddForce(Physics.OverlapSphere(otherObject.transform.position, 0.5f), otherObject.transform.position);
            other.gameObject.SetActive(false);
        }

        if (!playerAction.animInteraktListner.rightValue)
            return;

        // Any collision that passes the gate makes an enemy that does not see the player call
        // ChooseSide, even if no attack case below matches.
        if (!enemyAye.iSee)
            enemyAye.ChooseSide();



        // Cases are tried in order and the first match returns: fist 5, foot 10, player head 15
        // and katana 25 damage, all with a 2 second movement pause.
        if (tag == KeyTags.Animator.Fist && activeBodyPart == "Fist")
        {
            PlayerHit(hitedBodyPart, 5, 2, otherObject.transform.position, gameObject);
            enemyController.Harm();
            return;
        }


        if (tag == KeyTags.Animator.Foot && activeBodyPart == "Foot")
        {
            PlayerHit(hitedBodyPart, 10, 2, otherObject.transform.position, gameObject);
            enemyController.Harm();
            return;
        }

        if (tag == "Player" && activeBodyPart == KeyTags.Base.Head)
        {
            IfDebug("HIT Head");
            enemyController.Harm();
            enemyController.ShowBlood(transform);
            PlayerHit(hitedBodyPart, 15, 2, otherObject.transform.position, gameObject);
            return;
        }


        if (tag == KeyTags.Base.Katana && activeBodyPart == KeyTags.Base.Katana)
        {
            IfDebug("HIT Katana");
            PlayerHit(hitedBodyPart, 25, 2, otherObject.transform.position, gameObject);
            cam.SetAkcent(otherObject.transform, 0.1f);
            return;
        }
    }

    /// <summary>
    /// This is the shared damage path: the player's hit reaction, blood at this part, damage to the
    /// enemy, a camera shake and an explosion push on bodies within 0.5 units of the hit point.
    /// </summary>
    private void PlayerHit(string bodyPart, float amountOfDamage, float pausaMovementTimer, Vector3 otherObjectPosition, GameObject go)
    {
        IfDebug("HIT");
        playerAction.Hited(bodyPart);
        enemyController.ShowBlood(go.transform);
        enemyController.GetDamage(amountOfDamage, pausaMovementTimer, bodyPart);
        cam.Startshake(0.1f);
        AddForce(Physics.OverlapSphere(otherObjectPosition, 0.5f), otherObjectPosition);
    }

    private void EnemyHit(string tag, string activeBodyPart, Collision other)
    {
        // The enemy's strikes only hurt while its animation listener reports rightValue; a Player
        // tag counts as a head hit and a Body tag as a core hit.
        if (!enemyController.animationInteraktListner.rightValue)
            return;

        if (tag == "Player")
        {
            if (activeBodyPart == "Foot")
            {
                Hit(10, KeyTags.Animator.HitHead);
                IfDebug("ногою в голову");
                return;
            }

            if (activeBodyPart == "Fist")
            {
                Hit(5, KeyTags.Animator.HitHead);
                IfDebug("рукою в голову");
                return;
            }
        }

        if (tag == KeyTags.Base.Body)
        {
            if (activeBodyPart == "Foot")
            {
                Hit(10, KeyTags.Animator.HitCore);
                IfDebug("ногою в торс");
                return;
            }


            if (activeBodyPart == "Fist")
            {
                Hit(5, KeyTags.Animator.HitCore);
                IfDebug("кулаком в торс");
                return;
            }
        }
    }

    private void Hit(float damage, string bodyPartTag)
    {
        // Clearing activeBodyPart stops later collisions from matching Foot or Fist in EnemyHit
        // until it is set again, so one strike deals damage once.
        enemyController.activeBodyPart = string.Empty;
        playerAction.GetDamage(damage, bodyPartTag, thisTransform);
        cam.Startshake(0.1f);
    }

    bool IsJunkTag(string s)
    {
        if (s == "Untagged")
            return true;
        else
            return false;
    }


    void AddForce(Collider[] colliders, Vector3 v)
    {
        foreach (Collider coll in colliders)
        {
            // Each collider with a rigidbody gets force 2000 from point v, fading to nothing at
            // radius 3.
            if (coll && coll.rigidbody)
                coll.rigidbody.AddExplosionForce(2000, v, 3);
        }
    }

    void IfDebug(string message)
    {
        if (isDebug)
            Debug.Log(message);
    }
}
