using UnityEngine;

/// <summary>
/// Marks a placed snare, which PlaceablePickup swaps for a Snare item.
/// </summary>
public class SnareController : MonoBehaviour {
}
