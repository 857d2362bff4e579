/*
 * Builds and drives one corner HUD per player slot. createHud parents a loaded "hud" prefab under
 * a camera-anchored container and records the weapon-display poses. Start and Update then call
 * initialize until PlayerManager has a player at the slot's index. Until then the HUD is scaled to
 * zero, the start message shows, and pressing Fire on that slot asks SpawnManager to insert a
 * player. Once bound, the HUD listens to the player's weapon, removal and ownership events and
 * mirrors weapon, scream, health and out-of-bounds state every frame; a removal event returns it
 * to the join state.
 */
using UnityEngine;

public class PlayerHud : MonoBehaviour {

    public GameObject _playerHud;
    public GameObject _startMessage;
    public PlayerArrow _playerArrow;
    public WeaponDisplay[] _weapons;
    public ProgressBar _healthBar;
    public tk2dClippedSprite _screamFull;
    public tk2dSprite _screamEmpty;
    public ParticleSystem _screamParticlesFull;
    public ParticleSystem _hpParticlesRegen;
    public tk2dSprite _faceSprite;
    public tk2dSprite _ownershipBadge;
    
    public float OwnershipBadgeMaxScale = 0.5f;
    public float HudScale = 1f;

    /// <summary>
    /// Slot index set by createHud, used both to look up the player and to read that slot's input.
    /// </summary>
    private int mIndex;
    private PlayerController mPlayer;
    private bool mInitialized;
    /// <summary>
    /// The shown and hidden poses are copied in createHud from weapon displays 0 and 1 as laid out
    /// in the prefab, then handed to every display in initialize.
    /// </summary>
    private Vector3 mVisiblePosition;
    private float mVisibleScale;
    private Vector3 mHiddenPosition;
    private float mHiddenScale;
    private Vector3 mOwnershipBadgeInitialPos;
    /// <summary>
    /// Set while the main player holds an ownership object and the badge has been shrunk; cleared
    /// in onOwnershipObjectCaught so the badge can shrink again for the next object.
    /// </summary>
    private PlayerOwnership mPlayerOwnershipObject;



