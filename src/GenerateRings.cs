using UnityEngine;

/// <summary>
/// Only the ring type counter is kept here; the prefabs and other fields are not read.
/// </summary>
public class GenerateRings : MonoBehaviour
{
    public Color ringColor;

    public int ringType;
    public int ringTotal;

    public GameObject discRingPrefab;
    public GameObject chunkPrefab;
    public GameObject bandRingprefab;

    public float axis;
    public float radius;

    // Start is called before the first frame update
    void Start()
    {
        ringType = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void cycleTypes()
    {
        ringType++;
        // Types run from 0 to ringTotal inclusive, so ringTotal 2 cycles through 0, 1, 2, 0.
        if (ringType > ringTotal)
        {
            ringType = 0;
        }
    }
}
