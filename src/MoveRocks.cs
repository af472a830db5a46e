/*
 * Moves a rock back and forth between y = 4.62 and y = -4.83, each leg starting the other when it
 * completes; direction picks the first leg.
 */
using DG.Tweening;
using UnityEngine;

public class MoveRocks : MonoBehaviour
{

    public float minDirectionSpeed = 2;
    public float maxDirectionSpeed = 4;

    public int direction;
    [ReadOnly]
    public float directionSpeed;

    void Start()
    {
        // Used as each leg's duration in seconds, so a larger value makes a slower rock.
        directionSpeed = UnityEngine.Random.Range(minDirectionSpeed, maxDirectionSpeed);

        MoveRock();
    }

    void MoveRock()
    {
        if (direction == 0)
        {
            MoveDown();
        }
        else
        {
            MoveUp();
        }
    }

    void MoveUp()
    {
        transform.DOMoveY(4.62f, directionSpeed).SetEase(Ease.Linear).OnComplete(MoveDown);
    }

    void MoveDown()
    {
        transform.DOMoveY(-4.83f, directionSpeed).SetEase(Ease.Linear).OnComplete(MoveUp);
    }
}
