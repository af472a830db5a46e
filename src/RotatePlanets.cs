/*
 * Moves the object endlessly up or down between y -6.33 and 6.74 at a random speed, jumping back
 * to the starting edge after each pass. It also spins in z with a random period.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.GameUtil;

public class RotatePlanets : MonoBehaviour {

    private int direction;
    private float directionSpeed;
    private float rotateTime;
    private TimeCalculator timeCalc;
	// Use this for initialization
	private void Start () {
        // With int bounds Random.Range excludes the upper one, so this is 0 (move down) or 1 (move
        // up).
        direction = Random.Range(0, 2);
        directionSpeed = Random.Range (4f, 7f);
        timeCalc = new TimeCalculator(12, directionSpeed);
        MovePlanet ();
        rotateTime = Random.Range (1f, 5f);
        transform.DORotate (new Vector3(0, 0, -360), rotateTime, RotateMode.LocalAxisAdd).SetEase (Ease.Linear).SetLoops (-1, LoopType.Restart);
    }

    private void MovePlanet()
    {
        if (direction == 0)
        {
            // At or below the bottom edge the object jumps to the top before the next leg. Each
            // tween after the first therefore covers the full span, and OnComplete chains the next
            // one.
            if (transform.position.y <= -6.33f)
            {
                transform.position = new Vector3(transform.position.x, 6.74f, transform.position.z);
            }
            float secs = timeCalc.calcTime(transform.position, new Vector3(transform.position.x, -6.33f, transform.position.z));
            transform.DOMoveY(-6.33f, secs).SetEase(Ease.Linear).OnComplete(MovePlanet);
        }
        else
        {
            if (transform.position.y >= 6.74f)
            {
                transform.position = new Vector3(transform.position.x, -6.33f, transform.position.z);
            }
            float secs = timeCalc.calcTime(transform.position, new Vector3(transform.position.x, 6.74f, transform.position.z));
            transform.DOMoveY(6.74f, secs).SetEase(Ease.Linear).OnComplete(MovePlanet);
        }
    }
	
}
