/*
 * Spins the object by -360 degrees around z every rotateTime seconds, forever. rotateTime is drawn
 * once at start from the min/max range.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.GameUtil;

public class RotateSpaceObject : MonoBehaviour
{
    public float minRotateSpeed = 3f;
    public float maxRotateSpeed = 5f;
    [ReadOnly]
    public float rotateTime;

    private void Start()
    {
        rotateTime = Random.Range (minRotateSpeed, maxRotateSpeed);
        transform.DORotate (new Vector3(0, 0, -360), rotateTime, RotateMode.LocalAxisAdd).SetEase (Ease.Linear).SetLoops (-1, LoopType.Restart);
    }
}
