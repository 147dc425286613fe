/*
 * Checks how a mascot skin is applied to a Spine skeleton: the skeleton data and skin name, the
 * bones the ragdoll stops, the mask textures and colour channels of the materials, and the
 * overrides that paint a locked mascot black. The constructor builds both databases through
 * DBsInitializer, plus one skeleton object carrying a ragdoll, a custom-materials renderer and
 * PlayerCharacterSkin. Each test then calls Init or SetSkin and reads the shared fixtures back.
 */
using Spine.Unity;
using Spine.Unity.Modules;
using UnityEngine;
using Xunit;
using static UnityEngine.EngineHost;
using static CharacterType;

public class SkinTests : EngineTest
{
    readonly Material common = new Material(), black = new Material(), material = new Material();
    /// <summary>
    /// These are distinct 1x1 textures, so Assert.Same can tell which mask was set.
    /// </summary>
    readonly Texture commonMask = Blank(), white = Blank(), lionMask = Blank();
    readonly SkeletonDataAsset asset = new SkeletonDataAsset { boneNames = new[] { "root", "hip", "tail", "arm" } };
    /// <summary>
    /// Tiger's own asset lacks tail and arm and has leg instead.
    /// </summary>
    readonly SkeletonDataAsset tigerAsset = new SkeletonDataAsset { boneNames = new[] { "root", "hip", "leg" } };
    /// <summary>
    /// Only Lion gets these colours, which are expected to land in the _R, _G and _B colours of the
    /// materials.
    /// </summary>
    readonly Color[] rgb = { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) };
    PlayerCharacterSkin skin;
    SkeletonRendererCustomMaterials renderer;

    static Color[] Rgb(Material m) => new[] { m.GetColor("_R"), m.GetColor("_G"), m.GetColor("_B") };

    static Texture Blank() => new Texture2D(1, 1, TextureFormat.RGBA32, false);

    CharacterSkinInfo Info(CharacterType type)
    {
        CharacterSkinInfo info = Set(Set(Set(new CharacterSkinInfo(), "type", type), "skeletonDataAsset", type == Tiger ? tigerAsset : asset), "skinName", type.ToString());
        // Both mascots share one material and lionMask, and both enable tail on top of the default
        // hip.
        return Set(Set(Set(info, "material", material), "mask", lionMask), "customEnabledBones", new[] { "tail" });
    }

    public SkinTests()
    {
        EngineHost.Build(() => {
            CharacterSkinsInfoDB skins = Add<CharacterSkinsInfoDB>();
            Set(skins, "skins", new[] { Info(Lion), Info(Tiger) });
            Set(Set(skins, "commonMascotsMaterial", common), "commonMascotsMaterialMask", commonMask);
            Set(Set(skins, "allWhiteTexture", white), "blackMaterial", black);
            Set(skins, "defaultEnabledBones", new[] { "hip" });
            CharacterColorsDB colors = Add<CharacterColorsDB>();
            Set(colors, "mascotsColors", new[] { new CharacterColorsDB.MascotColors { character = Lion, colors = rgb } });
            Set(Add<DBsInitializer>(), "dbs", new DBClass[] { skins, colors });

            SkeletonAnimation skeleton = Add<SkeletonAnimation>();
            skeleton.gameObject.AddComponent<SkeletonRagdoll2D>();
            renderer = skeleton.gameObject.AddComponent<SkeletonRendererCustomMaterials>();
            skin = Set(skeleton.gameObject.AddComponent<PlayerCharacterSkin>(), "skeleton", skeleton);
        });
        Object.FindObjectOfType<DBsInitializer>().Init();
    }

    [Fact]
    public void Init_UnlockedMascot_IsColoured()
    {
        renderer.EnableOverrideForOriginalMaterial(common, black);
        skin.Init(Lion);

        SkeletonAnimation skeleton = skin.SkeletonAnimation;
        Assert.True(skeleton.skeletonDataAsset == asset && skeleton.skeleton.SkinName == "Lion" && skeleton.skeleton.SetupPoseApplied);
        // Stop bones are the asset's bones minus the enabled ones: root, hip, tail, arm minus hip
        // and tail leaves root and arm.
        Assert.Equal(new[] { "root", "arm" }, skin.GetComponent<SkeletonRagdoll2D>().stopBoneNames);
        Assert.Same(lionMask, material.GetTexture("_Mask"));
        Assert.Same(commonMask, common.GetTexture("_Mask"));
        foreach (Material m in new[] { material, common })
            Assert.Equal(rgb, Rgb(m));
        // The override set before Init is expected to be cleared for an unlocked mascot.
        Assert.Empty(renderer.Overrides);
    }

    [Fact]
    public void SetSkin_LockedMascot_IsABlackSilhouetteWithItsOwnStopBones()
    {
        skin.Init(Lion);
        skin.SetSkin(Tiger);

        // Tiger's root, hip, leg minus hip gives root and leg, because tail is enabled but absent
        // from its asset.
        Assert.Equal(new[] { "root", "leg" }, skin.GetComponent<SkeletonRagdoll2D>().stopBoneNames);
        Assert.Same(white, material.GetTexture("_Mask"));
        Assert.Equal(new[] { Color.black, Color.black, Color.black }, Rgb(material));
        // The locked mascot's common material is drawn with the black one instead.
        Assert.Same(black, renderer.Overrides[common]);
    }
}
