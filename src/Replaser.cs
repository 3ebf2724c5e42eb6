/*
 * Swaps an enemy for a ragdoll copy: the brawler is hidden, the doll takes its position, rotation
 * and scale and is shown, the brawler's EnemyEye is disabled, and the doll's head transform is
 * returned.
 */
using UnityEngine;

public class Replaser : MonoBehaviour
{
    public GameObject doll;
    public GameObject brawlwer;
    public GameObject dollHead;
    public Transform ReplaceToRagDoll()
    {
        // A reference to the brawler's Transform, not a copy; its values can still be read after
        // the brawler is deactivated.
        Transform memoryPosition = brawlwer.transform;
        brawlwer.gameObject.SetActive(false);

        doll.transform.position = memoryPosition.position;
        doll.transform.rotation = memoryPosition.rotation;
        doll.transform.localScale = memoryPosition.localScale;

        doll.SetActive(true);
        SwitchOffEyes();
        return dollHead.transform;
    }
    void SwitchOffEyes()
    {
        brawlwer.GetComponent<EnemyEye>().enabled = false;
    }
}
