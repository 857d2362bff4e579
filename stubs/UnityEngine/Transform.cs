// Stand-in for the game engine's Transform: position and scale in a parent chain, no rotation.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        [NonSerialized] internal Transform mParent;
        [NonSerialized] internal readonly List<Transform> mChildren = new List<Transform>();

        // Setting the parent keeps the world position. Under an asset, the object becomes part of it.
        public Transform parent {
            get { return mParent; }
            set {
                Vector3 world = position;
                if (mParent != null) {
                    mParent.mChildren.Remove(this);
                }
                mParent = value;
                if (value != null) {
                    value.mChildren.Add(this);
                    if (!value.gameObject.mScene && gameObject.mScene) {
                        gameObject.makeAsset();
                    }
                }
                position = world;
            }
        }

        /// <summary>
        /// Scales multiply down the chain with no rotation, so this matches Unity's lossyScale only
        /// under unrotated parents.
        /// </summary>
        public Vector3 lossyScale {
            get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
        }

        public Vector3 position {
            get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
            set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 point) {
            return position + Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point) {
            Vector3 scale = lossyScale;
            Vector3 d = point - position;
            return new Vector3(d.x / scale.x, d.y / scale.y, d.z / scale.z);
        }
    }
}
