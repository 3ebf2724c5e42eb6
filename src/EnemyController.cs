/*
 * A basic enemy: it caches references on Awake (Aweker, then CashReference again and a direction
 * refresh) and runs the base Behavior every frame.
 */
using UnityEngine;

[RequireComponent(typeof(EnemyEye))]
[RequireComponent(typeof(RagdollHelper))]
[RequireComponent(typeof(AnimationInteraktListner))]
[RequireComponent(typeof(StairDismount))]
[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(EnemyHP))]
public class EnemyController : Enemies
{
    private void Awake()
    {
        Aweker();
        thisTransform = transform;
        CashReference();
        moveDirection = Direction();
    }
    private void Update()
    {
        Behavior();
    }
}
