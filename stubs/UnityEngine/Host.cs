// Stand-in only: the engine's side that the scripts never see. It steps frames, holds the assets
// that the editor would have built, builds levels, sets input and resets everything for tests.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public static class Host {
        internal static readonly Dictionary<string, Object> sAssets = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Action> sLevels = new Dictionary<string, Action>();

        // The web requests made, in order.
        public static readonly List<WWW> requests = new List<WWW>();

        // One frame: Start for behaviours not yet started, then Update, on enabled behaviours of
        // active objects.
        public static void step(float deltaTime) {
            Time.deltaTime = deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            Input.beginStep();
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.sScene) {
                foreach (Component c in go.mComponents) {
                    if (c is MonoBehaviour) {
                        behaviours.Add((MonoBehaviour)c);
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours) {
                if (!b.mStarted && live(b)) {
                    b.mStarted = true;
                    b.message("Start", null, false);
                }
            }
            foreach (MonoBehaviour b in behaviours) {
                if (b.mStarted && live(b)) {
                    b.message("Update", null, false);
                }
            }
        }

        static bool live(MonoBehaviour b) {
            return !b.mDestroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        public static void steps(int count, float deltaTime) {
            for (int i = 0; i < count; i++) {
                step(deltaTime);
            }
        }

        // A prefab under that path: it and what is put under it get no messages.
        public static GameObject prefab(string path) {
            GameObject go = new GameObject(path, false);
            sAssets[path] = go;
            return go;
        }

        public static void addAsset(string path, Object asset) {
            sAssets[path] = asset;
        }

        public static void addLevel(string name, Action build) {
            sLevels[name] = build;
        }

        public static void setLayer(string layerName, int layer) {
            LayerMask.sLayers[layerName] = layer;
        }

        public static void setButton(string buttonName, bool held) {
            if (held) {
                Input.sHeld.Add(buttonName);
            } else {
                Input.sHeld.Remove(buttonName);
            }
        }

        public static void setAxis(string axisName, float value) {
            Input.sAxes[axisName] = value;
        }

        public static void setKey(KeyCode key, bool held) {
            setButton(keyName(key), held);
        }

        internal static string keyName(KeyCode key) {
            return "key " + key;
        }

        // Drops the scene (without messages), assets, levels, input, time, requests and saved prefs.
        public static void reset() {
            foreach (GameObject go in GameObject.sScene) {
                go.mDestroyed = true;
                foreach (Component c in go.mComponents) {
                    c.mDestroyed = true;
                }
            }
            GameObject.sScene.Clear();
            sAssets.Clear();
            sLevels.Clear();
            requests.Clear();
            LayerMask.sLayers.Clear();
            Input.sHeld.Clear();
            Input.sAxes.Clear();
            Input.beginStep();
            Time.deltaTime = 0f;
            Time.realtimeSinceStartup = 0f;
            Application.loadedLevelName = null;
            PlayerPrefs.reset();
        }
    }
}
