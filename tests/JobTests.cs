/*
 * Feeds MainScene the command lines a user would type, through Program.Command, and checks
 * transforms, material colours, lights, particle settings and active flags. The constructor's
 * reload empties Engine.objects and rebuilds every object, and its frame gives Start to each
 * script on an active object. Scripts on hidden objects such as Rings get Start only in the first
 * frame after they are shown. Engine, Application, Initiate and SceneManager keep state in static
 * fields, so the assembly attribute stops tests from running side by side. Frames last 0.02
 * seconds, and the frame counts worked out below include the constructor's one.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/JOBS.md, through the example's scenes and input, then the rules the
// jobs rest on. Each test starts from a freshly loaded MainScene that has run one frame.
public class JobTests
{
    public JobTests()
    {
        // The example's Main never runs here, so the scene builder is hooked up before the reload.
        Engine.buildScene = Scenes.Build;
        // quitCode is static and Job24 leaves it at 0; clearing it lets that test prove its own
        // Quit call.
        Application.quitCode = null;
        SceneManager.LoadScene("MainScene");
        Engine.Frame(0.02f);
    }

    static void Run(params string[] lines)
    {
        Array.ForEach(lines, Program.Command);
    }

    static GameObject Find(string name) => Program.Find(name);
    static Transform At(string name) => Find(name).transform;
    static Color ColorOf(string name, string property) => Find(name).GetComponent<Renderer>().material.GetColor(property);
    static ParticleSystem Particles(string name) => Find(name).GetComponent<ParticleSystem>();

    static void Near(Vector3 expected, Vector3 actual)
    {
        // Positions go through float sine and cosine, so they are compared within 1e-4 rather than
        // with the stub's 1e-5 ==.
        Assert.True((expected - actual).magnitude < 1e-4f, expected + " != " + actual);
    }

    static void Near(Quaternion expected, Quaternion actual)
    {
        Assert.Equal(new[] { expected.x, expected.y, expected.z, expected.w }, new[] { actual.x, actual.y, actual.z, actual.w }, (a, b) => Math.Abs(a - b) < 1e-4f);
    }

    [Fact]
    public void Job01PlanetSpinsTiltsAndScales()
    {
        Run("Planet speedSlider 100", "frames 2");
        // The expected 5 degrees about y are the whole turn so far, including the constructor's
        // frame at the starting speed of 1.
        Near(Quaternion.AngleAxis(5, Vector3.up), At("Planet").rotation);
        Run("Planet xSlider 30");
        // No frame runs after the tilt, so the command itself must apply it; the tilt quaternion
        // sits on the left, turning about the world x axis after the spin.
        Near(Quaternion.AngleAxis(30, new Vector3(1, 0, 0)) * Quaternion.AngleAxis(5, Vector3.up), At("Planet").rotation);
        Run("Planet scaleSlider 2");
        Assert.Equal(new Vector3(2, 2, 2), At("Planet").localScale);
    }

    [Fact]
    public void Job02PlanetColoursFollowTheSliders()
    {
        Run("Planet sliderRed 0.9", "Planet sliderRimBlue 0.3", "frames 1");
        // Untouched channels read 1 because Scenes.Add starts every Slider at 1.
        Assert.Equal(new Color(0.9f, 1, 1, 1), ColorOf("Planet", "_Color"));
        Assert.Equal(new Color(1, 1, 0.3f, 1), ColorOf("Planet", "_RimColor"));
    }

    [Fact]
    public void Job03GlowFollowsTheSliders()
    {
        Run("Planet gSliderGreen 0.5", "Planet intensitySlider 3", "frames 1");
        Assert.Equal(new Color(1, 0.5f, 1, 1), Find("Glow").GetComponent<Light>().color);
        Assert.Equal(3, Find("Glow").GetComponent<Light>().intensity);
    }

    [Fact]
    public void Job04OnlyTheChosenTerrainIsActive()
    {
        // Index 1 picks the second object of the Terrain pair, Terrain2, which Scenes.Build made
        // hidden.
        Run("Planet SetDropdownIndex 1");
        Assert.False(Find("Terrain1").activeSelf);
        Assert.True(Find("Terrain2").activeSelf);
    }

    [Fact]
    public void Job05SurfaceTakesTheChosenTextures()
    {
        Run("Planet SetDropdownIndexSurf 1");
        Material material = Find("Planet").GetComponent<Renderer>().material;
        Assert.Equal("Surface2", material.GetTexture("_MainTex").name);
        Assert.Equal("Normal2", material.GetTexture("_Normal").name);
    }

    [Fact]
    public void Job06RingsAndAuraToggle()
    {
        Assert.False(Find("Rings").activeSelf);
        Assert.True(Find("Aura").activeSelf);
        Run("Planet toggleRings Rings", "Planet toggleAura Aura");
        Assert.True(Find("Rings").activeSelf);
        Assert.False(Find("Aura").activeSelf);
        Run("Planet toggleRings Rings");
        Assert.False(Find("Rings").activeSelf);
    }

    [Fact]
    public void Job07TerrainColours()
    {
        Run("Terrain1 sliderGreen 0.2", "Terrain1 sliderRimRed 0.1", "frames 1");
        Assert.Equal(new Color(1, 0.2f, 1, 1), ColorOf("Terrain1", "_Color"));
        Assert.Equal(new Color(0.1f, 1, 1, 1), ColorOf("Terrain1", "_RimColor"));
    }

    [Fact]
    public void Job08AtmosphereSpinsTiltsAndScales()
    {
        Run("Atmosphere speedSlider 100", "frames 1");
        Near(Quaternion.AngleAxis(3, Vector3.up), At("Atmosphere").rotation);
        Run("Atmosphere zSlider 30", "Atmosphere scaleSlider 1.5");
        Near(Quaternion.AngleAxis(30, new Vector3(0, 0, 1)) * Quaternion.AngleAxis(3, Vector3.up), At("Atmosphere").rotation);
        Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), At("Atmosphere").localScale);
    }

    [Fact]
    public void Job09AtmosphereRimColour()
    {
        Run("Atmosphere sliderRed 0.3", "frames 1");
        Assert.Equal(new Color(0.3f, 1, 1, 1), ColorOf("AtmoMesh1", "_RimColor"));
        Assert.Equal(new Color(0.3f, 1, 1, 1), ColorOf("AtmoMesh1", "_RimColorMask"));
    }

    [Fact]
    public void Job10ChosenAtmosphereTakesTheColour()
    {
        Run("Atmosphere SetDropdownIndex 1", "Atmosphere sliderBlue 0.4", "frames 1");
        Assert.False(Find("Atmo1").activeSelf);
        Assert.True(Find("Atmo2").activeSelf);
        Assert.Equal(new Color(1, 1, 0.4f, 1), ColorOf("AtmoMesh2", "_RimColorMask"));
        // AtmoMesh1 stays at all 1s, so the blue of 0.4 reached only the chosen mesh.
        Assert.Equal(new Color(1, 1, 1, 1), ColorOf("AtmoMesh1", "_RimColor"));
    }

    [Fact]
    public void Job11MoonColours()
    {
        Run("Moon sliderBlue 0.1", "Moon sliderRimGreen 0.6", "frames 1");
        Assert.Equal(new Color(1, 1, 0.1f, 1), ColorOf("Moon", "_Color"));
        Assert.Equal(new Color(1, 0.6f, 1, 1), ColorOf("Moon", "_RimColor"));
    }

    [Fact]
    public void Job12MoonSizeAndParticleSize()
    {
        Run("Moon scaleSlider 2");
        Assert.Equal(new Vector3(2, 2, 2), At("Moon").localScale);
        // The stub's start size begins at 1, so 1.4 shows that the script set it from the scale of
        // 2.
        Assert.Equal(1.4f, Particles("Moon").main.startSize, 1e-5f);
    }

    [Fact]
    public void Job13MoonOrbitsThePlanetAndSpins()
    {
        // Start puts the moon, placed at (4, 0, 0), at radius 2; each frame turns it 0.5 degrees about
        // the planet and 0.5 more on its own up axis.
        Run("frames 9");
        // Ten frames count here, the constructor's and these nine, and ten steps of 0.5 give -5
        // degrees about the planet. RotateAround also turns the rotation by 0.5 each frame, and
        // the spin adds 0.5 more, so the rotation reaches -10.
        Near(Quaternion.AngleAxis(-5, Vector3.up) * new Vector3(2, 0, 0), At("Moon").position);
        Near(Quaternion.AngleAxis(-10, Vector3.up), At("Moon").rotation);
    }

    [Fact]
    public void Job14AxisChangeGlidesBackToTheStart()
    {
        Run("frames 19", "Moon AxisAdjust 1");
        float before = (At("Moon").position - new Vector3(2, 0, 0)).magnitude;
        Run("frames 1");
        // Twenty frames at 0.5 degrees leave the moon 0.35 from (2, 0, 0); one more frame of 0.02
        // seconds brings it 0.02 closer.
        Assert.Equal(before - 0.02f, (At("Moon").position - new Vector3(2, 0, 0)).magnitude, 1e-4f);
    }

    [Fact]
    public void Job15OrbitRadiusAndSpeed()
    {
        Run("Moon RadiusAdjust 3", "Moon SpeedAdjust -50");
        Assert.Equal(3, At("Moon").position.magnitude, 1e-4f);
        Vector3 before = At("Moon").position;
        Run("frames 1");
        Near(Quaternion.AngleAxis(-1, Vector3.up) * before, At("Moon").position);
        // An axis change then glides back to the start point at the new radius.
        Run("Moon AxisAdjust 1", "frames 4");
        Near(new Vector3(3, 0, 0), At("Moon").position);
    }

    [Fact]
    public void Job16RingColoursFadeInAndOut()
    {
        Run("Planet toggleRings Rings", "Rings sliderRed1 0.1", "Rings sliderBlue2 0.2", "frames 1");
        Assert.True(Particles("Rings").colorOverLifetime.enabled);
        Gradient gradient = Particles("Rings").colorOverLifetime.color;
        // The colour keys hold the slider with suffix 1 at time 0 and the slider with suffix 2 at
        // time 1, with the other channels at 1.
        Assert.Equal(new[] { new GradientColorKey(new Color(0.1f, 1, 1, 1), 0), new GradientColorKey(new Color(1, 1, 0.2f, 1), 1) }, gradient.colorKeys);
        // The alpha keys fade in over the first fifth of a lifetime and fade out over the last
        // fifth.
        Assert.Equal(new[] { new GradientAlphaKey(0, 0), new GradientAlphaKey(1, 0.2f), new GradientAlphaKey(1, 0.8f), new GradientAlphaKey(0, 1) }, gradient.alphaKeys);
    }

    [Fact]
    public void Job17RingThicknessAndSize()
    {
        // The frame after the toggle gives the newly shown Rings their Start before the sliders
        // are set.
        Run("Planet toggleRings Rings", "frames 1", "Rings densitySlider 0.4", "Rings scaleSlider 3");
        Assert.Equal(0.4f, Particles("Rings").shape.donutRadius);
        Assert.Equal(new Vector3(3, 3, 3), At("Rings").localScale);
    }

    [Fact]
    public void Job18RingTypeCyclesBackToZero()
    {
        // ringTotal is 2 from Scenes.Build: two cycles reach 2, so the top value equals ringTotal,
        // and a third cycle wraps to 0.
        Run("Planet toggleRings Rings", "frames 1", "Rings cycleTypes", "Rings cycleTypes");
        Assert.Equal(2, Find("Rings").GetComponent<GenerateRings>().ringType);
        Run("Rings cycleTypes");
        Assert.Equal(0, Find("Rings").GetComponent<GenerateRings>().ringType);
    }

    [Fact]
    public void Job19TrailColoursStayOpaque()
    {
        Run("Trail sliderGreen1 0.3", "frames 1");
        Assert.True(Particles("Trail").colorOverLifetime.enabled);
        Gradient gradient = Particles("Trail").colorOverLifetime.color;
        Assert.Equal(new[] { new GradientColorKey(new Color(1, 0.3f, 1, 1), 0), new GradientColorKey(new Color(1, 1, 1, 1), 1) }, gradient.colorKeys);
        // Unlike the rings' alpha keys, both trail alpha keys are 1, so the trail never fades.
        Assert.Equal(new[] { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) }, gradient.alphaKeys);
    }

    [Fact]
    public void Job20TrailSpread()
    {
        Run("Trail densitySlider 0.7");
        Assert.Equal(0.7f, Particles("Trail").shape.radius);
    }

    [Fact]
    public void Job21MenuNavigation()
    {
        Run("UI subMenu AtmoMenu");
        Assert.True(Find("AtmoMenu").activeSelf);
        Assert.False(Find("RootMenu").activeSelf);
        Run("UI subSubMenu MoonMenu");
        Assert.False(Find("AtmoMenu").activeSelf);
        Assert.True(Find("MoonMenu").activeSelf);
        Assert.False(Find("RootMenu").activeSelf);
        // RootMenu is taken as a UIManager member name with no argument, not as the object of that
        // name.
        Run("UI RootMenu");
        Assert.True(Find("RootMenu").activeSelf);
        Assert.False(Find("MoonMenu").activeSelf);
    }

    [Fact]
    public void Job22CreditsPanelShowsAndHides()
    {
        SceneManager.LoadScene("MenuScene");
        Run("Menu CreateCredits");
        Assert.True(Find("Credits").activeSelf);
        Run("Menu DestroyCredits");
        Assert.False(Find("Credits").activeSelf);
    }

    [Fact]
    public void Job23ScenesChangeWithABlackFade()
    {
        // The colour is cleared first, so black afterwards proves that this load asked for it.
        Initiate.fadeColor = new Color();
        Run("Menu LoadMenuScene");
        Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
        Assert.Equal(Color.black, Initiate.fadeColor);
        // Loading cleared Engine.objects, so MainScene's objects are gone and Find throws.
        Assert.Throws<ArgumentException>(() => Find("Planet"));
        Run("Menu LoadMainScene");
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
        Assert.Throws<ArgumentException>(() => Find("Credits"));
    }

    [Fact]
    public void Job24QuitAsksForExitCodeZero()
    {
        Run("Menu QuitGame");
        Assert.Equal(0, Application.quitCode);
    }

    [Fact]
    public void DropdownSetToItsCurrentIndexRunsNoHandler()
    {
        Find("Terrain2").SetActive(true);
        // Terrain2 was shown by hand; index 0 is the Dropdown's starting value, and an unchanged
        // value raises no onValueChanged, so nothing hides it again.
        Run("Planet SetDropdownIndex 0");
        Assert.True(Find("Terrain2").activeSelf);
    }

    [Fact]
    public void OrbitGlideEndsThenOrbitsAboutTheNewAxis()
    {
        // The glide of 0.35 lands in 18 frames; the rest orbit about (1, 1, 0), which keeps x + y.
        Run("frames 19", "Moon AxisAdjust 1", "frames 30");
        Vector3 moon = At("Moon").position;
        // NotEqual uses the stub's == within 1e-5, so the moon has moved on past the start point.
        Assert.NotEqual(new Vector3(2, 0, 0), moon);
        Assert.Equal(2, moon.magnitude, 1e-3f);
        Assert.Equal(2, moon.x + moon.y, 1e-3f);
    }

    [Fact]
    public void ToggleFollowsItsFlagNotTheObject()
    {
        Find("Rings").SetActive(true);
        // Rings was shown by hand, yet the toggle leaves it shown, so toggling sets the script's
        // own flag rather than inverting activeSelf.
        Run("Planet toggleRings Rings");
        Assert.True(Find("Rings").activeSelf);
    }
}
