/*
 * Moves a planet without end up or down at a random speed, wrapping it to the opposite edge of the
 * band from -6.33 to 6.74. Start picks the direction and speed once, and MovePlanet tweens to the
 * far edge and calls itself again when the tween completes.
 */
using DG.Tweening;
using EduUtils.Visual;
using UnityEngine;

public class MovePlanets : MonoBehaviour
{

    public float minDirectionSpeed = 4;
    public float maxDirectionSpeed = 7;

    [ReadOnly]
    public int direction;
    [ReadOnly]
    public float directionSpeed;

    TimeCalculator timeCalc;

    void Start()
    {
        // The int Range excludes its upper bound, so direction is 0 (down) or 1 (up).
        direction = UnityEngine.Random.Range(0, 2);
        directionSpeed = UnityEngine.Random.Range(minDirectionSpeed, maxDirectionSpeed);

        timeCalc = new TimeCalculator(12, directionSpeed);

        MovePlanet();
    }

    void MovePlanet()
    {
        float time;

        if (direction == 0)
        {
            // A planet at or past the bottom edge jumps to the top before the next leg, so every
            // leg after the first crosses the whole band.
            if (transform.position.y <= -6.33f)
            {
                transform.position = new Vector3(transform.position.x, 6.74f, transform.position.z);
            }

            time = timeCalc.calcTime(transform.position, new Vector3(transform.position.x, -6.33f, transform.position.z));
            transform.DOMoveY(-6.33f, time).SetEase(Ease.Linear).OnComplete(MovePlanet);
        }
        else
        {
            if (transform.position.y >= 6.74f)
            {
                transform.position = new Vector3(transform.position.x, -6.33f, transform.position.z);
            }

            time = timeCalc.calcTime(transform.position, new Vector3(transform.position.x, 6.74f, transform.position.z));
            transform.DOMoveY(6.74f, time).SetEase(Ease.Linear).OnComplete(MovePlanet);
        }
    }
}
