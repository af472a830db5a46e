/*
 * Runs a timed star-finding game. Several boxes spin random words and then each settles on the
 * name of a star that no other box is showing. A jet flies toward that star while a countdown
 * runs. Clicking the named star scores a point, turns the jet back and locks the star for ten
 * seconds, and a countdown that reaches zero explodes the star and sends its jet on past it.
 * isSpinnings holds one flag per box that every spin, flash and countdown coroutine checks: true
 * means spinning or cleared, false means a name is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;
using DG.Tweening;

public class FindRegions : GeografieGameScript 
{
	public LifeHUD lifeHUD;
	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip badFX;
	public AudioClip explosionFX;
	public ObjectSequence[] boxNames;
	public ObjectSequence[] randomTexts;
	public ObjectSequence[] boxSeconds;
	public GameObject[] highlights;
	public GameObject[] stars;
	public ParticleSystemCleaner boomEffectPrefab;
	public GameObject jetPrefab;
	public Transform[] jetSpawnPoints;
	public int scoreToWin = 30;
	
	public bool canClick;

	private Randomizer rndMap;
    private Randomizer rndJetSpawnPoint;
    /// <summary>
    /// Sized from boxNames, so randomTexts, boxSeconds and highlights are indexed in step with it
    /// and need at least as many entries.
    /// </summary>
    private bool[] isSpinnings;
	/// <summary>
	/// Holds at most one jet per star; RedirectJet removes the entry as soon as the jet turns away,
	/// so a later name for that star can launch a new one.
	/// </summary>
	private Dictionary<int,GameObject> jets = new Dictionary<int, GameObject>();
	/// <summary>
	/// Stars not locked by a recent good click; only these can be drawn as box names.
	/// </summary>
	private List<int> availableStarIndexes;
	/// <summary>
	/// Stars whose names are on display; the draw in StopSpinning skips these so no two boxes name
	/// the same star.
	/// </summary>
	private List<int> starNamesInBoxIndexes;
	private int score;
	/// <summary>
	/// Shared by all boxes, but StartCoroutine runs CountDown up to its first yield at once, so
	/// CountDown reads the value StopSpinning has just set.
	/// </summary>
	private int countDownTime;
	private TimeCalculator timeCalc = new TimeCalculator(1f,0.5f);
    private SoundManager sManager;
    private SoundClip goodFXClip, badFXClip, explosionFXClip, bgClip;
	
	void Start () 
	{
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        explosionFXClip = sManager.addSound(explosionFX, "SFX");
        bgClip.RelativeVolume = 0.126f;
        sManager.Play(bgClip).loop = true;

        // Every box starts flagged as spinning so the word spin in putQ runs until StopSpinning
        // clears the flag.
        isSpinnings = new bool[boxNames.Length];
        for (var i = 0; i < isSpinnings.Length; i++)
        {
            isSpinnings[i] = true;
        }
        availableStarIndexes = new List<int>();
        starNamesInBoxIndexes = new List<int>();
		for (var i = 0; i < stars.Length; i++)
		{
			// The handler is removed on a good click and added back by DeselectStar, so a locked
			// star ignores clicks.
			stars[i].AddComponent<MouseEventSystem>().MouseEvent+=StarClicked;
			availableStarIndexes.Add(i);
		}
        // StopSpinning subtracts one from each draw to index jetSpawnPoints, whose indexes 0 to 3
        // the exit switch maps.
        rndJetSpawnPoint = new Randomizer(1, 4, false);
		putQ();
	}
	
	private void StarClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
		{
			// A click is good only if the star's name is currently shown in some box.
			var starIndex = System.Array.IndexOf(stars,target);
			if(starNamesInBoxIndexes.Contains(starIndex))
			{
				Debug.Log("GOOD CLICK");
                sManager.Play(goodFXClip);
				target.GetComponent<MouseEventSystem>().MouseEvent-=StarClicked;
				target.GetComponent<ObjectSequence>().setCurrentChildIndex(1);
				target.transform.GetChild(2).gameObject.SetActive(true);
				availableStarIndexes.Remove(starIndex);
				starNamesInBoxIndexes.Remove(starIndex);
                var nameIndex = GetBoxNameIndex(starIndex);
                if(nameIndex>=0)
                {
                    // Setting the flag ends this box's CountDown loop and HighlightFlash on their
                    // next check, so no explosion follows.
                    isSpinnings[nameIndex] = true;
                    highlights[nameIndex].SetActive(false);
                    boxNames[nameIndex].gameObject.SetActive(false);
                    boxSeconds[nameIndex].gameObject.SetActive(false);
                    StartCoroutine(DeselectStar(target,starIndex,10f));
                    // A new name is only drawn while more than two stars remain pickable, so the
                    // draw loop in StopSpinning has candidates that are not already shown;
                    // otherwise DeselectStar restarts the box.
                    if(availableStarIndexes.Count>2)
                    {
                        SpinWords(nameIndex);
                        StartCoroutine(StopSpinning(nameIndex, Random.Range(5.0f,8.0f)));
                    }
                    else Debug.Log("All stars are clicked, wait for deselection");
                }
                score++;
				// Passing false turns the jet back toward its exit point instead of letting it fly
				// on past the star.
				RedirectJet(starIndex,false);
				if(score>=scoreToWin)
				{
					Debug.Log("END GAME GOOD");
					// Pending coroutines are stopped so no countdown can explode a star after the
					// game is won.
					CancelInvoke();
					StopAllCoroutines();
					canClick = false;
					die(1);
				}
			}
			else
			{
				Debug.Log("BAD CLICK");
                sManager.Play(badFXClip);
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

	/// <summary>
	/// Unlocks a star after waitTime, returns it to the pickable pool and restarts any box that was
	/// left cleared.
	/// </summary>
	private IEnumerator DeselectStar(GameObject star, int starIndex, float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		star.GetComponent<MouseEventSystem>().MouseEvent+=StarClicked;
		star.GetComponent<ObjectSequence>().setCurrentChildIndex(0);
		star.transform.GetChild(2).gameObject.SetActive(false);
		availableStarIndexes.Add(starIndex);
		// A box cleared while too few stars were pickable is waiting for this one: it spins again.
		for (var i = 0; i < boxNames.Length; i++)
		{
			// A spinning flag with hidden random text marks a box that was cleared but not
			// restarted.
			if (isSpinnings[i] && !randomTexts[i].gameObject.activeSelf && availableStarIndexes.Count > 2)
			{
				SpinWords(i);
				StartCoroutine(StopSpinning(i, Random.Range(5.0f,8.0f)));
			}
		}
	}

    /// <summary>
    /// Returns the box currently showing this star's name, or -1 if none does. A cleared box keeps
    /// its last index, so only shown names count.
    /// </summary>
    private int GetBoxNameIndex(int starIndex)
    {
        var box = -1;
        for (var i = 0; i < boxNames.Length; i++)
        {
            if (boxNames[i].gameObject.activeSelf && boxNames[i].CurrentChildIndex == starIndex)
            {
                box = i;
                break;
            }
        }
        return box;
    }
	
	/// <summary>
	/// Stops are staggered by three seconds per box: box 0 settles after 3 to 5 s and box 1 after 6
	/// to 8 s.
	/// </summary>
	private void putQ()
    {
        for (var i = 0; i < boxNames.Length; i++)
        {
            SpinWords(i);
            StartCoroutine(StopSpinning(i, Random.Range(3f + i * 3, 5f + i * 3 )));
        }
        canClick = true;
    }

    private void SpinWords(int boxIndex)
    {
        randomTexts[boxIndex].gameObject.SetActive(true);
        StartCoroutine(SpinRandomWords(boxIndex,Random.Range(0.05f, 0.2f)));
    }

    /// <summary>
    /// Advances one word and schedules itself again with a new random delay. For example, with 5
    /// children index 4 wraps to 0. The flag is checked only on entry, so the chain ends on the
    /// first call that finds it false.
    /// </summary>
    private IEnumerator SpinRandomWords(int boxIndex ,float waitTime)
    {
        if (isSpinnings[boxIndex])
        {
            yield return new WaitForSeconds(waitTime);
            var nextIndex = randomTexts[boxIndex].CurrentChildIndex;
            nextIndex++;
            if(nextIndex>=randomTexts[boxIndex].children.Length)
            {
                nextIndex = 0;
            }
            randomTexts[boxIndex].setCurrentChildIndex(nextIndex);
            StartCoroutine(SpinRandomWords(boxIndex, Random.Range(0.05f, 0.2f)));
        }
	}
	
	private IEnumerator StopSpinning(int index, float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		// The flag is cleared before HighlightFlash starts, because that coroutine repeats only
		// while the flag is false.
		isSpinnings[index] = false;
		randomTexts[index].gameObject.SetActive (false);
		StartCoroutine(HighlightFlash(index));
        var rndStarIndex = new System.Random();
        int starIndex;
        // Redraws until the star is not already shown in another box.
        do
        {
            starIndex = availableStarIndexes[rndStarIndex.Next(availableStarIndexes.Count)];
        } while (starNamesInBoxIndexes.Contains(starIndex));
    
        boxNames[index].setCurrentChildIndex(starIndex);
		boxNames[index].gameObject.SetActive(true);
		starNamesInBoxIndexes.Add(starIndex);
		// Unity's integer Range excludes the upper bound, giving 5 to 8 seconds; the jet flight
		// below uses the same duration, so the jet reaches the star as the count ends.
		countDownTime = Random.Range(5,9);

        if(!jets.ContainsKey(starIndex))
		{
            if (!rndJetSpawnPoint.randomRule.hasNumbersLeft())
            {
                rndJetSpawnPoint.randomRule.Reset();
            }
            var spawnPointIndex = rndJetSpawnPoint.getRandom(false) - 1;
            GameObject jetClone = Instantiate(jetPrefab, jetSpawnPoints[spawnPointIndex].position, Quaternion.identity);
            int exitDirection;
			// Each spawn point gets the opposite index as its exit: 0 maps to 3, 1 to 2, 2 to 1
			// and 3 to 0.
			switch(spawnPointIndex)
			{
                case 0:
                    exitDirection = 3;
                    break;
                case 1:
                    exitDirection = 2;
                    break;
                case 2:
                    exitDirection = 1;
                    break;
                case 3:
                    exitDirection = 0;
                    break;
                default:
                    exitDirection = 0;
                    break;
			}
			jetClone.GetComponent<JetController>().exitDirection = exitDirection;
			// Atan2 gives the angle toward the star and subtracting 90 degrees turns the sprite's
			// up axis onto it. For a star straight to the right, 0 minus 90 gives -90 degrees,
			// pointing up to the right.
			jetClone.transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(stars[starIndex].transform.position.y-jetClone.transform.position.y,stars[starIndex].transform.position.x-jetClone.transform.position.x)*Mathf.Rad2Deg-90,Vector3.forward);
			jetClone.transform.DOMove(stars[starIndex].transform.position,countDownTime).SetEase(Ease.Linear);
			jets.Add(starIndex,jetClone);
		}
		
		StartCoroutine(CountDown(index));
	}
	
	/// <summary>
	/// Shows countDownTime, then one lower digit each second. For example, 6 shows 6 down to 0 over
	/// six seconds. If the flag is still false afterwards, the star explodes and the box is
	/// cleared.
	/// </summary>
	private IEnumerator CountDown(int index)
	{
		boxSeconds[index].setCurrentChildIndex(countDownTime);
		boxSeconds[index].gameObject.SetActive(true);
		for (var i = countDownTime-1; i >= 0; i--)
		{
			if(isSpinnings[index])break;
			yield return new WaitForSeconds(1);
			boxSeconds[index].setCurrentChildIndex(i);
		}
		if(!isSpinnings[index])
		{
            sManager.Play(explosionFXClip);
            // The shown name's child index is the star index, because StopSpinning set it from
            // starIndex.
            var starIndex = boxNames[index].CurrentChildIndex;
            Instantiate(boomEffectPrefab,stars[starIndex].transform.position,Quaternion.identity);
			yield return new WaitForSeconds(0.1f);
			// A click on the star in that moment has already cleared the box and spun it again.
			if (isSpinnings[index]) yield break;
			starNamesInBoxIndexes.Remove(starIndex);
			boxSeconds[index].gameObject.SetActive(false);
			highlights[index].SetActive(false);
			boxNames[index].gameObject.SetActive(false);
			// The default argument sends the jet straight ahead past the exploded star.
			RedirectJet(starIndex);
            isSpinnings[index] = true;
            // Another name is drawn only while more than two stars are pickable; otherwise
            // DeselectStar restarts this box later.
            if (availableStarIndexes.Count > 2)
            {
                SpinWords(index);
                StartCoroutine(StopSpinning(index, Random.Range(5.0f,8.0f)));
            }
            else Debug.Log("All stars are clicked, wait for deselection");
            
		}
	}
	
	/// <summary>
	/// Does nothing when the star has no jet. The approach tween is killed first so the new move
	/// does not compete with it.
	/// </summary>
	private void RedirectJet(int starIndex, bool goStraightAhead = true)
	{
        if (!jets.ContainsKey(starIndex))
        {
            return;
        }
        DOTween.Kill(jets[starIndex].transform);
        var jet = jets[starIndex];
		if(goStraightAhead)
		{
			// The jet's first child marks a point ahead of it, which is the straight-on
			// destination.
			var pos = jet.transform.GetChild(0).position;
			var time = timeCalc.calcTime(jet.transform.position, pos);
			jet.transform.DOMove(pos,time).SetEase(Ease.Linear).OnComplete(() =>
			{
				Destroy(jet);
			});
		}
		else
		{
			var index = jet.GetComponent<JetController>().exitDirection;
			// Turns the jet within 0.4 s toward the exit spawn point, using the same angle rule as
			// the launch.
			jet.transform.DORotateQuaternion(Quaternion.AngleAxis(Mathf.Atan2(jetSpawnPoints[index].transform.position.y-jet.transform.position.y,jetSpawnPoints[index].transform.position.x-jet.transform.position.x)*Mathf.Rad2Deg-90,Vector3.forward), 0.4f).SetEase(Ease.Linear);
			var time = timeCalc.calcTime(jet.transform.position, jetSpawnPoints[index].position);
			jet.transform.DOMove(jetSpawnPoints[index].position,time).SetEase(Ease.Linear).OnComplete(() =>
			{
				Destroy(jet);
			});
		}
		// The entry is dropped at once, while the destroy waits for the tween to finish.
		jets.Remove(starIndex);
	}

	/// <summary>
	/// Toggles the highlight every 0.3 s while the box shows a name. It may stop in either state,
	/// so the clearing code sets it inactive explicitly.
	/// </summary>
	private IEnumerator HighlightFlash(int index)
	{
		highlights[index].SetActive(!highlights[index].activeSelf);
		yield return new WaitForSeconds(0.3f);
		if(!isSpinnings[index])StartCoroutine(HighlightFlash(index));
	}
}
