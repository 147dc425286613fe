using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Serves the image lean definitions to every ImageLean through a static call.
/// </summary>
public class DBProvider : DBClass
{
    public static DBProvider Instance;

    [SerializeField] List<ImageLeanDefinition> imageLeanDefinitions;

    public override void Init()
    {
        Instance = this;
    }

    public static ImageLeanDefinition GetImageLeanDefinition(ImageLean.ImageLeanEnum type)
    {
        return Instance.imageLeanDefinitions.FirstOrDefault((x) => x.Type == type);
    }
}
