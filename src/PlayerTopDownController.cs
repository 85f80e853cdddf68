using UnityEngine;

/// <summary>
/// The top-down player's controller, looked up by HealthTopDown and enabled again on a reload.
/// </summary>
public class PlayerTopDownController : MonoBehaviour {
}
