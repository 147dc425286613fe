// Stand-in for Spine's runtime (spine-csharp): a skeleton built from bone names, its skin and setup pose.
using System.Collections.Generic;
using System.Linq;

namespace Spine {
    public class Skeleton {
        public Skeleton(IEnumerable<string> boneNames, string skinName) {
            Bones = boneNames.Select(name => new Bone(new BoneData(name))).ToList();
            SkinName = skinName;
        }

        public List<Bone> Bones { get; }
        /// <summary>The skin the skeleton was built with.</summary>
        public string SkinName { get; }
        /// <summary>True once SetToSetupPose has run.</summary>
        public bool SetupPoseApplied { get; private set; }

        public void SetToSetupPose() {
            SetupPoseApplied = true;
        }
    }

    public class Bone {
        public Bone(BoneData data) {
            Data = data;
        }

        public BoneData Data { get; }
    }

    public class BoneData {
        public readonly string name;

        public BoneData(string name) {
            this.name = name;
        }
    }
}
