/*
 * Gives the Image its own copy of the lean material from the definition for its type, then sets
 * shader lean values corrected for the canvas scale. SetDefinitionLean does the reverse: it reads
 * the current shader values, divides out the same correction and writes them back into the
 * definition.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageLean : MonoBehaviour {

    public enum ImageLeanEnum {
        Type1,
        Type2
    }

    private const float REF_SCALE = 0.44875f;

    [SerializeField]
    private ImageLeanEnum type;

    private Image image { get { return GetComponent<Image>(); } }

    private void Start() {
        Refresh();
    }

    public void Refresh() {
        ImageLeanDefinition definition = DBProvider.GetImageLeanDefinition(type);

        // A new Material copy means setting floats here does not alter the material other images
        // share.
        image.material = new Material(definition.GetMaterial());
        // The correction factor is REF_SCALE divided by the canvas scale: at a canvas scale of
        // 0.8975 the factor is 0.5, halving the lean.
        image.material.SetFloat("_LeanX", definition.LeanFactor.x * (REF_SCALE / GetComponentInParent<Canvas>().transform.localScale.x));
        image.material.SetFloat("_LeanY", definition.LeanFactor.y * (REF_SCALE / GetComponentInParent<Canvas>().transform.localScale.x));
        // Passes the image's world scale to the shader.
        image.material.SetFloat("_ScaleCounter", transform.lossyScale.x);
    }

    public void SetDefinitionLean() {
        ImageLeanDefinition definition = DBProvider.GetImageLeanDefinition(type);
        definition.LeanFactor = new Vector2(image.material.GetFloat("_LeanX") / (REF_SCALE / GetComponentInParent<Canvas>().transform.localScale.x), image.material.GetFloat("_LeanY") / (REF_SCALE / GetComponentInParent<Canvas>().transform.localScale.x));
    }
}
