/*
 * Runs a timed quiz. A car plate's leading letters name a region, and the player must click that
 * region before a clock arrow completes one turn. The play button starts the game through
 * ButtonClickEffect, which hooks region clicks and calls putQ. Each question then ends either in
 * TimeUp or in RegionClicked followed by GoodEffectDone, and the game goes on with putQ or
 * finishes with ShowFinalScoreText. Wrong clicks and timeouts cost a life through lifeHUD, and the
 * score is shown for five seconds before die.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class FindRegionByCarNumber : GeografieGameScript
{
    public LifeHUD lifeHUD;

    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;

    public GameObject button;

    /// <summary>
    /// Number of questions before a good end; compared with asked after each correct answer or
    /// timeout.
    /// </summary>
    public int toAsk = 15;

    /// <summary>
    /// Clickable regions; their order must match the child order of carFirstLetters, since a click
    /// is judged by its index in this array.
    /// </summary>
    public GameObject[] letters;

    public GameObject level;

    public GameObject[] dots;

    public ObjectSequence carFirstLetters;

    public ObjectSequence[] carNumbers;

    public ObjectSequence[] carLastLetters;

    public GameObject finalText;

    public GameObject singleScore;

    public GameObject multiScore;

    public ObjectSequence[] scoreNumbers;

    public Transform clockArrow;

    public ParticleSystemCleaner goodEffectPrefab;

    /// <summary>
    /// Seconds the clock arrow takes for one full turn, and so the time allowed per question.
    /// </summary>
    public float timeToFindRegion = 10;

    /// <summary>
    /// Set by putQ and cleared once a question is answered, timed out or lost, so clicks in between
    /// are ignored.
    /// </summary>
    public bool canClick;

    /// <summary>
    /// Draws region numbers starting at 1; putQ subtracts one to get an index into letters.
    /// </summary>
    Randomizer rndRegion;

    int currentRegionToFindIndex;

    /// <summary>
    /// Wrong regions already tried for the current question, so each costs at most one life;
    /// recreated by putQ.
    /// </summary>
    List<GameObject> clickedRegions;

    /// <summary>
    /// Counted up when a question is put, so the last question already counts before it is
    /// answered.
    /// </summary>
    int asked;

    int score;

    SoundManager sManager;

    SoundClip goodFXClip;

    SoundClip badFXClip;

    SoundClip bgClip;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        bgClip.RelativeVolume = 0.126f ;
        sManager.Play(bgClip).loop = true;
        rndRegion = new Randomizer(1, letters.Length, false);

        // Only the play button is hooked here; region clicks are hooked after it is pressed.
        button.GetOrAddComponent<MouseEventSystem>().MouseEvent += PlayButtonClicked;

    }

    void putQ()
    {
        asked++;

        clickedRegions = new List<GameObject>();

        // This one index sets both the plate's leading letters and the region that counts as
        // correct.
        currentRegionToFindIndex = rndRegion.getRandom(false) - 1;

        carFirstLetters.setCurrentChildIndex(currentRegionToFindIndex);

        // Each digit slot gets a child from 0 to 9, since the int Range excludes its upper bound.
        foreach (var item in carNumbers)
        {
            item.setCurrentChildIndex(UnityEngine.Random.Range(0, 10));
        }

        String toSearch = "";

        // The suffix letters are redrawn until their three-letter combination is not one of the
        // excluded strings in the loop condition.
        do
        {
                foreach (var item in carLastLetters)
                {
                    item.setCurrentChildIndex(UnityEngine.Random.Range(0, item.children.Length));
                }
                toSearch = carLastLetters[0].CurrentChild.name.ToUpper() + carLastLetters[1].CurrentChild.name.ToUpper() + carLastLetters[2].CurrentChild.name.ToUpper();
        } while (toSearch == "SEX" || toSearch == "BOU" || toSearch == "CUR" || toSearch == "FUC" || toSearch == "FUK" || toSearch == "FUT" || toSearch == "GAY" || toSearch == "KUR" || toSearch == "MUE" || toSearch == "MUI" || toSearch == "OAE" || toSearch == "PIZ" || toSearch == "PUL" || toSearch == "PUT" || toSearch == "PZD" || toSearch == "QUR" || toSearch == "SUG" || toSearch == "WTF" || toSearch == "ASS" || toSearch == "COY" || toSearch == "FAC" || toSearch == "FAK" || toSearch == "KOI"|| toSearch == "GEI" || toSearch== "KZD");

        // The arrow is reset first so each turn starts from the same angle; the tween then adds
        // -360 degrees about z and calls TimeUp when it finishes.
        clockArrow.transform.rotation = Quaternion.identity;

        clockArrow.transform.DORotate(new Vector3(0, 0, -360), timeToFindRegion, RotateMode.WorldAxisAdd)
                .SetEase(Ease.Linear)
                .OnComplete(TimeUp);

        canClick = true;
    }

    /// <summary>
    /// The clock tween calls this when time runs out. A life is lost before toAsk is checked, so
    /// losing the last life on the final question gives a bad end.
    /// </summary>
    void TimeUp()
    {
        Debug.Log("TIME UP");
        sManager.Play(badFXClip);

        canClick = false;

        if (lifeHUD.decreaseLifes() == 0)
        {
            Debug.Log("END GAME BAD");
            ShowFinalScoreText(false);
            return;
        }

        if (asked >= toAsk)
        {
            Debug.Log("END GAME GOOD");
            ShowFinalScoreText(true);
            return;
        }

        // The next question comes after a two second pause, during which canClick stays false.
        Invoke("putQ", 2f);
    }

    /// <summary>
    /// Stops every tween, the clock included, then shows the score. Example: a score of 12 shows
    /// tens 1 and units 2; a score of 7 leaves the tens slot off and shows 7; a score of 1 uses the
    /// singular text; a score of 0 shows a single 0.
    /// </summary>
    void ShowFinalScoreText(bool isGoodEnd)
    {
        DOTween.KillAll();

        finalText.SetActive(true);

        if (score == 1)
            singleScore.SetActive(true);
        else
        {
            multiScore.SetActive(true);

            if (score / 10 != 0)
            {
                scoreNumbers[0].gameObject.SetActive(true);
                scoreNumbers[0].setCurrentChildIndex(score / 10);
            }

            scoreNumbers[1].gameObject.SetActive(true);
            scoreNumbers[1].setCurrentChildIndex(score % 10);

        }

        StartCoroutine(EndGame(isGoodEnd));
    }

    /// <summary>
    /// Waits five seconds so the score stays visible, then calls die(1) for a good end or die(0)
    /// for a bad one.
    /// </summary>
    IEnumerator EndGame(bool isGoodEnd)
    {
        yield return new WaitForSeconds(5f);
        if (isGoodEnd)
        {
            die(1);
        }
        else
        {
            die(0);
        }
    }

    void PlayButtonClicked(GameObject target, MouseEventType type)
    {

        if (type == MouseEventType.MouseDown)
        {
            // One press starts the game; a second one before the button hides is ignored.
            target.GetComponent<MouseEventSystem>().MouseEvent -= PlayButtonClicked;
            StartCoroutine(ButtonClickEffect());
        }
    }

    /// <summary>
    /// Shows the pressed sprite (child 1) in place of the normal one (child 0) for 0.1 seconds. It
    /// then hides the region sprites, hooks region clicks and puts the first question.
    /// </summary>
    IEnumerator ButtonClickEffect()
    {
        GameObject buttonNormal = button.transform.GetChild(0).gameObject;
        var buttonClicked = button.transform.GetChild(1).gameObject;
        buttonClicked.SetActive(true);
        buttonNormal.SetActive(false);

        yield return new WaitForSeconds(0.1f);

        buttonClicked.SetActive(false);
        buttonNormal.SetActive(true);

        foreach (var letter in letters)
        {
            // Only the renderer is turned off; the region objects stay active.
            letter.GetComponent<SpriteRenderer>().enabled = false;
            letter.GetOrAddComponent<MouseEventSystem>().MouseEvent += RegionClicked;
        }
        button.SetActive(false);

        level.SetActive(true);

        putQ();

    }

    void RegionClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown)
        {
            // A click counts only while canClick is set and the region has not been tried already
            // for this question.
            if (canClick && !clickedRegions.Contains(target))
            {
                // Correct when the clicked object's index in letters equals the index drawn by
                // putQ.
                if (Array.IndexOf(letters, target) == currentRegionToFindIndex)
                {
                    // Killing all tweens stops the clock arrow, so TimeUp cannot fire for a
                    // question that is already answered.
                    DOTween.KillAll();

                    Debug.Log("GOOD CLICK");
                    sManager.Play(goodFXClip);
                    canClick = false;

                    score++;

                    var effect = Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
                    // The next step waits for the particles; GoodEffectDone then ends the game or
                    // puts the next question.
                    effect.ParticleSystemDone += GoodEffectDone;
                    return;
                }
                else
                {
                    Debug.Log("BAD CLICK");
                    sManager.Play(badFXClip);

                    // A wrong click costs a life but leaves the clock running and canClick set, so
                    // the player can try other regions.
                    if (lifeHUD.decreaseLifes() == 0)
                    {
                        Debug.Log("END GAME BAD");
                        canClick = false;

                        ShowFinalScoreText(false);

                        return;
                    }

                    clickedRegions.Add(target);
                }
            }
        }
    }

    /// <summary>
    /// Runs after the success particles finish; the game ends with a good result once toAsk
    /// questions have been put.
    /// </summary>
    void GoodEffectDone(ParticleSystemEvent target)
    {
        if (asked >= toAsk)
        {
            Debug.Log("END GAME GOOD");
            ShowFinalScoreText(true);
            return;
        }

        putQ();
    }
}
