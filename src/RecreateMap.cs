/*
 * Runs a level-based map puzzle. On each level one slot in sets flashes, and every sequence in
 * pieces shows a piece, exactly one of them the flashing slot's piece. Clicking that piece flies a
 * copy into the slot and asks the next slot. When a level's slots run out, an effect plays and the
 * next level starts; after the last level the game is won.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using DG.Tweening;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class RecreateMap : GeografieGameScript 
{
	public LifeHUD lifeHUD;
	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip badFX;
	public GameObject[] levels;
	public MultiDimensionalGameObjectArray[] sets;
	public MultiDimensionalGameObjectArray[] pieces;
	public GameObject[] piecePrefabs;
	public ParticleSystemCleaner goodEffectPrefaB;
	
	public bool canClick;

	private Randomizer rndPiece;
	private int currentLevel;
	private int currentGoodPieceIndex;
	private List<GameObject> clickedPieces;
	private List<GameObject> instantiatedPieces;
	private TimeCalculator timeCalc = new TimeCalculator(1f,0.1f);
    private SoundManager sManager;
    private SoundClip goodFXClip, badFXClip, bgClip;
	
	void Start () 
	{
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        bgClip.RelativeVolume = 0.126f;
        sManager.Play(bgClip).loop = true;
        currentLevel = 0;
		// Slot draws start at 1 and are shifted down by one in putQ.
		rndPiece = new Randomizer(1,sets[currentLevel].Length,false);
        instantiatedPieces = new List<GameObject>();
		putQ();
	}
	
	private void putQ()
	{
		clickedPieces = new List<GameObject>();
		currentGoodPieceIndex = rndPiece.getRandom(false)-1;
		// Picks which sequence shows the correct piece; all others get decoys.
		var goodSequenceIndex = Random.Range(0, pieces[currentLevel].Length);
		var pieceSetLength = pieces[currentLevel].elements[0].GetComponent<ObjectSequence>().children.Length;
        // Decoys are drawn from the child count of the first sequence, so all sequences are
        // assumed to hold the same set of pieces.
        Randomizer rnd = new Randomizer(1, pieceSetLength, false);
		for (var i = 0; i < pieces[currentLevel].Length; i++)
		{
			var seq = pieces[currentLevel].elements[i].GetComponent<ObjectSequence>();
			if (i == goodSequenceIndex)
			{
				seq.setCurrentChildIndex(currentGoodPieceIndex);
			}
			else
			{
				int randomPieceIndex;
				// Repeats the draw until it differs from the correct piece, so only one sequence
				// shows the answer.
				do
				{
					randomPieceIndex = rnd.getRandom(false) - 1;
				} while (randomPieceIndex == currentGoodPieceIndex);

				seq.setCurrentChildIndex(randomPieceIndex);
			}
			// The handler goes on whichever child is shown, and GetOrAddComponent reuses an
			// existing event component.
			seq.CurrentChild.GetOrAddComponent<MouseEventSystem>().MouseEvent += PiecesClicked;
		}
		levels[currentLevel].SetActive(true);
		// Flashes the target slot every half second until CancelInvoke on a good click.
		InvokeRepeating("FlashPieceOnMap",0,0.5f);
		canClick = true;
	}
	
	private void PiecesClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick && !clickedPieces.Contains(target))
        {
			// A piece's identity comes from its name: a piece named "4" matches index 3.
			if (int.Parse (target.name)-1==currentGoodPieceIndex)
			{
				Debug.Log("GOOD CLICK");
                sManager.Play(goodFXClip);
                CancelInvoke();
				canClick=false;
				GameObject pieceClone = Instantiate(piecePrefabs[currentLevel],target.transform.position,Quaternion.identity);
				var seq = pieceClone.GetComponent<ObjectSequence>();
				seq.setCurrentChildIndex(currentGoodPieceIndex);
				instantiatedPieces.Add(pieceClone);
				// The slot is hidden while the copy flies in, so the copy takes its place.
				sets[currentLevel].elements[currentGoodPieceIndex].SetActive(false);
				var time = timeCalc.calcTime(target.transform.position, sets[currentLevel].elements[currentGoodPieceIndex].transform.position); 
				pieceClone.transform.DOMove(sets[currentLevel].elements [currentGoodPieceIndex].transform.position,time).SetEase(Ease.Linear);
				seq.CurrentChild.transform.DOScale(Vector3.one,time).SetEase(Ease.Linear);
				// NextPiece waits just past the flight time so the copy has landed first.
				Invoke ("NextPiece",time+0.01f);
			}
			else
			{
				Debug.Log("BAD CLICK");
                sManager.Play(badFXClip);
                clickedPieces.Add(target);
				var lifes = lifeHUD.decreaseLifes();
				if(lifes==0)
				{
					Debug.Log("END GAME BAD");
					canClick = false;
					die(0);
				}
			}
		}
	}
	
	private void NextPiece()
	{
		if(!rndPiece.randomRule.hasNumbersLeft())
		{
            // With no slots left, the effect plays at a fixed position, and its completion
            // advances the level.
            Instantiate(goodEffectPrefaB,new Vector3(-3.6f,0.36f,0),Quaternion.identity).ParticleSystemDone+=GoodEffectDone;
			return;
		}
		putQ();
	}
	
	private void GoodEffectDone(ParticleSystemEvent target)
	{
        Debug.Log("Load next level");
		currentLevel++;
		if (currentLevel>=levels.Length) 
		{
			Debug.Log("END GAME GOOD");
			canClick = false;
			die(1);
		}
		else
		{
			// The previous level and its placed copies are cleared before the next level's slots
			// are drawn.
			levels[currentLevel-1].SetActive(false);
			foreach(GameObject g in instantiatedPieces)
			{
				Destroy(g);
			}
            instantiatedPieces = new List<GameObject>();
			rndPiece = new Randomizer(1,sets[currentLevel].Length,false);
			putQ();
        }
	}
	
	private void FlashPieceOnMap()
	{
		// Flips the slot's sprite renderer on each call, which InvokeRepeating makes a blink.
		var sp = sets[currentLevel].elements [currentGoodPieceIndex].GetComponent<SpriteRenderer>();
		sp.enabled = !sp.enabled;
	}
}
