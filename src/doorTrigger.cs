using UnityEngine;

/// <summary>
/// The camera mover that a directionSwitcherTrigger holds.
/// </summary>
public class doorTrigger : MonoBehaviour {
}
