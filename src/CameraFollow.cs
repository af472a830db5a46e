/*
 * While the satellite flies, the camera slides sideways to the satellite's x, clamped to 0..59,
 * and keeps its own y and z. Example: a satellite at x = 72 puts the camera at 59.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public PlanetHopping mainScript;
    
    public Transform satelliteTransform;

    Vector3 newPos;

    void Update()
    {
        if (!mainScript.isSatelliteInOrbit)
        {
            newPos = new Vector3(satelliteTransform.position.x, transform.position.y, transform.position.z);

            if (newPos.x < 0)
            {
                newPos.x = 0;
            }

            if (newPos.x > 59)
            {
                newPos.x = 59;
            }

            transform.position = newPos;
        }

    }
}
