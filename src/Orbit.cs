/*
 * Orbits the object tagged Planet while spinning about its own up axis. After a slider changes the
 * axis tilt, the orbit pauses until the object slides back to its recorded starting position.
 */
using UnityEngine;
using UnityEngine.UI;

public class Orbit : MonoBehaviour
{
    public float radius = 2;
    public float rotationSpeed = -25;
    public float orbitSpeed = -25;
    GameObject planet;
    Transform center;
    Vector3 axis;
    Vector3 startingPosition;
    bool isAxisChanged;

    // Use this for initialization
    void Start()
    {
        planet = GameObject.FindWithTag("Planet");
        center = planet.transform;
        axis = planet.transform.up;
        // Puts the object on the radius along its current direction from the centre: with the
        // centre at the origin, (3, 0, 4) and radius 2 gives (1.2, 0, 1.6).
        transform.position = ((transform.position - center.position).normalized * radius) + center.position;

        startingPosition = transform.position;

    }

    // Update is called once per frame
    void Update()
    {
        if (isAxisChanged)
        {
            if (transform.position != startingPosition)
            {
                // Moves at most one unit per second, so the orbit stays paused until the point is
                // reached.
                transform.position = Vector3.MoveTowards(transform.position, startingPosition, Time.deltaTime * 1);
            }

            else
            {
                isAxisChanged = false;
            }
        }

        else
        {
            transform.RotateAround(center.position, axis, orbitSpeed * Time.deltaTime);
            transform.Rotate(transform.up * rotationSpeed * Time.deltaTime, Space.World);
        }
    }

    public void AxisAdjust(Slider slider)
    {
        axis.x = slider.value;
        isAxisChanged = true;
    }

    public void RadiusAdjust(Slider slider)
    {
        radius = slider.value;
        transform.position = ((transform.position - center.position).normalized * radius) + center.position;
        // startingPosition is rescaled too, so the return after an axis change lands on the new
        // radius.
        startingPosition = ((startingPosition - center.position).normalized * radius) + center.position;
    }

    public void SpeedAdjust(Slider slider)
    {
        orbitSpeed = slider.value;
    }
}
