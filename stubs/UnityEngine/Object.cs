// Stand-in for the game engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour): the engine can't be had here. Written from what the scripts call; the frame
// steps that call Start and Update come from Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        [NonSerialized] internal bool mDestroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) {
            bool aNull = (object)a == null || a.mDestroyed;
            bool bNull = (object)b == null || b.mDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public static Object Instantiate(Object original) {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<GameObject> created = new List<GameObject>();
            GameObject copy = cloneTree(source, copies, created);
            copy.name = source.name + "(Clone)";
            // References into the copied tree point at the copies; the rest are shared.
            foreach (KeyValuePair<object, object> pair in copies) {
                if (pair.Key is Component) {
                    copyFields((Component)pair.Key, (Component)pair.Value, copies);
                }
            }
            foreach (GameObject go in created) {
                go.mScene = true;
                GameObject.sScene.Add(go);
            }
            // Awake goes to every component of the copies, inactive objects included, unlike
            // Unity, which holds Awake back until an object becomes active.
            foreach (GameObject go in created) {
                foreach (Component c in go.mComponents.ToArray()) {
                    c.message("Awake", null, false);
                }
            }
            return original is GameObject ? copy : (Object)copies[original];
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            // The rotation argument is ignored in this stub, unlike Unity, which gives the clone
            // that rotation.
            Object copy = Instantiate(original);
            ((copy as GameObject) ?? ((Component)copy).gameObject).transform.position = position;
            return copy;
        }

        static GameObject cloneTree(GameObject source, Dictionary<object, object> copies, List<GameObject> created) {
            GameObject copy = new GameObject(source.name, false);
            created.Add(copy);
            copy.layer = source.layer;
            copy.mActive = source.mActive;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (Component c in source.mComponents) {
                if (!(c is Transform)) {
                    copies[c] = copy.attach((Component)Activator.CreateInstance(c.GetType(), true));
                }
            }
            foreach (Transform child in source.transform.mChildren) {
                Transform childCopy = cloneTree(child.gameObject, copies, created).transform;
                childCopy.mParent = copy.transform;
                copy.transform.mChildren.Add(childCopy);
            }
            return copy;
        }

        // Copies what the engine would serialise: public fields of the scripts, and the state of
        // the engine's own components. Events and [NonSerialized] fields are left out.
        static void copyFields(Component source, Component copy, Dictionary<object, object> copies) {
            for (Type t = source.GetType(); t != typeof(Object); t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    // Private fields of script types are skipped even when marked SerializeField,
                    // unlike Unity, which copies them. Through remap, values other than engine
                    // objects, meshes and object arrays are assigned as they are, so a List or int
                    // array field is shared by original and clone, unlike Unity, whose
                    // serialisation gives the clone its own copy.
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)
                        || (!f.IsPublic && t.Assembly != typeof(Object).Assembly)) {
                        continue;
                    }
                    f.SetValue(copy, remap(f.GetValue(source), copies));
                }
            }
        }

        static object remap(object value, Dictionary<object, object> copies) {
            object copy;
            if (value is Object && copies.TryGetValue(value, out copy)) {
                return copy;
            }
            if (value is Mesh) {
                return ((Mesh)value).copy();
            }
            Array array = value as Array;
            if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) {
                Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) {
                    arrayCopy.SetValue(remap(array.GetValue(i), copies), i);
                }
                return arrayCopy;
            }
            return value;
        }

        /// <summary>
        /// Destruction takes effect at once, in the middle of the frame, unlike Unity, which waits
        /// until after the current Update loop, so there the object still works and compares
        /// non-null for the rest of the frame.
        /// </summary>
        public static void Destroy(Object obj) {
            if (obj == null) {
                return;
            }
            Component component = obj as Component;
            if (component != null) {
                component.gameObject.mComponents.Remove(component);
                component.message("OnDestroy", null, false);
                component.mDestroyed = true;
                return;
            }
            GameObject root = (GameObject)obj;
            if (root.transform.mParent != null) {
                root.transform.mParent.mChildren.Remove(root.transform);
                root.transform.mParent = null;
            }
            // The whole tree leaves the scene first, then gets OnDestroy, then compares null.
            List<GameObject> tree = new List<GameObject>();
            root.collect(tree);
            foreach (GameObject go in tree) {
                GameObject.sScene.Remove(go);
            }
            foreach (GameObject go in tree) {
                foreach (Component c in go.mComponents) {
                    c.message("OnDestroy", null, false);
                }
            }
            foreach (GameObject go in tree) {
                go.mDestroyed = true;
                foreach (Component c in go.mComponents) {
                    c.mDestroyed = true;
                }
            }
        }

        public static void DestroyObject(Object obj) {
            Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target) {
            ((target as GameObject) ?? ((Component)target).gameObject).mKept = true;
        }

        // Scene objects only, in creation order.
        public static T[] FindObjectsOfType<T>() where T : Object {
            // Inactive objects are included in this stub, unlike Unity's FindObjectsOfType, which
            // leaves them out.
            List<T> found = new List<T>();
            foreach (GameObject go in GameObject.sScene) {
                foreach (Component c in go.mComponents) {
                    if (c is T) {
                        found.Add((T)(object)c);
                    }
                }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object {
        internal static readonly List<GameObject> sScene = new List<GameObject>();

        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mScene;
        internal bool mKept;
        internal bool mActive = true;

        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") {
        }

        public GameObject(string name) : this(name, true) {
        }

        // An asset (scene false) gets no messages and is not found in the scene.
        internal GameObject(string name, bool scene) {
            this.name = name;
            transform = (Transform)attach(new Transform());
            if (scene) {
                mScene = true;
                sScene.Add(this);
            }
        }

        internal Component attach(Component c) {
            c.mGameObject = this;
            mComponents.Add(c);
            return c;
        }

        internal void collect(List<GameObject> tree) {
            tree.Add(this);
            foreach (Transform child in transform.mChildren) {
                child.gameObject.collect(tree);
            }
        }

        internal void makeAsset() {
            List<GameObject> tree = new List<GameObject>();
            collect(tree);
            foreach (GameObject go in tree) {
                go.mScene = false;
                sScene.Remove(go);
            }
        }

        public bool activeSelf {
            get { return mActive; }
        }

        public bool activeInHierarchy {
            get { return mActive && (transform.mParent == null || transform.mParent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            // Only the flag changes in this stub, unlike Unity, which also sends OnEnable or
            // OnDisable to the object's behaviours.
            mActive = value;
        }

        public T AddComponent<T>() where T : Component {
            T c = (T)attach((Component)Activator.CreateInstance(typeof(T), true));
            // Awake runs even when the object is inactive, unlike Unity, which waits until the
            // object is active.
            if (mScene) {
                c.message("Awake", null, false);
            }
            return c;
        }

        public T GetComponent<T>() {
            foreach (Component c in mComponents) {
                if (c is T) {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Components on inactive children are included, unlike Unity's parameterless
        /// GetComponentsInChildren, which skips them unless includeInactive is true.
        /// </summary>
        public T[] GetComponentsInChildren<T>() {
            List<GameObject> tree = new List<GameObject>();
            collect(tree);
            List<T> found = new List<T>();
            foreach (GameObject go in tree) {
                foreach (Component c in go.mComponents) {
                    if (c is T) {
                        found.Add((T)(object)c);
                    }
                }
            }
            return found.ToArray();
        }

        public Collider2D collider2D {
            get { return GetComponent<Collider2D>(); }
        }

        /// <summary>
        /// When no component has the method, nothing happens in this stub, unlike Unity, which by
        /// default logs an error that the message has no receiver.
        /// </summary>
        public void SendMessage(string methodName) {
            foreach (Component c in mComponents.ToArray()) {
                c.message(methodName, null, false);
            }
        }

        public void SendMessage(string methodName, object value) {
            foreach (Component c in mComponents.ToArray()) {
                c.message(methodName, value, true);
            }
        }
    }

    public class Component : Object {
        [NonSerialized] internal GameObject mGameObject;

        public GameObject gameObject {
            get { return mGameObject; }
        }

        public Transform transform {
            get { return mGameObject.transform; }
        }

        public override string name {
            get { return mGameObject.name; }
            set { mGameObject.name = value; }
        }

        public T GetComponent<T>() {
            return mGameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() {
            return mGameObject.GetComponentsInChildren<T>();
        }

        public Collider collider {
            get { return GetComponent<Collider>(); }
        }

        public Collider2D collider2D {
            get { return GetComponent<Collider2D>(); }
        }

        public Renderer renderer {
            get { return GetComponent<Renderer>(); }
        }

        public Camera camera {
            get { return GetComponent<Camera>(); }
        }

        // Calls the method of that name, any access, declared on this type or a base type. A
        // method without a parameter also takes a message that carries a value.
        internal void message(string methodName, object value, bool withValue) {
            for (Type t = GetType(); t != typeof(Object); t = t.BaseType) {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (m.Name == methodName && m.GetParameters().Length == (withValue ? 1 : 0)) {
                        m.Invoke(this, withValue ? new object[] { value } : null);
                        return;
                    }
                }
            }
            if (withValue) {
                message(methodName, null, false);
            }
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        [NonSerialized] internal bool mStarted;

        // Runs the coroutine to its end at once.
        public void StartCoroutine(IEnumerator routine) {
            while (routine.MoveNext()) {
                if (routine.Current is IEnumerator) {
                    StartCoroutine((IEnumerator)routine.Current);
                }
            }
        }
    }
}
