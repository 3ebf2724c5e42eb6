/*
 * Exposes a single public EnemyStateEnum field and has no behavior.
 */
using UnityEngine;

public class PlayerState : MonoBehaviour
{
    public EnemyStateEnum state;
}
