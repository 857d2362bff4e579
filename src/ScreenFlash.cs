/*
 * Runs a one-shot full-screen flash and then destroys itself. Start spawns a "fade_layer" prefab
 * sized to its camera's screen and tweens its alpha from 0 to FlashColor's alpha over FadeInTime.
 * onFadeIn applies the full color, raises OnFlashCovering, and fades back to 0 over FadeOutTime
 * after ShowTime. onFadeOut raises OnFlashEnded and destroys both the layer and this object.
 */
using UnityEngine;

public class ScreenFlash : MonoBehaviour {

    public event System.Action OnFlashCovering;
    public event System.Action OnFlashEnded;

    public float ShowTime;
    public Color FlashColor = new Color(1f, 1f, 1f, 1f);
    public float FadeInTime = 0.25f;
    public float FadeOutTime = 0.5f;


    // Use this for initialization
    void Start() {
        GameObject fadeObject = (GameObject)Object.Instantiate(Resources.Load("fade_layer"));
        tk2dCamera camera = tk2dCamera.CameraForLayer(fadeObject.layer);
        // Scaled to the camera's screen extents and placed 0.5 along z from the camera so the
        // layer fills the view.
        fadeObject.transform.localScale = new Vector3(camera.ScreenExtents.width, camera.ScreenExtents.height, 1f);
        fadeObject.transform.position = camera.transform.position + new Vector3(0f, 0f, 0.5f);
        Color color = FlashColor;
        // The layer starts fully transparent so the fade-in begins from nothing.
        color.a = 0f;
        mFadeObject = fadeObject.GetComponent<ColorMesh>();
        mFadeObject._color = color;
        mFadeObject.updateColors();
        // Each tween step calls setAlpha on this object, which passes the value to the mesh.
        iTween.ValueTo(gameObject, iTween.Hash("time", FadeInTime, "from", 0f, "to", FlashColor.a, "onupdate", "setAlpha",
            "easetype", iTween.EaseType.easeInSine, "oncomplete", "onFadeIn", "onCompleteTarget", gameObject));
    }

    void setAlpha(float alpha) {
        mFadeObject.setAlpha(alpha);
    }

    void onFadeIn() {
        // Reapplies the full color so the covered state exactly matches FlashColor before
        // listeners run.
        mFadeObject._color = FlashColor;
        mFadeObject.updateColors();
        if (OnFlashCovering != null) {
            OnFlashCovering();
        }
        // Set fade out
        iTween.ValueTo(gameObject, iTween.Hash("delay", ShowTime, "time", FadeOutTime, "from", FlashColor.a, "to", 0f, "onupdate", "setAlpha",
            "easetype", iTween.EaseType.easeOutSine, "oncomplete", "onFadeOut", "onCompleteTarget", gameObject));
    }

    void onFadeOut() {
        if (OnFlashEnded != null) {
            OnFlashEnded();
        }
        Object.Destroy(mFadeObject.gameObject);
        Object.Destroy(gameObject);
    }

    private ColorMesh mFadeObject;
}
