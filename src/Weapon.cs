using UnityEngine;

/// <summary>
/// What a weapon prefab carries. The player keeps it and the HUD shows it.
/// </summary>
public class Weapon : MonoBehaviour {
}
