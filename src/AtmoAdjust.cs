/*
 * Spins the object about its own Y axis and tints the active atmosphere mesh from three colour
 * sliders every frame. A dropdown switches which atmosphere is shown. Tilt, speed and scale
 * sliders call the public handlers. The dropdown handler swaps both the visible object and the
 * cached renderer, so later Update calls colour the newly chosen mesh.
 */
using UnityEngine;
using UnityEngine.UI;

public class AtmoAdjust : MonoBehaviour
{
    public float xrot;
    public float zrot;
    public float yrot;
    public float speed;
    public GameObject[] atmo;
    public GameObject[] atmoMesh;
    public Dropdown atmoDropdown;
    private GameObject activeAtmo;
    private Renderer rend;

    public Slider sliderRed;
    public Slider sliderGreen;
    public Slider sliderBlue;

    private float red = 0.2f;
    private float green = 0.4f;
    private float blue = 0.6f;
    public float scale = 1.6f;

    void Start()
    {
        // Overrides any Inspector value, so the spin always starts at 50 degrees per second.
        speed = 50;

        //Listen for that change
        atmoDropdown.onValueChanged.AddListener(delegate {
            myDropdownValueChangedHandler(atmoDropdown);
        });

        // Until the dropdown changes, colouring goes to the first mesh, so atmoMesh must not be
        // empty.
        activeAtmo = atmoMesh[0];
        rend = activeAtmo.GetComponent<Renderer>();
    }

    void Update()
    {
        // yrot holds the total spin: 50 degrees per second adds 1 degree a frame of 0.02 s.
        yrot += Time.deltaTime * speed;
        transform.Rotate(0, Time.deltaTime * speed, 0, Space.Self);

        //color
        red = sliderRed.value;
        green = sliderGreen.value;
        blue = sliderBlue.value;
        Color gColor = new Color(red, green, blue, 1.0f);
        // Both rim properties get the same colour, read fresh from the sliders each frame, so a
        // slider change shows on the next frame.
        rend.material.SetColor("_RimColor", gColor);
        rend.material.SetColor("_RimColorMask", gColor);
    }

    public void speedSlider(Slider slider)
    {
        speed = slider.value;
    }

    public void xSlider(Slider slider)
    {
        xrot = slider.value;
        // Rebuilds the whole rotation: the tilt, then the accumulated spin about the tilted axis.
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

    //atmo dropdown
    void myDropdownValueChangedHandler(Dropdown target)
    {
        Debug.Log("selected: " + target.value);

        // Hides every atmosphere first so only the chosen one stays active; atmo and atmoMesh need
        // an entry at each dropdown index.
        for (int i = 0; i < atmo.Length; i++)
        {
            atmo[i].SetActive(false);
        }
        atmo[target.value].SetActive(true);

        activeAtmo = atmoMesh[target.value];
        rend = activeAtmo.GetComponent<Renderer>();
    }

    public void SetDropdownIndex(int index)
    {
        atmoDropdown.value = index;
    }
}
