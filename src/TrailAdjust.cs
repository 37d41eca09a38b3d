/*
 * Colours a trail particle system with a gradient that runs from the first slider colour at
 * particle birth to the second at its end, rebuilt every frame. A slider sets the emission shape's
 * radius.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrailAdjust : MonoBehaviour
{
    public Slider sliderRed1;
    public Slider sliderGreen1;
    public Slider sliderBlue1;

    public Slider sliderRed2;
    public Slider sliderGreen2;
    public Slider sliderBlue2;

    private float red1 = 0.2f;
    private float green1 = 0.4f;
    private float blue1 = 0.6f;

    private float red2 = 0.2f;
    private float green2 = 0.4f;
    private float blue2 = 0.6f;

    public Slider sliderDensity;

    private Gradient grad;
    private Color gradColor1;
    private Color gradColor2;
    private ParticleSystem ps;
    private ParticleSystem.ShapeModule psShape;

    void Start()
    {
        ps = GetComponent<ParticleSystem>();
        psShape = ps.shape;
    }

    void Update()
    {
        //color
        red1 = sliderRed1.value;
        green1 = sliderGreen1.value;
        blue1 = sliderBlue1.value;
        gradColor1 = new Color(red1, green1, blue1, 1.0f);

        red2 = sliderRed2.value;
        green2 = sliderGreen2.value;
        blue2 = sliderBlue2.value;
        gradColor2 = new Color(red2, green2, blue2, 1.0f);

        var col = ps.colorOverLifetime;
        col.enabled = true;
        grad = new Gradient();
        // Both alpha keys are 1, so particles stay fully opaque for their whole life; only the
        // colour changes.
        grad.SetKeys(new GradientColorKey[] { new GradientColorKey(gradColor1, 0.0f), new GradientColorKey(gradColor2, 1.0f) }, new GradientAlphaKey[] { new GradientAlphaKey(1.0f, 0.0f), new GradientAlphaKey(1.0f, 1.0f) });
        col.color = grad;
    }

    public void densitySlider(Slider slider)
    {
        // Goes through the shape module cached in Start, so the new radius applies to the attached
        // particle system.
        psShape.radius = slider.value;
    }
}
