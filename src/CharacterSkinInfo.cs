using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// One mascot's skeleton, skin, material with its colour mask, and the bones its ragdoll keeps.
/// </summary>
[System.Serializable]
public class CharacterSkinInfo
{
    [SerializeField] CharacterType type;
    [SerializeField] SkeletonDataAsset skeletonDataAsset;
    [SerializeField] string skinName;
    [SerializeField] Material material;
    [SerializeField] Texture mask;
    [SerializeField] List<string> customEnabledBones;

    public CharacterType Type { get { return type; } }
    public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }
    public string SkinName { get { return skinName; } }
    public Material Material { get { return material; } }
    public Texture Mask { get { return mask; } }
    public List<string> CustomEnabledBones { get { return customEnabledBones; } }
}
