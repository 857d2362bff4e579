using UnityEngine;

/// <summary>
/// Where players appear when a level starts. SpawnManager picks the one whose id it holds.
/// </summary>
public class PlayerSpawn : MonoBehaviour {

    public string _spawnId;
    // Players face this side and line up behind it.
    public float _enterSide = 1f;
    public PlayerController.AnimationType _playerEnterAnim;
    public PlayerController.AnimationType _playerEnterKeyAnim;
}
