/*
 * Runs a timed city-naming game. A clock arrow turns once over playingTime and calls TimeUp at the
 * end. Maps are drawn one at a time, and on each map its cities are asked in random order. A
 * correct click plays an effect whose completion asks the next city; when a map runs out of cities
 * the next map is drawn, and when all maps are done the game is won. Wrong clicks cost a life and
 * are ignored on repeat until the question changes.
 */
using UnityEngine;
using System.Collections.Generic;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;
using DG.Tweening;
using Debug = UnityEngine.Debug;

public class NameCities : GeografieGameScript
{
	public LifeHUD lifeHUD;
	public AudioClip bg;
	public AudioClip goodFX;
	public AudioClip badFX;
	public GameObject[] maps;
	public MultiDimensionalGameObjectArray[] cities;
	public MultiDimensionalGameObjectArray[] cityTexts;
	public ObjectSequence[] citiesToAsk;
	public Transform clockArrow;
	public ParticleSystemCleaner goodEffectPrefab;
	public GameObject finalText;
	public GameObject finalTextWithScoreOne;
	public ObjectSequence[] finalTextNumbers;
	public float playingTime = 60;
	public int scoreToAsk = 10;
	
	public bool canClick;
	
	private Randomizer rndMap;
    private Randomizer rndCity;
	private int currentMapIndex;
	private int currentCityToFindIndex;
	private List<GameObject> clickedRegions;
	private int score;
    private SoundManager sManager;
    private SoundClip goodFXClip, badFXClip, bgClip;


    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        bgClip.RelativeVolume = 0.126f;
        sManager.Play(bgClip).loop = true;
        rndMap = new Randomizer(1, maps.Length, false);
        clockArrow.transform.rotation = Quaternion.identity;
        // Adds -360 degrees about the local axis, so the arrow makes exactly one clockwise turn in
        // playingTime.
        clockArrow.transform.DORotate(new Vector3(0, 0, -360), playingTime,RotateMode.LocalAxisAdd).SetEase(Ease.Linear).OnComplete(TimeUp);
		putQ();
	}
	
	private void putQ()
    {
        // No map numbers left means every map has been played, which wins before time runs out.
        if (!rndMap.randomRule.hasNumbersLeft()) //All maps have been played
        {
            Debug.Log("END GAME GOOD");
            DOTween.KillAll();
            die(1);
            return;
        }
		clickedRegions = new List<GameObject>();
        // Randomizer draws start at 1, so one is subtracted to index maps, cities and texts.
        currentMapIndex = rndMap.getRandom(false) - 1;
        rndCity = new Randomizer(1, cities[currentMapIndex].Length, false);
        GetNewCityNameToFind();
		maps[currentMapIndex].SetActive(true);
		citiesToAsk[currentMapIndex].gameObject.SetActive(true);
		// Texts for a map share one parent, reached through the first element.
		cityTexts[currentMapIndex].elements[0].transform.parent.gameObject.SetActive(true);
		for (var i = 0; i < cities[currentMapIndex].Length; i++)
        {
            cities[currentMapIndex].elements[i].AddComponent<MouseEventSystem>().MouseEvent += CityClicked;
        }
        canClick = true;
    }

    private void GetNewCityNameToFind()
    {
        // The wrong-click list resets for each new city, so regions missed before can be clicked
        // again.
        clickedRegions = new List<GameObject>();
        if (!rndCity.randomRule.hasNumbersLeft())
        {
            Debug.Log("Change map");
            maps[currentMapIndex].SetActive(false);
            citiesToAsk[currentMapIndex].gameObject.SetActive(false);
            cityTexts[currentMapIndex].elements[0].transform.parent.gameObject.SetActive(false);
            // Moves on to the next map; putQ draws a new map and calls back here for its first
            // city.
            putQ();
            return;
        }
        currentCityToFindIndex = rndCity.getRandom(false) - 1;
        citiesToAsk[currentMapIndex].setCurrentChildIndex(currentCityToFindIndex);
        canClick = true;
    }
	
	private void CityClicked(GameObject target, MouseEventType type)
    {
        // A region clicked wrongly for the current city is ignored, so it costs only one life.
        if (type == MouseEventType.MOUSE_DOWN && canClick && !clickedRegions.Contains(target))
        {
            var index = System.Array.IndexOf(cities[currentMapIndex].elements, target);

            if(index == currentCityToFindIndex)
            {
				target.GetComponent<MouseEventSystem>().MouseEvent-=CityClicked;
				// Clicks stay blocked until the effect finishes and GetNewCityNameToFind enables
				// them again.
				canClick = false;
				Debug.Log("GOOD CLICK");
                sManager.Play(goodFXClip);
                score++;
                target.GetComponent<ObjectSequence>().setCurrentChildIndex(1);
				cityTexts[currentMapIndex].elements[index].SetActive(true);
				Instantiate (goodEffectPrefab,target.transform.position,Quaternion.identity).ParticleSystemDone+=GoodEffectDone;
            }
            else
            {
				Debug.Log("BAD CLICK");
                sManager.Play(badFXClip);
                clickedRegions.Add(target);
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
	
	private void GoodEffectDone(ParticleSystemEvent target)
	{
        GetNewCityNameToFind();
	}
	
	private void TimeUp()
	{
		canClick = false;
		Debug.Log ("TIME UP");
		for (var i = 0; i < cities[currentMapIndex].Length; i++)
		{
				// Handlers are detached only from the current map; earlier maps are already
				// hidden.
				cities[currentMapIndex].elements[i].GetComponent<MouseEventSystem>().MouseEvent-=CityClicked;
		}
		// A score of one uses its own text. Other scores split into digits: 23 shows 2 and 3, and
		// 7 hides the tens digit and shows 7.
		if (score == 1) 
		{
			finalTextWithScoreOne.SetActive(true);
		}
		else
		{
			var firstNumber = score / 10;
			var secondNumber = score % 10;
			if (firstNumber == 0)
			{
				finalTextNumbers [0].gameObject.SetActive (false);
			}
			else
			{
				finalTextNumbers [0].setCurrentChildIndex (firstNumber);
			}

			finalTextNumbers [1].setCurrentChildIndex (secondNumber);
			finalText.SetActive (true);
		}
		// The final text stays up for five seconds before EndGame decides the result.
		Invoke ("EndGame",5f);
	}
	
	private void EndGame()
	{
		if(score>=scoreToAsk)
		{
			Debug.Log("END GAME GOOD");
			die (1);
		}
		else
		{
			Debug.Log("END GAME BAD");
			die (0);
		}
	}
}
