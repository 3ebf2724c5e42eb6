/*
 * Finds the object tagged KenJi once in Awake. Each frame, while its Action reports isAlive and
 * both CharacterControllers are enabled, physics ignores collisions between that object and this
 * one.
 */
using UnityEngine;

public class IgnoreCharacterControllers : MonoBehaviour 
{

    CharacterController thisCharacterController;
    CharacterController playerCharacterController;
    Action player;

    void Awake()
    {
        thisCharacterController = GetComponent<CharacterController>();
        GameObject p = GameObject.FindGameObjectWithTag(KeyTags.Base.KenJi);
        playerCharacterController = p.GetComponent<CharacterController>();
        player = p.GetComponent<Action>();
    }

	void Update () 
    {
        if(!player.isAlive)
            return;

        if (!thisCharacterController.enabled || !playerCharacterController.enabled)
            return;
        Physics.IgnoreCollision(thisCharacterController, playerCharacterController);
    }
}
