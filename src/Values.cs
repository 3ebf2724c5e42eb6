/*
 * These are shared static values: SwitchLayer writes layerZ, and interactDistance defaults to 1.
 */
using UnityEngine;

public class Values : MonoBehaviour
{
    public static float layerZ;
    public static float interactDistance = 1.0f;
}
