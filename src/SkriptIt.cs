using UnityEngine;

/// <summary>
/// Skrip it.
/// </summary>
public class SkriptIt : MonoBehaviour
{
	/// <summary>
	/// The allow action.
	/// </summary>
	public bool allowAction;

	/// <summary>
	/// Allows the silent kill.
	/// </summary>
	public void AllowSilentKill()
	{
       // allowAction gates SilentKill's takedown; SilentKill clears it through RestoreValues when
       // the scene ends.
       this.allowAction = true;
	}
	
	/// <summary>
	/// Restores the values.
	/// </summary>
	internal void RestoreValues()
	{
		this.allowAction = false;
	}
}
