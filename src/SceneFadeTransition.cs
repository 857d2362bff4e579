using UnityEngine;

/// <summary>
/// Fades the screen to black with a ScreenFlash, then loads LevelToLoad.
/// </summary>
public class SceneFadeTransition : MonoBehaviour {

    public string LevelToLoad;

    void Start() {
        ScreenFlash flash = gameObject.AddComponent<ScreenFlash>();
        flash.FlashColor = Color.black;
        flash.OnFlashCovering += onCovering;
    }

    void onCovering() {
        Application.LoadLevel(LevelToLoad);
    }
}
