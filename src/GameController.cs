/*
 * Holds one static GameState shared by all code, not per instance.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
    public static GameState state;
}
