using UnityEngine;

/// <summary>
/// Sets the active state of the targets on awake.
/// </summary>
public class ActivateOnAwake : MonoBehaviour
{
	/// <summary>
	/// The targets.
	/// </summary>
	[SerializeField]
	private GameObject[] targets;
	
	/// <summary>
	/// The status.
	/// </summary>
	[SerializeField]
	private bool status = true;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake ()
	{
		// Runs once, before Start; targets must be assigned and hold no null entry, or this
		// throws.
		foreach (GameObject target in targets) {
			target.SetActive(status);
		}
	}
}