    /// <summary>
    /// Indexes 0 to 3 pick a screen corner; right-hand slots get x padding -600 and upper slots y
    /// padding 300. Any other index keeps the anchor's default corner with zero padding.
    /// </summary>
    public static void createHud(tk2dCamera uiCamera, int index) {
        GameObject hudContainer = new GameObject();
        hudContainer.transform.parent = uiCamera.transform;
        // A local z of minus the camera's world z puts the container at world z 0 when the camera
        // is unrotated and unscaled.
        hudContainer.transform.localPosition = new Vector3(0f, 0f, -uiCamera.transform.position.z);

        tk2dCameraAnchor anchor = hudContainer.AddComponent<tk2dCameraAnchor>();
        Vector2 padding = Vector2.zero;
        switch (index) {
            case 0:
                anchor.AnchorPoint = tk2dBaseSprite.Anchor.LowerLeft;
                break;
            case 1:
                anchor.AnchorPoint = tk2dBaseSprite.Anchor.LowerRight;
                padding.x = -600;
                break;
            case 2:
                anchor.AnchorPoint = tk2dBaseSprite.Anchor.UpperLeft;
                padding.y = 300f;
                break;
            case 3:
                anchor.AnchorPoint = tk2dBaseSprite.Anchor.UpperRight;
                padding.x = -600f;
                padding.y = 300f;
                break;
        }
        anchor.AnchorOffsetPixels = padding;
        anchor.AnchorCamera = uiCamera.camera;
        // Applies the anchor at once so the container is already in place when the HUD is parented
        // under it.
        anchor.ForceUpdateTransform();

        GameObject hudObject = (GameObject)Object.Instantiate(Resources.Load("hud"));
        PlayerHud hud = hudObject.GetComponent<PlayerHud>();
        // These fields are written right after Instantiate, so they are set before this HUD's
        // Start runs later in the frame.
        hud.mIndex = index;
        // The prefab must have at least two weapon displays, because display 0 gives the visible
        // pose and display 1 the hidden one.
        hud.mVisiblePosition = hud._weapons[0].transform.localPosition;
        hud.mVisibleScale = hud._weapons[0].transform.localScale.x;
        hud.mHiddenPosition = hud._weapons[1].transform.localPosition;
        hud.mHiddenScale = hud._weapons[1].transform.localScale.x;
        hudObject.transform.parent = hudContainer.transform;
        hudObject.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// If initialize binds a player here, it starts animated show and hide tweens; the immediate
    /// calls below stop those tweens and snap to the final scales instead.
    /// </summary>
    void Start() {
        _screamParticlesFull.enableEmission = false;
		_hpParticlesRegen.enableEmission = false;
        _healthBar.setValue(1f);
        setScreamRecharge(0f);
        initialize();

        if (mPlayer == null) {
            hideHUD(true);
            showStartUI(true);
        } else {
            hideStartUI(true);
            showHUD(true);
        }
        
        // Read after initialize, which only rescales the badge, so this is the layout position
        // that the catch animation slides back to.
        mOwnershipBadgeInitialPos = _ownershipBadge.transform.localPosition;
    }


    /// <summary>
    /// Unsubscribes so the player's events no longer call into this destroyed HUD.
    /// </summary>
    void OnDestroy() {
        if (mPlayer != null) {
            mPlayer.OnWeaponsChanged -= onPlayerWeaponsChanged;
            mPlayer.OnRemoved -= onPlayerRemoved;
            mPlayer.onPlayerOwnershipObjectCaught -= onOwnershipObjectCaught;
        }
    }


    /// <summary>
    /// The player is bound only once: it is fetched by index, the badge is shown at full size only
    /// for the main player, events are subscribed and the face sprite is swapped. Weapon displays
    /// are refreshed on every call that has a player. mInitialized stays false while no player
    /// exists, so Update keeps retrying.
    /// </summary>
    void initialize() {
        if (mPlayer == null) {
            mPlayer = PlayerManager.getInstance().getPlayerAtIndex(mIndex);
            if (mPlayer != null) {
                if (mPlayer.isMainPlayer()) {
                    _ownershipBadge.transform.localScale = new Vector3(OwnershipBadgeMaxScale, OwnershipBadgeMaxScale, 1f);
                } else {
                    _ownershipBadge.transform.localScale = new Vector3(0f, 0f, 1f);
                }
                mPlayer.OnWeaponsChanged += onPlayerWeaponsChanged;
                mPlayer.OnRemoved += onPlayerRemoved;
                mPlayer.onPlayerOwnershipObjectCaught += onOwnershipObjectCaught;

                string currentFace = _faceSprite.GetCurrentSpriteDef().name;
                // The name is kept up to and including its last underscore, then the lowercase
                // player name is added: "face_x" (underscore at 4) gives "face_" plus e.g. "red".
                // With no underscore, LastIndexOf returns -1, the prefix is empty and the name
                // alone is used.
                _faceSprite.SetSprite(currentFace.Substring(0, currentFace.LastIndexOf("_") + 1) + mPlayer.getPlayerName().ToLower());

                hideStartUI(false);
                showHUD(false);
            }
        }

        if (mPlayer == null) {
            return;
        }

        // Each display gets the weapon at its own index and the shared poses; only display 0
        // starts at ratio 1, and the others start at 0.
        for (int i = _weapons.Length - 1; i >= 0; i--) {
            Weapon weapon = mPlayer.getWeapon(i);
            _weapons[i].setWeapon(weapon);
            _weapons[i].setRatio(i == 0 ? 1f : 0f);
            _weapons[i].VisiblePosition = mVisiblePosition;
            _weapons[i].VisibleScale = mVisibleScale;
            _weapons[i].HiddenPosition = mHiddenPosition;
            _weapons[i].HiddenScale = mHiddenScale;
        }

        mInitialized = true;
    }

    /// <summary>
    /// alpha is the clip height: 0 hides the full scream sprite, 1 shows all of it, and 0.5 clips
    /// its top edge halfway.
    /// </summary>
    void setScreamRecharge(float alpha) {
        _screamFull.clipTopRight = new Vector2(1f, alpha);
    }

    // Update is called once per frame
    void Update() {
        // While no player is bound, Fire on this slot requests a new player and logs the join, and
        // the rest of the frame is skipped.
        if (!mInitialized) {
            initialize();
        }
        if (!mInitialized) {
            if (InputManager.getInstance().getButton(mIndex, ButtonType.Fire)) {
                SpawnManager.getInstance().insertNewPlayer(mIndex);
				LogManager.getInstance().onPlayerJoined();
            }
            return;
        }

        // Every display advances its own animation; only the one holding the player's used weapon
        // is shown.
        foreach (WeaponDisplay w in _weapons) {
            w.update();
            if (mPlayer.getUsedWeapon() == w.getWeapon()) {
                w.show();
            } else {
                w.hide();
            }
        }

        // For example, 30 energy of 120 total gives a clip of 0.25; values outside 0..1 are
        // clamped.
        setScreamRecharge(Mathf.Clamp01(mPlayer.getScreamEnergy() / mPlayer.ScreamTotalEnergy));
        // Scream
        _screamParticlesFull.enableEmission = mPlayer.canScream();
		// Health
		float hpRatio = (float)Mathf.Max(0, mPlayer.getLife()) / (float)mPlayer.getStartLife();
		// Negative life is floored at 0 before dividing by start life, so 75 of 100 gives 0.75.
		// Regen particles emit only while this ratio is above the bar's previous target, which
		// must be read before setValue overwrites it.
		_hpParticlesRegen.enableEmission = hpRatio > _healthBar.getValue();
        _healthBar.setValue(hpRatio);
        _healthBar.update();

        // The arrow appears only after the player has been out of bounds for more than 1 unit of
        // time.
        if (mPlayer.getOutOfBoundsTime() > 1f) {
            _playerArrow.pointTo(mPlayer);
        } else {
            _playerArrow.hide();
        }

        GameObject playerOwnershipObj = mPlayer.getOwnershipObject();
        // Caching the component makes this run once per object: the badge shrinks to zero over
        // 0.25 s.
        if (mPlayer.isMainPlayer() && mPlayerOwnershipObject == null && playerOwnershipObj != null) {
            mPlayerOwnershipObject = playerOwnershipObj.GetComponent<PlayerOwnership>();
            iTween.Stop(_ownershipBadge.gameObject);
            iTween.ScaleTo(_ownershipBadge.gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.25f, "easetype", iTween.EaseType.easeInSine));
        }
    }


