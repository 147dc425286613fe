using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The mascots' skins and the shared materials and textures they are drawn with.
/// </summary>
public class CharacterSkinsInfoDB : DBClass
{
    public static CharacterSkinsInfoDB Instance;

    [SerializeField] List<CharacterSkinInfo> skins;
    [SerializeField] Material commonMascotsMaterial;
    [SerializeField] Texture commonMascotsMaterialMask;
    [SerializeField] Texture allWhiteTexture;
    [SerializeField] Material blackMaterial;
    [SerializeField] List<string> defaultEnabledBones;

    public override void Init()
    {
        Instance = this;
    }

    /// <summary>
    /// Returns null when no skin has this mascot.
    /// </summary>
    public CharacterSkinInfo GetSkinInfo(CharacterType character)
    {
        return skins.FirstOrDefault((x) => x.Type == character);
    }

    public Material GetCommonMascotsMaterial()
    {
        return commonMascotsMaterial;
    }

    public Texture GetCommonMascotsMaterialMask()
    {
        return commonMascotsMaterialMask;
    }

    public Texture GetAllWhiteTexture()
    {
        return allWhiteTexture;
    }

    public Material GetBlackMaterial()
    {
        return blackMaterial;
    }

    /// <summary>
    /// Bones every mascot's ragdoll keeps moving, besides each skin's own.
    /// </summary>
    public List<string> GetDefaultEnabledBones()
    {
        return defaultEnabledBones;
    }
}
