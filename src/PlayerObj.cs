using UnityEngine;

/// <summary>
/// Marks a body that has already paid its fare.
/// </summary>
public class PlayerObj : MonoBehaviour {
}
