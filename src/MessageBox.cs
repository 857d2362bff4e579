/*
 * Builds a modal popup from the "MessageBox" prefab and parents it to the camera for its layer,
 * showing text and a row of buttons. Callers run Create, then AddButton any number of times, then
 * Show, which lays out the buttons, scales the box in with iTween and fades in a dark layer behind
 * it. A click, a mapped key press or the back action records the chosen index and calls leave,
 * which animates the box out. Only when the fade-out completes does onEnd run the chosen callback
 * and destroy both objects. A single wait dialog is shared through a static field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Message Box
/// Has an animation
/// </summary>
public class MessageBox : MonoBehaviour {

    // UI
    public AudioClip _popupSound;
    public ColorMesh _background;
    public float _bottomOffset = 0.1f;
    public tk2dTextMesh _text;

    // Internal
    string mActionName = "action_move";
    ColorMesh mFadeObject;
    /// <summary>
    /// Pairs a button object with its callback and an input ButtonType code; a code of -1 means the
    /// button reacts only to clicks.
    /// </summary>
    class ButtonInfo {
        public GameObject obj;
        public Action callback;
        public int buttonType;
        public ButtonInfo(GameObject obj, Action callback, int buttonType) {
            this.obj = obj;
            this.callback = callback;
            this.buttonType = buttonType;
        }
    }
    readonly List<ButtonInfo> mButtons = new List<ButtonInfo>();
    /// <summary>
    /// Index into mButtons of the chosen button, or -1 when the box closes through the back action
    /// and no callback should run.
    /// </summary>
    int mButtonIndex = -1;



    //// Wait dialog

    // Alone waiting dialog
    static MessageBox mWaitDialog = null;



    //// Methods

    public static MessageBox Create(string text) {

        // Instantiate
        GameObject dialog_obj = (GameObject)Instantiate(Resources.Load("MessageBox"));
        MessageBox dialog = dialog_obj.GetComponent<MessageBox>();

        // To camera
        dialog_obj.transform.parent = tk2dCamera.CameraForLayer(dialog_obj.layer).camera.transform;
        dialog_obj.transform.localPosition = new Vector3(0, 0, 5);

        // Message
        dialog._text.text = text;
        dialog._text.Commit();

        return dialog;
    }

    public static void ShowWaitDialog()
    {
        // Hiding first means only one wait dialog is referenced: an earlier one is sent through
        // leave before the new one is created.
        HideWaitDialog(); // if already exists, hide it

        mWaitDialog = Create(LanguageManager.getInstance().getText("wait_dialog_text"));
        mWaitDialog.Show();
    }

    public static void HideWaitDialog()
    {
        if (mWaitDialog != null)
        {
            mWaitDialog.leave();
            mWaitDialog = null;
        }
    }

    void OnDestroy() {
        // Removes the back handler and stops tweens even when the box is destroyed without going
        // through leave.
        BackManager.RemoveTarget(OnBackPressed);
        iTween.Stop(gameObject);
    }

    public void AddButton(string text, Action callback, int buttonType = -1) {
        GameObject btn = (GameObject)Instantiate(Resources.Load("StretchableButton"));
        StretchableButton script = btn.GetComponent<StretchableButton>();
        script.setText(text);
        AddButton(btn, callback, buttonType);
    }

    public void AddButton(GameObject btn, Action callback, int buttonType = -1) {
        // The object's name stores its index in mButtons, and OnButtonPress parses it back with
        // int.Parse, so renaming the button later would break the lookup.
        btn.name = mButtons.Count.ToString();

        btn.transform.parent = transform;
        btn.transform.localScale = Vector3.one;
        btn.GetComponent<tk2dUIItem>().OnClickUIItem += OnButtonPress;

        ButtonInfo info = new ButtonInfo(btn, callback, buttonType);
        mButtons.Add(info);
    }

    public void Show() {
        transform.localScale = Vector3.zero;

        // Set buttons
        float panelWidth = _background.transform.localScale.x * 0.8f;
        float buttonWidth = panelWidth / mButtons.Count;
        // Starts at the centre of the leftmost slot so the row is centred. For example, 3 buttons
        // of width 2 give x = (-6 + 2) * 0.5 = -2, so they sit at -2, 0 and 2. The y value is the
        // background's bottom edge raised by _bottomOffset.
        Vector2 pos = new Vector2((-buttonWidth * mButtons.Count + buttonWidth) * 0.5f, -_background.transform.localScale.y * 0.5f + _bottomOffset);

        // Set positions
        float minimumButtonWidth = 0f;
        // Places each button and records the widest StretchableButton, so that the next loop can
        // widen the others to match.
        foreach (ButtonInfo btn in mButtons)
        {
            btn.obj.transform.localPosition = pos;
            pos.x += buttonWidth;

            StretchableButton script = btn.obj.GetComponent<StretchableButton>();
            if (script != null)
                minimumButtonWidth = Mathf.Max(minimumButtonWidth, script.getWidth());
        }

        // Ensure minimum width
        foreach (ButtonInfo btn in mButtons)
        {
            StretchableButton script = btn.obj.GetComponent<StretchableButton>();
            if (script != null)
                script.setMinimumWidth(minimumButtonWidth);
        }

        // Popup
        iTween.ScaleTo(gameObject, iTween.Hash(
            "name", mActionName,
            "scale", Vector3.one,
            "time", 0.5f,
            "easetype", iTween.EaseType.easeOutElastic,
            "ignoretimescale", true
            ));

        // Background layer
        GameObject fade_obj = (GameObject)Instantiate(Resources.Load("fade_layer"));
        Rect screenSize = tk2dCamera.CameraForLayer(fade_obj.layer).ScreenExtents;
        fade_obj.transform.position = transform.position + new Vector3(0, 0, 1);
        fade_obj.transform.localScale = new Vector3(screenSize.width, screenSize.height, 1);
        mFadeObject = fade_obj.GetComponent<ColorMesh>();
        mFadeObject._color = new Color(0, 0, 0, 0);
        mFadeObject.updateColors();
        // Fades the background layer's alpha from 0 to 0.4 through setAlpha. This tween and the
        // pop-in share mActionName, so leave can stop both by name.
        iTween.ValueTo(gameObject, iTween.Hash(
            "name", mActionName,
            "time", 0.25f,
            "from", 0f,
            "to", 0.4f,
            "onupdate", "setAlpha",
            "easetype", iTween.EaseType.easeOutSine,
            "ignoretimescale", true
            ));


        // The back action closes the box with no callback. leave and OnDestroy remove this handler.
        BackManager.AddTarget(OnBackPressed);

        //// Audio Effect
        if (_popupSound != null) {
            AudioManager.playOneShot(_popupSound, true);
        }
    }

    void Update() {
        InputManager input = InputManager.getInstance();
        int max = PlayerManager.getMaxPlayerCount();
        foreach (ButtonInfo btn in mButtons) {
            // Check key inputs
            for (int i = 0; i < max; i++) {
                // A button fires when any player slot presses its mapped button, and the break
                // ends the check for that button after one press.
                if (btn.buttonType >= 0 && input.getButtonDown(i, (ButtonType)btn.buttonType)) {
                    OnButtonPress(btn.obj.GetComponent<tk2dUIItem>());
                    break;
                }
            }
        }
    }

    void setAlpha(float alpha) {
        mFadeObject.setAlpha(alpha);
    }

    void OnBackPressed() {
        mButtonIndex = -1;
        leave();
    }

    void OnButtonPress(tk2dUIItem item) {
        // Reads back the index that AddButton stored in the object's name.
        mButtonIndex = int.Parse(item.gameObject.name);
        leave();
    }

    void invoke(Action action) {
        if (action != null) {
            action();
        }
    }

    /// <summary>
    /// Runs as the oncomplete of the fade-out tween started in leave, so the callback fires only
    /// after the closing animation finishes.
    /// </summary>
    void onEnd() {
        if (mButtonIndex >= 0) {
            invoke(mButtons[mButtonIndex].callback);
        }

        iTween.Stop(gameObject);
        DestroyObject(mFadeObject.gameObject);
        DestroyObject(gameObject);
        mFadeObject = null;
    }

    void leave() {
        // Disable buttons
        tk2dUIItem[] itens = GetComponentsInChildren<tk2dUIItem>();
        // Disabling the items, the key polling in Update and the back handler stops a second
        // press from starting another leave during the animation.
        foreach (tk2dUIItem item in itens) {
            item.enabled = false;
        }
        enabled = false;
        BackManager.RemoveTarget(OnBackPressed);

        // Stop action previous
        iTween.StopByName(gameObject, mActionName);

        // Leave animation
        iTween.ScaleTo(gameObject, iTween.Hash(
            "scale", Vector3.zero,
            "time", 0.25f,
            "easetype", iTween.EaseType.easeInOutExpo,
            "ignoretimescale", true
            ));
        // This fade tween carries onEnd, so its completion drives the cleanup. Starting from the
        // current alpha lets a close during the fade-in reverse from the value already reached.
        iTween.ValueTo(gameObject, iTween.Hash(
            "name", mActionName,
            "time", 0.25f,
            "from", mFadeObject._color.a,
            "to", 0f,
            "onupdate", "setAlpha",
            "easetype", iTween.EaseType.easeInOutSine,
            "oncomplete", "onEnd",
            "onCompleteTarget", gameObject,
            "ignoretimescale", true
            ));
    }



}
