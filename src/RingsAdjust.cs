/*
 * Colours a ring particle system with a two-colour gradient over each particle's lifetime, rebuilt
 * every frame from two slider groups. Sliders also set the shape's donut radius and the object's
 * uniform scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class RingsAdjust : MonoBehaviour
{
    public float scale;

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
    public Slider sliderScale;

    private Gradient grad;
    private Color gradColor1;
    private Color gradColor2;
    GradientAlphaKey[] alphaKey;
    private ParticleSystem ps;
    private ParticleSystem.ShapeModule psShape;

    void Start()
    {
        ps = GetComponent<ParticleSystem>();
        psShape = ps.shape;

        // Alpha keys fade particles in over the first fifth of their life, hold them opaque to 80
        // percent, then fade them out; Update reuses these keys each frame.
        alphaKey = new GradientAlphaKey[4];
        alphaKey[0].alpha = 0.0f;
        alphaKey[0].time = 0.0f;
        alphaKey[1].alpha = 1.0f;
        alphaKey[1].time = 0.2f;
        alphaKey[2].alpha = 1.0f;
        alphaKey[2].time = 0.8f;
        alphaKey[3].alpha = 0.0f;
        alphaKey[3].time = 1.0f;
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
        // Colour over lifetime is switched on every frame, so the gradient takes effect even if
        // the module starts disabled.
        col.enabled = true;
        grad = new Gradient();
        grad.SetKeys(new GradientColorKey[] { new GradientColorKey(gradColor1, 0.0f), new GradientColorKey(gradColor2, 1.0f) }, alphaKey);
        col.color = grad;
    }

    public void densitySlider(Slider slider)
    {
        // Writes through the shape module cached in Start, changing the donut radius of the
        // emission shape.
        psShape.donutRadius = slider.value;
    }

    public void scaleSlider(Slider slider)
    {
        scale = slider.value;
        transform.localScale = new Vector3(scale, scale, scale);
    }

}
