// Stand-in for the tween library (iTween): each tween is a component on the tweened object that
// advances with the frame steps, sends onupdate with its value each step and oncomplete at the
// end. Keys: name, scale, position, islocal, time, speed, delay, from, to, easetype, onupdate,
// oncomplete, onCompleteTarget, ignoretimescale (there is no time scale here).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
    public enum EaseType { easeInSine, easeOutSine, easeInOutSine, easeOutExpo, easeInOutExpo, easeOutElastic }

    enum Kind { Scale, Move, Value }

    Kind mKind;
    Hashtable mArgs;
    string mName;
    float mElapsed;
    float mDelay;
    float mTime = 1f;
    bool mRunning;
    Vector3 mFrom;
    Vector3 mTo;

    public static Hashtable Hash(params object[] args) {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        // An odd trailing argument is dropped here, while iTween's Hash logs an error and returns
        // null for an odd count.
        for (int i = 0; i + 1 < args.Length; i += 2) {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void ScaleTo(GameObject target, Hashtable args) {
        launch(target, Kind.Scale, args);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time) {
        launch(target, Kind.Scale, Hash("scale", scale, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args) {
        launch(target, Kind.Move, args);
    }

    public static void ValueTo(GameObject target, Hashtable args) {
        launch(target, Kind.Value, args);
    }

    public static void Stop(GameObject target) {
        StopByName(target, null);
    }

    public static void StopByName(GameObject target, string name) {
        foreach (Component c in target.mComponents.ToArray()) {
            iTween tween = c as iTween;
            if (tween != null && (name == null || name == tween.mName)) {
                Destroy(tween);
            }
        }
    }

    static void launch(GameObject target, Kind kind, Hashtable args) {
        iTween tween = target.AddComponent<iTween>();
        tween.mKind = kind;
        tween.mArgs = args;
        tween.mName = args["name"] as string;
        tween.mDelay = number(args, "delay", 0f);
    }

    static float number(Hashtable args, string key, float fallback) {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    // The start value is taken when the delay is over; speed gives time = distance / speed.
    void begin() {
        mRunning = true;
        bool local = mArgs.ContainsKey("islocal") && (bool)mArgs["islocal"];
        switch (mKind) {
            case Kind.Scale:
                mFrom = transform.localScale;
                mTo = (Vector3)mArgs["scale"];
                break;
            case Kind.Move:
                mFrom = local ? transform.localPosition : transform.position;
                mTo = (Vector3)mArgs["position"];
                break;
            default:
                mFrom = new Vector3(number(mArgs, "from", 0f), 0f, 0f);
                mTo = new Vector3(number(mArgs, "to", 0f), 0f, 0f);
                break;
        }
        mTime = mArgs.ContainsKey("speed") ? (mTo - mFrom).magnitude / number(mArgs, "speed", 1f) : number(mArgs, "time", 1f);
    }

    void Update() {
        if (mDelay > 0f) {
            mDelay -= Time.deltaTime;
            return;
        }
        if (!mRunning) {
            begin();
        }
        mElapsed += Time.deltaTime;
        float t = mTime <= 0f ? 1f : Mathf.Clamp01(mElapsed / mTime);
        EaseType ease = mArgs.ContainsKey("easetype") ? (EaseType)mArgs["easetype"] : EaseType.easeOutExpo;
        Vector3 value = mFrom + (mTo - mFrom) * (t >= 1f ? 1f : eased(ease, t));
        switch (mKind) {
            case Kind.Scale:
                transform.localScale = value;
                break;
            case Kind.Move:
                if (mArgs.ContainsKey("islocal") && (bool)mArgs["islocal"]) {
                    transform.localPosition = value;
                } else {
                    transform.position = value;
                }
                break;
            default:
                if (mArgs.ContainsKey("onupdate")) {
                    gameObject.SendMessage((string)mArgs["onupdate"], value.x);
                }
                break;
        }
        if (t >= 1f) {
            Destroy(this);
            if (mArgs.ContainsKey("oncomplete")) {
                GameObject target = mArgs.ContainsKey("onCompleteTarget") ? (GameObject)mArgs["onCompleteTarget"] : gameObject;
                target.SendMessage((string)mArgs["oncomplete"]);
            }
        }
    }

    static float eased(EaseType ease, float t) {
        switch (ease) {
            case EaseType.easeInSine:
                return 1f - MathF.Cos(t * MathF.PI * 0.5f);
            case EaseType.easeOutSine:
                return MathF.Sin(t * MathF.PI * 0.5f);
            case EaseType.easeInOutSine:
                return 0.5f * (1f - MathF.Cos(t * MathF.PI));
            case EaseType.easeOutExpo:
                return 1f - MathF.Pow(2f, -10f * t);
            case EaseType.easeInOutExpo:
                return t < 0.5f ? 0.5f * MathF.Pow(2f, 20f * t - 10f) : 1f - 0.5f * MathF.Pow(2f, -20f * t + 10f);
            default:
                return MathF.Pow(2f, -10f * t) * MathF.Sin((t - 0.075f) * 2f * MathF.PI / 0.3f) + 1f;
        }
    }
}
