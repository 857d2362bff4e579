// Stand-in for the game engine's built-in components and assets (colliders, Camera, Renderer,
// Material, Mesh, MeshFilter, ParticleSystem, AudioClip, AudioSource, TextAsset). Nothing is drawn,
// simulated or played: each keeps what it was told, and the camera maps points as an orthographic
// one would.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Collider : Component {
    }

    public class BoxCollider : Collider {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public class Collider2D : Component {
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = Vector2.one;
        public Vector2 center;
    }

    public class Camera : Behaviour {
        public float orthographicSize = 5f;
        /// <summary>
        /// These are fixed, writable defaults in this stub, unlike Unity, where they are read-only
        /// and follow the camera's viewport on the screen.
        /// </summary>
        public int pixelWidth = 1920;
        public int pixelHeight = 1080;
        public int cullingMask = -1;
        internal float zoom = 1f;

        // The world rect seen, centred on the camera.
        internal Rect view {
            get {
                float height = orthographicSize * 2f / zoom;
                float width = height * pixelWidth / pixelHeight;
                Vector3 p = transform.position;
                return new Rect(p.x - width * 0.5f, p.y - height * 0.5f, width, height);
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position) {
            Rect v = view;
            return new Vector3((position.x - v.x) / v.width * pixelWidth, (position.y - v.y) / v.height * pixelHeight,
                position.z - transform.position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) {
            Rect v = view;
            return new Vector3(v.x + position.x / pixelWidth * v.width, v.y + position.y / pixelHeight * v.height,
                transform.position.z + position.z);
        }
    }

    public class Material : Object {
        readonly Dictionary<string, float> mFloats = new Dictionary<string, float>();

        public void SetFloat(string propertyName, float value) {
            mFloats[propertyName] = value;
        }

        public float GetFloat(string propertyName) {
            float value;
            return mFloats.TryGetValue(propertyName, out value) ? value : 0f;
        }
    }

    public class Renderer : Component {
        [NonSerialized] Material mMaterial;
        // Local size of what is drawn, centred on the object (set by the toolkit's text mesh).
        internal Vector3 mSize;

        public Material material {
            get { return mMaterial ?? (mMaterial = new Material()); }
        }

        public Bounds bounds {
            // Here the box is mSize centred on the position, scaled but never rotated, and empty
            // unless mSize was set, unlike Unity, where it encloses the drawn geometry in world
            // space.
            get { return new Bounds(transform.position, Vector3.Scale(mSize, transform.lossyScale)); }
        }
    }

    public class Mesh : Object {
        public Vector3[] vertices;
        public int[] triangles;
        public Color[] colors;
        public Vector2[] uv;

        internal Mesh copy() {
            return (Mesh)MemberwiseClone();
        }
    }

    public class MeshFilter : Component {
        public Mesh mesh;
    }

    public class ParticleSystem : Component {
        public bool enableEmission = true;
        internal bool mPlaying = true;

        public bool isPlaying {
            get { return mPlaying; }
        }

        public void Play(bool withChildren) {
            setPlaying(withChildren, true);
        }

        public void Stop(bool withChildren) {
            setPlaying(withChildren, false);
        }

        void setPlaying(bool withChildren, bool playing) {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) {
                p.mPlaying = playing;
            }
        }
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop;
        public float time;
        public bool ignoreListenerPause;
        internal bool mPlaying;

        public bool isPlaying {
            get { return mPlaying; }
        }

        public void Play() {
            mPlaying = true;
        }

        public void Stop() {
            mPlaying = false;
        }

        /// <summary>
        /// Plays nothing in this stub, unlike Unity, which plays the clip once on top of the
        /// source's own clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) {
        }
    }

    public class TextAsset : Object {
        public string text { get; private set; }

        internal TextAsset(string text) {
            this.text = text;
        }
    }
}
