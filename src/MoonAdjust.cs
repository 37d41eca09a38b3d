/*
 * Colours the moon each frame from two slider groups, one for the main colour and one for the rim.
 * It scales the moon together with an attached particle system.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoonAdjust : MonoBehaviour
{
    public float scale;
    private Renderer rend;
    private float m_Hue;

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

    public ParticleSystem ps;
    private ParticleSystem.MainModule psMain;

    void Start()
    {
        rend = GetComponent<Renderer>();
        // Caches the main module that scaleSlider writes the particle start size through.
        psMain = ps.main;
    }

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

    public void scaleSlider(Slider slider)
    {
        scale = slider.value;
        transform.localScale = new Vector3(scale, scale, scale);
        // Particle size follows the scale at 70 percent: a scale of 2 gives a start size of 1.4.
        psMain.startSize = slider.value * 0.7f;
    }
}
