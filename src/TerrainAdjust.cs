/*
 * Copies two slider groups into the material of the renderer on the same object each frame: one
 * sets the main colour, the other the rim colour. Values set elsewhere on those two properties are
 * overwritten on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TerrainAdjust : MonoBehaviour
{
    private Renderer rend;

    public Slider sliderRed;
    public Slider sliderGreen;
    public Slider sliderBlue;

    private float red = 0.2f;
    private float green = 0.4f;
    private float blue = 0.6f;

    //rim colors
    private float rimRed = 0.2f;
    private float rimGreen = 0.4f;
    private float rimBlue = 0.6f;
    public Slider sliderRimRed;
    public Slider sliderRimGreen;
    public Slider sliderRimBlue;

    // Start is called before the first frame update
    void Start()
    {
        // Caches the renderer that Update colours, so the object must carry a Renderer.
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        //color
        red = sliderRed.value;
        green = sliderGreen.value;
        blue = sliderBlue.value;
        Color gColor = new Color(red, green, blue, 1.0f);
        rend.material.SetColor("_Color", gColor);

        //rim color
        rimRed = sliderRimRed.value;
        rimGreen = sliderRimGreen.value;
        rimBlue = sliderRimBlue.value;
        Color rimColor = new Color(rimRed, rimGreen, rimBlue, 1.0f);
        rend.material.SetColor("_RimColor", rimColor);
    }
}
