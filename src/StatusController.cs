using UnityEngine;

/// <summary>
/// Adds nothing to ControllerBase; it gives the status scene its own controller type.
/// </summary>
public class StatusController : ControllerBase {
	public StatusController() {
	}
}
