/*
 * Drives a Spine skeleton that shows one character and tints it by unlock state. SetSkin swaps in
 * the character's skeleton data and skin, rebuilds the skeleton, restricts which ragdoll bones
 * move, returns to the setup pose and then calls Refresh. Refresh colors an unlocked character
 * with its current body and wear colors through a mask texture, and blacks out a locked one. The
 * colored and black paths undo each other's mask and material-override changes, so the same
 * component can switch between them.
 */
using System.Collections.Generic;
using Spine.Unity;
using Spine.Unity.Modules;
using UnityEngine;

public class PlayerCharacterSkin : MonoBehaviour
{
    [SerializeField] SkeletonAnimation skeleton;

    CharacterType character;

    public SkeletonAnimation SkeletonAnimation { get { return skeleton; } }

    public void Init(CharacterType character)
    {
        this.character = character;
        SetSkin(character);
    }

    /// <summary>
    /// The data asset and skin must be set before Initialize(true), and bone names are read after
    /// the rebuild.
    /// </summary>
    public void SetSkin(CharacterType character)
    {
        this.character = character;
        CharacterSkinInfo skinInfo = CharacterSkinsInfoDB.Instance.GetSkinInfo(this.character);

        skeleton.skeletonDataAsset = skinInfo.SkeletonDataAsset;
        skeleton.initialSkinName = skinInfo.SkinName;
        skeleton.Initialize(true);
        // Reads bone names from the skeleton rebuilt with the new data asset.
        SetStopBones(skinInfo);
        skeleton.skeleton.SetToSetupPose();

        Refresh();
    }

    /// <summary>
    /// Unlock state is read fresh on each call, so calling Refresh after an unlock recolors the
    /// character.
    /// </summary>
    public void Refresh()
    {
        if (Singleton<PlayerData>.Instance.IsCharacterUnlocked(character))
        {
            SetColored();
        }
        else
        {
            SetBlack();
        }
    }

    void SetColored()
    {
        CharacterSkinInfo skin = CharacterSkinsInfoDB.Instance.GetSkinInfo(character);
        // Restores the skin's own mask, because SetBlack replaces it with an all-white texture.
        skin.Material.SetTexture("_Mask", skin.Mask);

        Material commonMascotsMaterial = CharacterSkinsInfoDB.Instance.GetCommonMascotsMaterial();
        commonMascotsMaterial.SetTexture("_Mask", CharacterSkinsInfoDB.Instance.GetCommonMascotsMaterialMask());

        // The mask's R, G and B channels take the body, first wear and second wear colors. The
        // common mascot material gets the same three colors below.
        skin.Material.SetColor("_R", CharacterColorsDB.Instance.GetCurrentColor(character, CharacterColors.BodyColor));
        skin.Material.SetColor("_G", CharacterColorsDB.Instance.GetCurrentColor(character, CharacterColors.Wear1Color));
        skin.Material.SetColor("_B", CharacterColorsDB.Instance.GetCurrentColor(character, CharacterColors.Wear2Color));

        commonMascotsMaterial.SetColor("_R", CharacterColorsDB.Instance.GetCurrentColor(character, CharacterColors.BodyColor));
        commonMascotsMaterial.SetColor("_G", CharacterColorsDB.Instance.GetCurrentColor(character, CharacterColors.Wear1Color));
        commonMascotsMaterial.SetColor("_B", CharacterColorsDB.Instance.GetCurrentColor(character, CharacterColors.Wear2Color));

        // Removes the black override that SetBlack may have installed, so the recolored common
        // material shows again. Objects without this renderer component skip the step.
        SkeletonRendererCustomMaterials renderer = GetComponent<SkeletonRendererCustomMaterials>();
        if (renderer != null)
        {
            renderer.DisableOverrideForOriginalMaterial(commonMascotsMaterial);
        }
    }
    
    void SetBlack()
    {
        CharacterSkinInfo skin = CharacterSkinsInfoDB.Instance.GetSkinInfo(character);
        // An all-white mask with black in every channel turns the whole skin black.
        skin.Material.SetTexture("_Mask", CharacterSkinsInfoDB.Instance.GetAllWhiteTexture());

        skin.Material.SetColor("_R", Color.black);
        skin.Material.SetColor("_G", Color.black);
        skin.Material.SetColor("_B", Color.black);

        SkeletonRendererCustomMaterials renderer = GetComponent<SkeletonRendererCustomMaterials>();
        if (renderer != null)
        {
            Material commonMascotsMaterial = CharacterSkinsInfoDB.Instance.GetCommonMascotsMaterial();
            Material commonMascotsMaterialBlack = CharacterSkinsInfoDB.Instance.GetBlackMaterial();
            // The common material is swapped for the black material instead of being recolored, so
            // the colors it holds are left as they were.
            renderer.EnableOverrideForOriginalMaterial(commonMascotsMaterial, commonMascotsMaterialBlack);
        }
    }

    /// <summary>
    /// Sets the ragdoll's stopBoneNames to every bone not in the default or per-skin enabled lists.
    /// For example, bones [root, head, arm] with enabled [head] give stop bones [root, arm].
    /// Nothing happens without a SkeletonRagdoll2D.
    /// </summary>
    void SetStopBones(CharacterSkinInfo skinInfo)
    {
        SkeletonRagdoll2D skeletonRagDoll = skeleton.GetComponent<SkeletonRagdoll2D>();
        if (skeletonRagDoll != null)
        {
            List<string> enabledBones = new List<string>();
            enabledBones.AddRange(CharacterSkinsInfoDB.Instance.GetDefaultEnabledBones());
            enabledBones.AddRange(skinInfo.CustomEnabledBones);

            List<string> bonesNames = new List<string>();
            foreach (var bone in skeleton.skeleton.Bones)
            {
                bonesNames.Add(bone.Data.name);
            }

            foreach (var enabledBone in enabledBones)
            {
                // RemoveAll also drops repeated bone names that match.
                bonesNames.RemoveAll(x => x.Equals(enabledBone));
            }

            skeletonRagDoll.stopBoneNames = bonesNames;
        }
    }
}
