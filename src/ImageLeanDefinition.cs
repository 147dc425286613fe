using UnityEngine;

/// <summary>
/// The lean of one ImageLean type and the material it is drawn with.
/// </summary>
[System.Serializable]
public class ImageLeanDefinition
{
    [SerializeField] ImageLean.ImageLeanEnum type;
    [SerializeField] Vector2 leanFactor;
    [SerializeField] Material material;

    public ImageLean.ImageLeanEnum Type { get { return type; } }
    public Vector2 LeanFactor { get { return leanFactor; } set { leanFactor = value; } }

    public Material GetMaterial()
    {
        return material;
    }
}
