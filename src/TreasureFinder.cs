/*
 * Runs a grid treasure hunt. Each question builds a random path of direction legs from the
 * bottom-left cell, shows the current leg's step count and direction, and moves a marker one cell
 * per arrow key or on-screen arrow press. Each move tweens the marker into the new cell, and when
 * the tween finishes CheckMove compares that move with the current leg. A wrong direction drops a
 * hole, costs a life and restarts the path. Finishing every leg shows the chest and a particle
 * effect, and when that effect ends the game either finishes after toAsk questions or calls putQ
 * for a path one leg longer.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using System;
using EduUtils.Sound;

public class TreasureFinder : GeografieGameScript
{


	public int toAsk = 5;
	public float moveSpeed = 0.3f;
	public LifeHUD lifeHUD;

	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip badFX;
	public AudioClip moveFX;

	public ObjectSequence[] digits;
	public ObjectSequence textDirection;

	public GameObject[] buttons;
	public GameObject holePrefab;

	public GameObject chest;
	public GameObject spot;
	public GridRep grid;

	public ParticleSystemCleaner goodEffectPrefab;

	/// <summary>
	/// Row index into grid: GoUp decreases it and GoDown increases it, while spotYCoord is the
	/// column.
	/// </summary>
	int spotXCoord = 5;
	int spotYCoord;

	/// <summary>
	/// putQ increments this before building each path, so the first question has three legs, the
	/// second four, and so on.
	/// </summary>
	int directionsToAsk = 2;

	int asked;

	/// <summary>
	/// False while no path is active, such as after the chest is found or the game is lost, and
	/// both input handlers ignore events then.
	/// </summary>
	public bool canClick;

	MoveCoord[] path;
	Randomizer rndNumberOfMoves;

	int currentPathMoveIndex;

	List<GameObject> holes;

	/// <summary>
	/// Set when a move tween starts and cleared in CheckMove, so no new move can begin until the
	/// marker has arrived.
	/// </summary>
	public bool isMoving;
	int nrOfSteps;

	KeyboardEventSystem keyboard;

	[ReadOnly]
	public bool moveLeft;
	[ReadOnly]
	public bool moveRight;
	[ReadOnly]
	public bool moveUp;
	[ReadOnly]
	public bool moveDown;

	SoundManager sManager;

	SoundClip goodFXClip;
	SoundClip badFXClip;
	SoundClip moveFXClip;
	SoundClip bgClip;

	void Start ()
	{
		SoundManager.reset ();
		sManager = SoundManager.getInstance ();

		bgClip = sManager.addSound (bg, "BACKGROUND");
		bgClip.RelativeVolume = 0.126f;

		goodFXClip = sManager.addSound (goodFX, "SFX");
		badFXClip = sManager.addSound (badFX, "SFX");
		moveFXClip = sManager.addSound (moveFX, "SFX");

		sManager.Play (bgClip).loop = true;


		keyboard = KeyboardEventSystem.getInstance ();
		keyboard.addKey (KeyCode.LeftArrow);
		keyboard.addKey (KeyCode.RightArrow);
		keyboard.addKey (KeyCode.UpArrow);
		keyboard.addKey (KeyCode.DownArrow);
		// WASD keys are mapped onto the arrow keys, so the handler only needs to test arrow codes.
		keyboard.addMap (KeyCode.A, KeyCode.LeftArrow);
		keyboard.addMap (KeyCode.D, KeyCode.RightArrow);
		keyboard.addMap (KeyCode.W, KeyCode.UpArrow);
		keyboard.addMap (KeyCode.S, KeyCode.DownArrow);
		keyboard.KeyBoardEvent += keyboard_KeyBoardEvent;

		buttons [0].AddComponent<SequenceMouseEvent> ().MouseEvent += ArrowClicked;
		buttons [1].AddComponent<SequenceMouseEvent> ().MouseEvent += ArrowClicked;
		buttons [2].AddComponent<SequenceMouseEvent> ().MouseEvent += ArrowClicked;
		buttons [3].AddComponent<SequenceMouseEvent> ().MouseEvent += ArrowClicked;
		MouseEventProccessor.Instance.captureMouseMouveEvents = true;

		// Builds and shows the first question, and input stays blocked until it sets canClick.
		putQ ();
	}

	void keyboard_KeyBoardEvent (KeyboardEventType keyboardEventType, KeyCode keyCode)
	{
		if (!canClick) {
			return;
		}
		if (keyboardEventType == KeyboardEventType.PRESSED) {
			if (keyCode == KeyCode.LeftArrow) {
				GoLeft ();
				return;
			}
			if (keyCode == KeyCode.RightArrow) {
				GoRight ();
				return;
			}
			if (keyCode == KeyCode.UpArrow) {
				GoUp ();
				return;
			}
			if (keyCode == KeyCode.DownArrow) {
				GoDown ();
				return;
			}
		}
	}

	void GoUp ()
	{
		if (isMoving) {
			return;
		}
		if (spotXCoord > 0) {
			spotXCoord--;
			// Reparents the marker to the target cell and tweens its local position to zero, so it
			// slides into that cell.
			spot.transform.parent = grid [spotXCoord] [spotYCoord].transform;
			sManager.Play(moveFXClip);
			spot.transform.DOLocalMove (Vector3.zero, moveSpeed).SetEase (Ease.Linear).OnComplete (() => {
				CheckMove (CoordinateUtils.UP);
			});
			isMoving = true;
		}
	}

	void GoRight ()
	{
		if (isMoving) {
			return;
		}
		if (spotYCoord < grid.cols - 1) {
			spotYCoord++;
			spot.transform.parent = grid [spotXCoord] [spotYCoord].transform;
			sManager.Play(moveFXClip);
			spot.transform.DOLocalMove (Vector3.zero, moveSpeed).SetEase (Ease.Linear).OnComplete (() => {
				CheckMove (CoordinateUtils.RIGHT);
			});
			isMoving = true;
		}
	}

	void GoDown ()
	{
		if (isMoving) {
			return;
		}
		if (spotXCoord < grid.rows - 1) {
			spotXCoord++;
			spot.transform.parent = grid [spotXCoord] [spotYCoord].transform;
			sManager.Play(moveFXClip);
			spot.transform.DOLocalMove (Vector3.zero, moveSpeed).SetEase (Ease.Linear).OnComplete (() => {
				CheckMove (CoordinateUtils.DOWN);
			});
			isMoving = true;
		}
	}

	void GoLeft ()
	{
		if (isMoving) {
			return;
		}
		if (spotYCoord > 0) {
			spotYCoord--;
			spot.transform.parent = grid [spotXCoord] [spotYCoord].transform;
			sManager.Play(moveFXClip);
			spot.transform.DOLocalMove (Vector3.zero, moveSpeed).SetEase (Ease.Linear).OnComplete (() => {
				CheckMove (CoordinateUtils.LEFT);
			});
			isMoving = true;
		}
	}

	void ArrowClicked (ObjectSequence target, MouseEventType type)
	{
		if (!canClick) {
			return;
		}
		// Shows the pressed image (child 1) and moves by the button's name prefix, and a release
		// restores child 0.
		if (type == MouseEventType.DOWN || type == MouseEventType.PRESSED) {
			target.setCurrentChildIndex (1);
			if (target.name.StartsWith ("up")) {
				GoUp ();
				return;
			}
			if (target.name.StartsWith ("down")) {
				GoDown ();
				return;
			}
			if (target.name.StartsWith ("left")) {
				GoLeft ();
				return;
			}
			if (target.name.StartsWith ("right")) {
				GoRight ();
				return;
			}
		}
		if (type == MouseEventType.UP) {
			target.setCurrentChildIndex (0);
		}
	}

	/// <summary>
	/// Does the same swap as ClickButton for any button pair, and the wait only takes effect when
	/// it runs as a coroutine.
	/// </summary>
	IEnumerator ButtonClickEffect (GameObject button, GameObject buttonClicked)
	{
		buttonClicked.SetActive (true);
		button.SetActive (false);
		yield return new WaitForSeconds (0.1f);
		button.SetActive (true);
		buttonClicked.SetActive (false);
	}

	/// <summary>
	/// Runs when a move tween finishes, with the direction the marker just moved, and nrOfSteps
	/// counts moves made within the current leg.
	/// </summary>
	void CheckMove (int direction)
	{
		isMoving = false;
		nrOfSteps++;
		if (path [currentPathMoveIndex].direction != direction) {
			Debug.Log ("BAD DIRECTION");
			sManager.Play(badFXClip);
			// The hole marks the cell where the wrong move landed, and holes stay until the
			// question is solved.
			GameObject hole = Instantiate (holePrefab, grid [spotXCoord] [spotYCoord].transform.position, Quaternion.identity);
			holes.Add (hole);
			if (lifeHUD.decreaseLifes () == 0) {
				DOTween.KillAll ();
				Debug.Log ("END GAME BAD");
				canClick = false;
				die (0);
				return;
			}

			// With lives left, the attempt restarts from the first leg at the bottom-left cell.
			nrOfSteps = 0;
			currentPathMoveIndex = 0;
			ShowInstruction (currentPathMoveIndex);
			spotXCoord = grid.rows - 1;
			spotYCoord = 0;
			spot.transform.parent = grid [spotXCoord] [spotYCoord].transform;
			spot.transform.localPosition = Vector3.zero;
			return;
		}

		// For example, a leg of 4 to the right completes on the fourth right move and the next
		// leg's instruction is shown. Adjacent legs never share a direction, so a fifth right move
		// counts as wrong.
		if (nrOfSteps >= path [currentPathMoveIndex].nrOfMoves) {
			nrOfSteps = 0;
			currentPathMoveIndex++;
			if (currentPathMoveIndex >= directionsToAsk) {
				// The last leg is complete, so the chest appears where the marker stands, and
				// GoodEffectDone continues once the particle effect finishes.
				chest.transform.position = grid [spotXCoord] [spotYCoord].transform.position;
				chest.SetActive (true);
				spot.SetActive (false);
				canClick = false;
				Debug.Log ("CHEST FOUND!");
				sManager.Play(goodFXClip);
				Instantiate(goodEffectPrefab,grid [spotXCoord] [spotYCoord].transform.position,Quaternion.identity).ParticleSystemDone+=GoodEffectDone;
			} else {
				ShowInstruction (currentPathMoveIndex);
			}
		}
	}

	void GoodEffectDone (ParticleSystemEvent target)
	{
		spot.SetActive (true);
		chest.SetActive (false);
		// putQ increments asked for each question, so this ends the game once toAsk questions have
		// been solved.
		if (asked >= toAsk) {
			Debug.Log ("END GAME GOOD");
			die (1);
			return;
		}
		foreach (GameObject h in holes) {
			Destroy (h);
		}
		putQ ();
	}

	/// <summary>
	/// Resets the marker and counters for a new question, then builds the path by random retries. A
	/// candidate leg is kept only if all its steps stay inside the grid and it neither repeats nor
	/// reverses the previous leg's direction.
	/// </summary>
	void putQ ()
	{
		asked++;
		directionsToAsk++;
		currentPathMoveIndex = 0;
		nrOfSteps = 0;
		holes = new List<GameObject> ();
		spotXCoord = grid.rows - 1;
		spotYCoord = 0;
		spot.transform.parent = grid [spotXCoord] [spotYCoord].transform;
		spot.transform.localPosition = Vector3.zero;
		path = new MoveCoord[directionsToAsk];


		int dir, step;

		bool ok;

		int currX = spotXCoord;
		int currY = spotYCoord;

		int i = 0;
		while (i < directionsToAsk) {
			// Random.Range with ints excludes the upper bound, so dir is 0 to 3, vertical steps
			// are 2 to 5 and horizontal steps are 2 to 12.
			dir = UnityEngine.Random.Range (0, 4);

			if (dir == CoordinateUtils.UP || dir == CoordinateUtils.DOWN) {
				step = UnityEngine.Random.Range (2, 6);
			} else {
				step = UnityEngine.Random.Range (2, 13);
			}
			// currX and currY track where the path built so far ends, so each leg is checked from
			// that cell.
			ok = true;

			switch (dir) {
			case CoordinateUtils.UP:
				for (int j = 1; j <= step; j++) {
					if (currX - j < 0) {
						ok = false;
						break;
					}
				}
				if (i > 0) {
					if (path [i - 1].direction == CoordinateUtils.DOWN) {
						ok = false;
					}
					if (path [i - 1].direction == dir) {
						ok = false;
					}
				}
				if (ok) {
					currX = currX - step;
				}
				break;

			case CoordinateUtils.RIGHT:
				for (int j = 1; j <= step; j++) {
					if (currY + j >= grid.cols) {
						ok = false;
						break;
					}
				}
				if (i > 0) {
					if (path [i - 1].direction == CoordinateUtils.LEFT) {
						ok = false;
					}
					if (path [i - 1].direction == dir) {
						ok = false;
					}
				}
				if (ok) {
					currY = currY + step;
				}
				break;

			case CoordinateUtils.DOWN:
				for (int j = 1; j <= step; j++) {
					if (currX + j >= grid.rows) {
						ok = false;
						break;
					}
				}
				if (i > 0) {
					if (path [i - 1].direction == CoordinateUtils.UP) {
						ok = false;
					}
					if (path [i - 1].direction == dir) {
						ok = false;
					}
				}
				if (ok) {
					currX = currX + step;
				}
				break;

			case CoordinateUtils.LEFT:
				for (int j = 1; j <= step; j++) {
					if (currY - j < 0) {
						ok = false;
						break;
					}
				}
				if (i > 0) {
					if (path [i - 1].direction == CoordinateUtils.RIGHT) {
						ok = false;
					}
					if (path [i - 1].direction == dir) {
						ok = false;
					}
				}
				if (ok) {
					currY = currY - step;
				}
				break;
			}
			// A rejected leg leaves i unchanged, so the loop draws again for the same slot.
			if (!ok) {
				continue;
			}
			path [i] = new MoveCoord ();
			path [i].direction = dir;
			path [i].nrOfMoves = step;
			i++;
		}
		ShowInstruction (0);
		canClick = true;
	}


	/// <summary>
	/// Shows a leg's step count with two digit objects and its direction by child index. Counts
	/// below 10 hide the tens digit and select the count as the units child, while 12, for example,
	/// shows child 1 in the tens digit and child 2 in the units digit.
	/// </summary>
	void ShowInstruction (int pathIndex)
	{
		digits [0].gameObject.SetActive (false);
		digits [1].gameObject.SetActive (true);
		if (path [pathIndex].nrOfMoves < 10) {
			digits [1].setCurrentChildIndex (path [pathIndex].nrOfMoves);
		} else {
			digits [0].gameObject.SetActive (true);
			if (path [pathIndex].nrOfMoves == 10) {
				digits [0].setCurrentChildIndex (1);
				digits [1].setCurrentChildIndex (0);
			} else if (path [pathIndex].nrOfMoves == 11) {
				digits [0].setCurrentChildIndex (1);
				digits [1].setCurrentChildIndex (1);
			}else if (path [pathIndex].nrOfMoves == 12) {
				digits [0].setCurrentChildIndex (1);
				digits [1].setCurrentChildIndex (2);
			}
		}
		// The direction value itself is the child index of textDirection.
		textDirection.setCurrentChildIndex (path [pathIndex].direction);
	}
}