    void onOwnershipObjectCaught(PlayerController player, PlayerOwnership obj) {
        GameController gameController = GameController.getInstance();
        // The caught object is projected to screen space with the game camera, then back into
        // world space with the UI camera, so the badge starts where the object appeared. The badge
        // keeps its own z.
        Vector3 position = gameController._gameCamera.WorldToScreenPoint(obj.transform.position);
        Vector3 worldPosition = gameController._UICamera.ScreenToWorldPoint(position);
        worldPosition.z = _ownershipBadge.transform.position.z;
        _ownershipBadge.transform.position = worldPosition;
        mPlayerOwnershipObject = null;
        // Stops any shrink tween still running so it cannot fight the grow and move tweens.
        iTween.Stop(_ownershipBadge.gameObject);
        iTween.ScaleTo(_ownershipBadge.gameObject, iTween.Hash("scale", new Vector3(OwnershipBadgeMaxScale, OwnershipBadgeMaxScale, 1f), "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
        iTween.MoveTo(_ownershipBadge.gameObject, iTween.Hash("position", mOwnershipBadgeInitialPos, "speed", 10f, 
            "islocal", true, "easetype", iTween.EaseType.easeInOutExpo));
    }


    /// <summary>
    /// mPlayer is still set, so initialize skips binding and only refreshes the weapon displays
    /// from the player's new weapons.
    /// </summary>
    void onPlayerWeaponsChanged(PlayerController player) {
        mInitialized = false;
        initialize();
    }


    /// <summary>
    /// Clearing both fields sends Update back to the join path, and the next initialize fetches
    /// whatever player then sits at this index.
    /// </summary>
    void onPlayerRemoved(PlayerController player) {
        mPlayer = null;
        mInitialized = false;
        _screamParticlesFull.enableEmission = false;
		_hpParticlesRegen.enableEmission = false;
        hideHUD(false);
        showStartUI(false);
        _playerArrow.hide();
    }

    /// <summary>
    /// Each show and hide helper first stops any tween on its target, so an older tween cannot
    /// override the new scale. Show animations take 0.5 s and hide animations take 0.25 s.
    /// </summary>
    void showStartUI(bool immediate = false) {
        iTween.Stop(_startMessage);
        if (immediate) {
            _startMessage.transform.localScale = Vector3.one;
        } else {
            iTween.ScaleTo(_startMessage, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo));
        }
    }

    void hideStartUI(bool immediate = false) {
        iTween.Stop(_startMessage);
        Vector3 scale = new Vector3(0f, 0f, 1f);
        if (immediate) {
            _startMessage.transform.localScale = scale;
        } else {
            iTween.ScaleTo(_startMessage, scale, 0.25f);
        }
    }

    void showHUD(bool immediate = false) {
        iTween.Stop(_playerHud);
        // HudScale sets the HUD's shown size.
        Vector3 scale = new Vector3(HudScale, HudScale, 1f);
        if (immediate) {
            _playerHud.transform.localScale = scale;
        } else {
            iTween.ScaleTo(_playerHud, iTween.Hash("scale", scale, "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo));
        }
    }

    void hideHUD(bool immediate = false) {
        iTween.Stop(_playerHud);
        Vector3 scale = new Vector3(0f, 0f, 1f);
        if (immediate) {
            _playerHud.transform.localScale = scale;
        } else {
            iTween.ScaleTo(_playerHud, scale, 0.25f);
        }
    }
}
