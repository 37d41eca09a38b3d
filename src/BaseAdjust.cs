/*
 * Drives the planet body, which spins about its own Y axis. Each frame it copies slider values
 * into the material's main and rim colours and into a separate light's colour and intensity. Two
 * dropdowns pick which terrain object is active and which surface and normal textures the material
 * uses. Two toggles show or hide ring and aura objects passed in by the caller. Tilt, speed and
 * scale sliders call the public handlers, which rebuild the rotation from xrot, zrot and the spin
 * total kept in yrot.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseAdjust : MonoBehaviour
{
    public float xrot;
    public float zrot;
    public float yrot;
    public float speed;
    public float scale;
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

    //terrain dropdown
    public GameObject[] terrain;
    public Dropdown terrDropdown;

    //surface dropdown
    public Texture[] surface;
    public Texture[] surfNorm;
    public Dropdown surfDropdown;

    //glow/Light
    public Light glow;
    public float intensity = 1;
    public Slider intensitySlider;
    public Slider gSliderRed;
    public Slider gSliderGreen;
    public Slider gSliderBlue;

    private float glowRed = 0.2f;
    private float glowGreen = 0.4f;
    private float glowBlue = 0.6f;

    public bool toggleBoolRings;
    public bool toggleBoolAura = true;

    void Start()
    {
        speed = 50;

        rend = GetComponent<Renderer>();
        // Replaces the assigned Light reference with the Light component on that same object, so
        // glow must point to an object carrying a Light.
        glow = glow.GetComponent<Light>();

        //Listen for that change
        terrDropdown.onValueChanged.AddListener(delegate {
            myDropdownValueChangedHandler(terrDropdown);
        });

        //Listen for that change
        surfDropdown.onValueChanged.AddListener(delegate {
            myDropdownValueChangedHandlerSurf(surfDropdown);
        });
    }

    void Update()
    {
        // yrot holds the total spin, so the tilt sliders rebuild the rotation without losing it.
        yrot += Time.deltaTime * speed;
        transform.Rotate(0, Time.deltaTime * speed, 0, Space.Self);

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

        //Glow color
        glowRed = gSliderRed.value;
        glowGreen = gSliderGreen.value;
        glowBlue = gSliderBlue.value;
        // Intensity is taken straight from its slider each frame, so any value set elsewhere is
        // overwritten on the next Update.
        intensity = intensitySlider.value;

        Color glowColor = new Color(glowRed, glowGreen, glowBlue, 1.0f);
        glow.color = glowColor;
        glow.intensity = intensity;
    }

    public void speedSlider(Slider slider)
    {
        speed = slider.value;
    }

    public void xSlider(Slider slider)
    {
        xrot = slider.value;
        transform.rotation = Quaternion.Euler(xrot, 0, zrot) * Quaternion.Euler(0, yrot, 0);
    }

    public void zSlider(Slider slider)
    {
        zrot = slider.value;
        transform.rotation = Quaternion.Euler(xrot, 0, zrot) * Quaternion.Euler(0, yrot, 0);
    }

    public void scaleSlider(Slider slider)
    {
        scale = slider.value;
        transform.localScale = new Vector3(scale, scale, scale);
    }

    void myDropdownValueChangedHandler(Dropdown target)
    {
        Debug.Log("selected: " + target.value);

        // Deactivates all terrain objects, then activates the one matching the dropdown index; the
        // index must lie within the terrain array.
        for (int i = 0; i < terrain.Length; i++)
        {
            terrain[i].SetActive(false);
        }
        terrain[target.value].SetActive(true);
    }

    public void SetDropdownIndex(int index)
    {
        // Setting the value fires onValueChanged when it differs from the current one, so this
        // also runs the terrain handler.
        terrDropdown.value = index;
    }

    //surface dropdown
    void myDropdownValueChangedHandlerSurf(Dropdown target)
    {
        Debug.Log("selected: " + target.value);

        // surface and surfNorm are read with the same index, so the two arrays must line up entry
        // for entry.
        rend.material.SetTexture("_MainTex", surface[target.value]);
        rend.material.SetTexture("_Normal", surfNorm[target.value]);
    }

    public void SetDropdownIndexSurf(int index)
    {
        surfDropdown.value = index;
    }

    public void toggleRings(GameObject ob)
    {
        // The flag starts false, so the first call shows the rings object; toggleAura starts from
        // true, so its first call hides the aura.
        toggleBoolRings = !toggleBoolRings;
        ob.SetActive(toggleBoolRings);
    }

    public void toggleAura(GameObject ob)
    {
        toggleBoolAura = !toggleBoolAura;
        ob.SetActive(toggleBoolAura);
    }
}
