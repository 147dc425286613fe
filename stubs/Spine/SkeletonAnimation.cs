// Stand-in for Spine's Unity runtime (spine-unity): skeleton data asset, animated skeleton component and its modules.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity {
    /// <summary>Holds the bone names its skeleton is built from.</summary>
    public class SkeletonDataAsset : Object {
        public string[] boneNames = new string[0];
    }

    public class SkeletonAnimation : MonoBehaviour {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        [System.NonSerialized] public Skeleton skeleton;

        void Awake() {
            if (skeletonDataAsset != null) {
                Initialize(false);
            }
        }

        /// <summary>Builds the skeleton from the data asset with initialSkinName; rebuilds it when overwrite is set.</summary>
        public void Initialize(bool overwrite) {
            if (overwrite || skeleton == null) {
                skeleton = new Skeleton(skeletonDataAsset.boneNames, initialSkinName);
            }
        }
    }
}

namespace Spine.Unity.Modules {
    public class SkeletonRendererCustomMaterials : MonoBehaviour {
        /// <summary>Original material -> the replacement drawn instead, for each override that is on.</summary>
        public Dictionary<Material, Material> Overrides { get; } = new Dictionary<Material, Material>();

        public void EnableOverrideForOriginalMaterial(Material original, Material replacement) {
            Overrides[original] = replacement;
        }

        public void DisableOverrideForOriginalMaterial(Material original) {
            Overrides.Remove(original);
        }
    }

    public class SkeletonRagdoll2D : MonoBehaviour {
        public List<string> stopBoneNames = new List<string>();
    }
}
