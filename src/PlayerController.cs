using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One player: index, character, life, weapons and scream energy. SpawnManager sets it up after
/// instantiating the player prefab; PlayerManager finds it in the scene.
/// </summary>
public class PlayerController : MonoBehaviour {

    public enum AnimationType { Respawn }

    public event System.Action<PlayerController> OnWeaponsChanged;
    public event System.Action<PlayerController> OnRemoved;
    public event System.Action<PlayerController> OnPlayerLoggedOut;
    public event System.Action<PlayerController, PlayerOwnership> onPlayerOwnershipObjectCaught;

    // Seconds of charge that a scream needs.
    public float ScreamTotalEnergy = 5f;

    private int mPlayerIndex;
    private PlayerManager.PlayerCharacterType mCharacterType;
    private int mLife;
    private int mStartLife;
    private readonly List<Weapon> mWeapons = new List<Weapon>();
    private int mUsedWeaponSlot;
    private AnimationType mEnterAnimation;
    private AnimationType mEnterKeyAnimation;
    private float mScreamEnergy;
    private float mOutOfBoundsTime;


    void Update() {
        mScreamEnergy = Mathf.Min(ScreamTotalEnergy, mScreamEnergy + Time.deltaTime);

        // Out of bounds while outside the game camera's view.
        Camera gameCamera = GameController.getInstance()._gameCamera;
        Vector3 screen = gameCamera.WorldToScreenPoint(transform.position);
        if (screen.x < 0f || screen.y < 0f || screen.x > gameCamera.pixelWidth || screen.y > gameCamera.pixelHeight) {
            mOutOfBoundsTime += Time.deltaTime;
        } else {
            mOutOfBoundsTime = 0f;
        }

        if (InputManager.getInstance().getButtonDown(mPlayerIndex, ButtonType.Logout)) {
            if (OnPlayerLoggedOut != null) {
                OnPlayerLoggedOut(this);
            }
            Destroy(gameObject);
        }
    }

    void OnDestroy() {
        if (OnRemoved != null) {
            OnRemoved(this);
        }
    }

    public void setPlayerIndex(int index) {
        mPlayerIndex = index;
    }

    public int getPlayerIndex() {
        return mPlayerIndex;
    }

    public bool isMainPlayer() {
        return PlayerManager.getInstance().getMainPlayer() == this;
    }

    public void setPlayerCharacterType(PlayerManager.PlayerCharacterType type) {
        mCharacterType = type;
    }

    // The character type's name, e.g. "Red".
    public string getPlayerName() {
        return mCharacterType.ToString();
    }

    public void setLife(int life) {
        mLife = life;
    }

    public int getLife() {
        return mLife;
    }

    public void setStartLife(int life) {
        mStartLife = life;
    }

    public int getStartLife() {
        return mStartLife;
    }

    /// <summary>
    /// Instantiates the weapon prefabs under the player and keeps their Weapon components.
    /// </summary>
    public void setWeapons(GameObject[] prefabs) {
        mWeapons.Clear();
        foreach (GameObject prefab in prefabs) {
            GameObject weapon = (GameObject)Instantiate(prefab);
            weapon.transform.parent = transform;
            weapon.transform.localPosition = Vector3.zero;
            mWeapons.Add(weapon.GetComponent<Weapon>());
        }
        if (OnWeaponsChanged != null) {
            OnWeaponsChanged(this);
        }
    }

    // Null past the last weapon.
    public Weapon getWeapon(int slot) {
        return slot >= 0 && slot < mWeapons.Count ? mWeapons[slot] : null;
    }

    public Weapon getUsedWeapon() {
        return getWeapon(mUsedWeaponSlot);
    }

    public void setUsedWeaponSlot(int slot) {
        mUsedWeaponSlot = slot;
    }

    public int getUsedWeaponSlot() {
        return mUsedWeaponSlot;
    }

    public void setEnterAnimation(AnimationType animation, AnimationType keyAnimation) {
        mEnterAnimation = animation;
        mEnterKeyAnimation = keyAnimation;
    }

    // The sign of the x scale gives the side the player faces.
    public void setFacingSide(float side) {
        Vector3 scale = transform.localScale;
        scale.x = Mathf.Abs(scale.x) * Mathf.Sign(side);
        transform.localScale = scale;
    }

    public float getScreamEnergy() {
        return mScreamEnergy;
    }

    public bool canScream() {
        return mScreamEnergy >= ScreamTotalEnergy && PlayerManager.getInstance().hasAbility(PlayerManager.AbilityType.Scream);
    }

    public float getOutOfBoundsTime() {
        return mOutOfBoundsTime;
    }

    /// <summary>
    /// The main player owns the ownership object that lies in the level; other players own none.
    /// </summary>
    public GameObject getOwnershipObject() {
        if (!isMainPlayer()) {
            return null;
        }
        PlayerOwnership[] objects = FindObjectsOfType<PlayerOwnership>();
        return objects.Length > 0 ? objects[0].gameObject : null;
    }

    public void catchOwnershipObject(PlayerOwnership obj) {
        if (onPlayerOwnershipObjectCaught != null) {
            onPlayerOwnershipObjectCaught(this, obj);
        }
    }
}
