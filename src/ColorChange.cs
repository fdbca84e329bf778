/*
 * Keeps one bike's body and wheel materials, six colours and six textures each; each method writes
 * a colour or an indexed texture onto one material.
 */
using UnityEngine;

public class ColorChange : MonoBehaviour
{
    // The six colours each that the body and wheel colour buttons show.
    public Color[] BodyIndex;
    public Color[] WheelIndex;
    public Material BodyMaterial;
    public Material WheelMaterial;
    public Texture[] BodyTextures;
    public Texture[] WheelTextures;

    public void BodyColorchange(Color color)
    {
        BodyMaterial.color = color;
    }
    public void WheelColorChange(Color color)
    {
        WheelMaterial.color = color;
    }
    /// <summary>
    /// The index must be 0 to 5 for the six-texture arrays built in Home.
    /// </summary>
    public void BodyChangeTexture(int index)
    {
        BodyMaterial.mainTexture = BodyTextures[index];
    }
    public void WheelChangeTexture(int index)
    {
        WheelMaterial.mainTexture = WheelTextures[index];
    }
}
