using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// This class controls the behaviour for weather forecast game
/// </summary>
public class WeatherForecast : GeografieGameScript
{
    /// <summary>
    /// LifeHUD prefab, responsible with visual feedback about lifes for player
    /// </summary>
    public LifeHUD lifeHUD;

    /// <summary>
    /// This is Background, Good, Bad Sound Effect Section
    /// </summary>
    public AudioClip bg, goodFX, badFX, clickFX;

    /// <summary>
    /// This array contains all the voice files for 24 possible squares to click,
    /// the sound files are ordered by 24 pairs
    /// </summary>
    public AudioClip[] voicesFX;

    /// <summary>
    /// Reference to presenters animator that controls talk animation, i need this for reference setting and
    /// activation /deactivation in code
    /// </summary>
    public Animator presenterAnimator;

    /// <summary>
    /// Reference to sidebar lateral menu, this one is second child that include all of the side options
    /// deactivayted at start
    /// </summary>
    public Transform sideBar;

    /// <summary>
    /// Symbols select green squares, 3 of them
    /// </summary>
    public GameObject[] symbolSelects;

    /// <summary>
    /// Squares array to store all the weather type squsres (24)
    /// </summary>
    public GameObject[] squares;

    /// <summary>
    /// Symbol prefabs used for tween effect to fly it to its position above clicked weather type squares
    /// </summary>
    public GameObject symbolPrefab;

    /// <summary>
    /// Temperature array to store all the temperature boxes that appear as answer to user click
    /// </summary>
    public GameObject[] tempratures;

    /// <summary>
    /// This part is storing temperature input bars
    /// </summary>
    public Transform[] temperatureBars;

    /// <summary>
    /// This part is storing plus buttons for temperature(24)
    /// </summary>
    public GameObject[] temperaturePlusButtons;

    /// <summary>
    /// this part is storing temperature minus buttons for temperature(24)
    /// </summary>
    public GameObject[] temperatureMinusButtons;

    /// <summary>
    /// This is temperature OK buttons for temperature(24)
    /// </summary>
    public GameObject[] temperatureOKButtons;

    /// <summary>
    /// This part is for temperature minus signs(for -1,...,-9 degree)
    /// </summary>
    public GameObject[] temperatureMinusSigns;

    /// <summary>
    /// This part is for temperature numbers
    /// </summary>
    public ObjectSequence[] temperatureNumbers;

    /// <summary>
    /// This is just good effect prefab for completed effect
    /// </summary>
    public ParticleSystemCleaner goodEffectPrefab;

    /// <summary>
    /// This bool is controlling if player can click map or not
    /// </summary>
    public bool canClick, canClickSideBar, canClickTemperature;

    /// <summary>
    /// Prefab for replaying voice for player's choosen area temperature question
    /// </summary>
    public GameObject relistenButton;

    /// <summary>
    /// Reference to "TALK_OFF" sprite, used in code to set as sprite to sprite renderer
    /// in order to hide mouth when stop talking
    /// </summary>
    public Sprite idlePresenterSprite;

    /// <summary>
    /// Store question return data
    /// </summary>
    public MultiDimensionalIntArray[] weatherQuestionsData;

    /// <summary>
    /// This is main randomizer, for random generate squares
    /// </summary>
    private Randomizer rndSymbolSelect;

    /// <summary>
    /// This is random generate random generate temperature types for squares
    /// </summary>
    private Randomizer rndCurrentZone;

    /// <summary>
    /// This is random generate random generate questions for squares
    /// </summary>
    private Randomizer rndCurrentZoneQuestion;

    /// <summary>
    /// This is current zone index(0-7)
    /// </summary>
    private int currentZoneIndex;

    /// <summary>
    /// Current zone question part, either first(0), second(1) or third(2)
    /// </summary>
    private int currentZoneQuestion;

    /// <summary>
    /// This is currect weather index, for forecast symbol select
    /// </summary>
    private int currentWeatherIndex;

    /// <summary>
    /// This is current temperature number
    /// </summary>
    private int currentTemperatureNumber;

    /// <summary>
    /// This is minimum temperature value
    /// </summary>
    public int minTemperatureValue = -9;

    /// <summary>
    /// This is maximum temperature value
    /// </summary>
    public int maxTemperatureValue = 9;

    /// <summary>
    /// This is list that contains clicked squares
    /// </summary>
    private List<GameObject> clickedSquares;

    /// <summary>
    /// This is list that contains clicked weather symbol selects
    /// </summary>
    private List<GameObject> clickedSymbolSelects;

    /// <summary>
    /// This is current good squares position for symbols to fly
    /// </summary>
    private Vector3 currentGoodSquarePosition;

    /// <summary>
    /// This is goodSquareIndex, for use temeprature things
    /// </summary>
    private int goodSquareIndex;

    /// <summary>
    /// This is temperature number that will be displayed to user input
    /// </summary>
    private int temperatureNumber;

    /// <summary>
    /// This is sidebar original position, for open and close effect (slide on right )
    /// </summary>
    private float sideBarOriginalPosition;

    /// <summary>
    /// This is sidebar time calculator, for correct slide animation time
    /// </summary>
    private TimeCalculator timeCalc = new TimeCalculator(speed: 1.0f, minTime: 0.1f);

    /// <summary>
    /// Weather questions array,(shorter than MultiDimensionalIntArrayGeografie)
    /// </summary>
    private WeatherQuestion[] weatherQuestions;

    /// <summary>
    /// This is sound manager reference for sound effects
    /// </summary>
    private SoundManager sManager;
    /// <summary>
    /// Reference to clickFXClip
    /// </summary>
    private SoundClip goodFXClip, badFXClip, clickFXClip;
    /// <summary>
    /// Reference to voice clips
    /// </summary>
    private SoundClip[] voicesFXClip;
    /// <summary>
    /// Reference to BG clip, for loopoing background music
    /// </summary>
    private SoundClip bgClip;
    /// <summary>
    /// This is sound that presenter speak to tell this round question
    /// </summary>
    private AudibleSound presenterSpeech;

    void Start()
    {
        // Background and effect sound initialization
        SoundManager.reset();

        sManager = SoundManager.getInstance();

        bgClip = sManager.addSound(bg, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        // One SoundClip per voice file, in the same order, so a voice index maps straight onto
        // voicesFX; putQ and the relisten button index it as zone * 3 + question.
        voicesFXClip = new SoundClip[voicesFX.Length];
        for (int i = 0; i < voicesFX.Length; i++)
            voicesFXClip[i] = sManager.addSound(voicesFX[i], "VOICE");

        // play bg loop
        sManager.Play(bgClip).loop = true;

        // ADD EVENT LISTENERS
        foreach (GameObject temp in squares)
        {
            // GetOrAddComponent lets squares work whether or not a MouseEventSystem was placed in
            // the scene; every square shares the SquareClicked handler and is told apart by its
            // index in squares.
            temp.GetOrAddComponent<MouseEventSystem>().MouseEvent += SquareClicked;
        }

        foreach (GameObject temp in symbolSelects)
        {
            temp.GetOrAddComponent<MouseEventSystem>().MouseEvent += SymbolSelectClick;
        }

        // Randomizers set
        rndSymbolSelect = new Randomizer(
        min: 1,
        max: symbolSelects[0].GetComponent<ObjectSequence>().children.Length
        );

        // The randomizers return values from min to max, and every use subtracts 1 to get a
        // zero-based index. With 8 squares this yields zones 0 to 7, and putQ ends the game once
        // it has no numbers left, so each zone is asked at most once.
        rndCurrentZone = new Randomizer(
        min: 1,
        max: squares.Length
        );

        // Picks which of the three forecast parts of a zone is asked; it is reset in putQ when
        // exhausted, so the parts cycle rather than ending the game.
        rndCurrentZoneQuestion = new Randomizer(
        min: 1,
        max: 3
        );

        // set sidebar original position
        sideBarOriginalPosition = sideBar.position.x;

        // Set relisten button
        relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;

        // Set weather questions
        weatherQuestions = new WeatherQuestion[8];
        // Only 8 zones are built, so squares, weatherQuestionsData and the zone randomizer must
        // all hold at least 8 entries or the lookups in putQ go out of range.
        for (int i = 0; i < weatherQuestions.Length; i++)
        {
            weatherQuestions[i] = new WeatherQuestion();
            for (int j = 0; j < 3; j++)
            {
                // Each data row is flattened as pairs: element 2j is the weather symbol index and
                // 2j+1 the temperature of part j. For part 2 that reads elements 4 and 5, so each
                // row needs 6 elements.
                weatherQuestions[i].weatherQuestionParts[j].temperatureTypeIndex = weatherQuestionsData[i].elements[(j * 2) + 0];
                weatherQuestions[i].weatherQuestionParts[j].temperatureGrade = weatherQuestionsData[i].elements[(j * 2) + 1];
            }
        }

        // Must come last: putQ reads the randomizers and the question table built above.
        putQ();
    }

    /// <summary>
    /// This is relisten button that presenter speaks your current question again. only useful when presenter
    /// talks presently
    /// </summary>
    /// <param name="target"></param>
    /// <param name="type"></param>
    private void RelistenButtonClicked(GameObject target, MouseEventType type)
    {
        switch (type)
        {
            case MouseEventType.MouseDown:

                // Replay is allowed only while some step of a round is open, so it cannot restart
                // a voice during the intro speech or after the game ends.
                if (canClick || canClickSideBar || canClickTemperature)
                {
                    if (presenterSpeech != null)
                    {
                        // A speech still playing is left alone to avoid overlapping the same clip.
                        if (!presenterSpeech.isPlaying)
                        {

                            presenterAnimator.enabled = true;
                            presenterSpeech.Play();
                            Invoke("StopPresenterTalk", presenterSpeech.Length);
                        }
                    }
                    else
                    {
                        presenterAnimator.enabled = true;
                        // Same index formula as putQ; with zone 2, part 1 this plays voice 7.
                        presenterSpeech = sManager.Play(voicesFXClip[(currentZoneIndex * 3) + currentZoneQuestion]);
                        Invoke("StopPresenterTalk", presenterSpeech.Length);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// This function is closing presenter talk animation
    /// </summary>
    private void StopPresenterTalk()
    {
        // Cancels only a pending call of this one, so the round's other scheduled steps still run.
        CancelInvoke("StopPresenterTalk");
        presenterSpeech.Stop();
        presenterSpeech = null;

        presenterAnimator.enabled = false;
        // The animator is disabled first so it does not overwrite the idle sprite on its next
        // update.
        presenterAnimator.gameObject.GetComponent<SpriteRenderer>().sprite = idlePresenterSprite;
    }

    /// <summary>
    /// Mouse event for symbol selects
    /// </summary>
    /// <param name="target"></param>
    /// <param name="type"></param>
    private void SymbolSelectClick(GameObject target, MouseEventType type)
    {
        switch (type)
        {
            case MouseEventType.MouseDown:

                if (canClickSideBar)
                {
                    if (!clickedSymbolSelects.Contains(target))
                    {
                        // Input is locked at once so a second click cannot land while this one is
                        // processed; a wrong answer unlocks it again below, while a right one
                        // leaves it locked for the rest of the round.
                        canClickSideBar = false;
                        sManager.Play(clickFXClip);

                        // The symbol shown is identified by its sequence child index, the same
                        // value putQ set, so it is compared straight with the weather index from
                        // the data.
                        int targetIndex = target.GetComponent<ObjectSequence>().CurrentChildIndex;

                        Debug.Log("targetIndex: " + targetIndex);

                        if (targetIndex == currentWeatherIndex)
                        {
                            Debug.Log("GOOD CLICK");
                            sManager.Play(goodFXClip);
                            // temp value for help line
                            target.transform.GetChild(0).gameObject.SetActive(true);

                            // effect stuff
                            GameObject symbolClone = Instantiate(symbolPrefab, target.transform.position, Quaternion.identity);

                            // The flying copy shows the same symbol as the clicked button.
                            symbolClone.GetComponent<ObjectSequence>().setCurrentChildIndex(target.GetComponent<ObjectSequence>().CurrentChildIndex);

                            float timeToFlyGoodSquare = timeCalc.calcTime(symbolClone.transform.position, currentGoodSquarePosition);
                            symbolClone.gameObject.transform.DOMove(currentGoodSquarePosition, timeToFlyGoodSquare).SetEase(Ease.Linear);

                            // The extra 0.1 s lets the fly tween finish before the temperature box
                            // appears.
                            Invoke("ActivateTemperatureBox", timeToFlyGoodSquare + 0.1f);
                        }
                        else
                        {
                            Debug.Log("BAD CLICK");
                            sManager.Play(badFXClip);
                            // A wrong symbol is remembered so clicking it again costs no further
                            // life.
                            clickedSymbolSelects.Add(target);

                            // With lives gone all tweens are stopped before die(0);
                            // canClickSideBar is still set to true afterwards since there is no
                            // return here.
                            if (lifeHUD.decreaseLifes() == 0)
                            {
                                DOTween.KillAll();
                                Debug.Log("END GAME BAD");
                                canClick = false;

                                //end game bad
                                die(0);
                            }

                            canClickSideBar = true;
                        }
                    }
                }
                break;
        }

    }

    /// <summary>
    /// This function is for activating temperature inputs/outputs and buttons
    /// </summary>
    private void ActivateTemperatureBox()
    {
        canClickTemperature = true;
        tempratures[goodSquareIndex].SetActive(true);
        temperatureNumber = 0;
        temperatureNumbers[goodSquareIndex].setCurrentChildIndex(0);
        // Handlers are added each time a box opens; OKButtonClicked removes them on success,
        // otherwise repeated adds would fire a handler more than once per click.
        temperaturePlusButtons[goodSquareIndex].GetOrAddComponent<MouseEventSystem>().MouseEvent += PlusButtonClicked;
        temperatureMinusButtons[goodSquareIndex].GetOrAddComponent<MouseEventSystem>().MouseEvent += MinusButtonClicked;
        temperatureOKButtons[goodSquareIndex].GetOrAddComponent<MouseEventSystem>().MouseEvent += OKButtonClicked;
    }

    /// <summary>
    /// this function is for plus button click
    /// </summary>
    /// <param name="target"></param>
    /// <param name="type"></param>
    private void PlusButtonClicked(GameObject target, MouseEventType type)
    {
        switch (type)
        {
            case MouseEventType.MouseDown:

                if (canClickTemperature)
                {
                    // Keeps the value within maxTemperatureValue, which with the default 9 matches
                    // the single digit shown by temperatureNumbers.
                    if (temperatureNumber >= maxTemperatureValue) 
                        return;
                    sManager.Play(clickFXClip);
                    StartCoroutine(target.GetComponent<TemperatureButtonController>().ClickButton());
                    temperatureNumber++;
                    SetTemperatureNumber(goodSquareIndex, temperatureNumber);

                    // The bar grows 0.05 per step, clamped to 1; it is never reset with
                    // temperatureNumber, so its height reflects clicks rather than the value
                    // itself.
                    float temperatureBarValue = temperatureBars[goodSquareIndex].localScale.y + 0.05f;
                    if (temperatureBarValue > 1f) temperatureBarValue = 1f;
                    temperatureBars[goodSquareIndex].localScale = new Vector3(
                        temperatureBars[goodSquareIndex].localScale.x,
                        temperatureBarValue,
                        temperatureBars[goodSquareIndex].localScale.z);
                }

                break;
        }
    }

    /// <summary>
    /// this function is for minus button click
    /// </summary>
    /// <param name="target"></param>
    /// <param name="type"></param>
    private void MinusButtonClicked(GameObject target, MouseEventType type)
    {
        switch (type)
        {
            case MouseEventType.MouseDown:

                if (canClickTemperature)
                {
                    if (temperatureNumber <= minTemperatureValue) return;
                    sManager.Play(clickFXClip);
                    StartCoroutine(target.GetComponent<TemperatureButtonController>().ClickButton());
                    temperatureNumber--;
                    SetTemperatureNumber(goodSquareIndex, temperatureNumber);

                    float temperatureBarValue = temperatureBars[goodSquareIndex].localScale.y - 0.05f;
                    if (temperatureBarValue < 0f) temperatureBarValue = 0f;
                    temperatureBars[goodSquareIndex].localScale = new Vector3(
                        temperatureBars[goodSquareIndex].localScale.x,
                        temperatureBarValue,
                        temperatureBars[goodSquareIndex].localScale.z
                        );
                }
                break;
        }
    }

    /// <summary>
    /// This function is for setting temperatures minus sign and numbers
    /// </summary>
    /// <param name="goodSquareIndex"></param>
    /// <param name="temperatureNumber"></param>
    private void SetTemperatureNumber(int goodSquareIndex, int temperatureNumber)
    {
        // The digit child is the absolute value and the sign is a separate object, so -4 shows
        // child 4 plus the minus sign.
        temperatureNumbers[goodSquareIndex].setCurrentChildIndex(Mathf.Abs(temperatureNumber));

        if (temperatureNumber < 0)
        {
            if (temperatureMinusSigns[goodSquareIndex].activeSelf == false)
                temperatureMinusSigns[goodSquareIndex].SetActive(true);
        }
        else
        {
            if (temperatureMinusSigns[goodSquareIndex].activeSelf == true)
                temperatureMinusSigns[goodSquareIndex].SetActive(false);
        }
    }

    /// <summary>
    /// This function is OK button click
    /// </summary>
    /// <param name="target"></param>
    /// <param name="type"></param>
    private void OKButtonClicked(GameObject target, MouseEventType type)
    {
        switch (type)
        {
            case MouseEventType.MouseDown:

                if (canClickTemperature)
                {
                    sManager.Play(clickFXClip);
                    StartCoroutine(target.GetComponent<TemperatureButtonController>().ClickButton());
                    // The answer is checked against the temperature read from the data for this
                    // zone and part.
                    if (temperatureNumber == currentTemperatureNumber)
                    {
                        Debug.Log("GOOD CLICK");

                        sManager.Play(goodFXClip);

                        // Stop presenter talk if player done s quicker
                        if (presenterSpeech != null)
                            if (presenterSpeech.isPlaying)
                                StopPresenterTalk();

                        // remove all events and de-activate done panel
                        squares[goodSquareIndex].GetComponent<MouseEventSystem>().MouseEvent -= SquareClicked;
                        // The square's handler is removed as well, so a solved zone can no longer
                        // be clicked in later rounds.
                        temperaturePlusButtons[goodSquareIndex].GetComponent<MouseEventSystem>().MouseEvent -= PlusButtonClicked;
                        temperatureMinusButtons[goodSquareIndex].GetComponent<MouseEventSystem>().MouseEvent -= MinusButtonClicked;
                        temperatureOKButtons[goodSquareIndex].GetComponent<MouseEventSystem>().MouseEvent -= OKButtonClicked;

                        ParticleSystemCleaner temp = Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
                        // The next question starts only when the particle effect reports done, via
                        // GoodEffectDone.
                        temp.ParticleSystemDone += GoodEffectDone;
                    }
                    else
                    {
                        Debug.Log("BAD CLICK");
                        sManager.Play(badFXClip);
                        // A wrong temperature keeps the box open so the pupil can adjust and try
                        // again.
                        if (lifeHUD.decreaseLifes() == 0)
                        {
                            DOTween.KillAll();
                            Debug.Log("END GAME BAD");
                            canClick = false;

                            //end game bad
                            die(0);
                            return;
                        }
                    }
                }

                break;
        }
    }

    /// <summary>
    /// This is event delegator for good effect prefab end event
    /// </summary>
    /// <param name="target"></param>
    private void GoodEffectDone(ParticleSystemEvent target)
    {
        // Only the box sprite is hidden; the object stays active so the temperature digits stay
        // visible on the map.
        tempratures[goodSquareIndex].GetComponent<SpriteRenderer>().enabled = false;
        temperaturePlusButtons[goodSquareIndex].SetActive(false);
        temperatureMinusButtons[goodSquareIndex].SetActive(false);
        temperatureOKButtons[goodSquareIndex].SetActive(false);
        temperatureBars[goodSquareIndex].parent.gameObject.SetActive(false);

        // sidebar close
        sideBar.DOMoveX(sideBarOriginalPosition, 0.5f).SetEase(Ease.Linear);

        // continue to another question
        putQ();
    }

    /// <summary>
    /// This is mouse event for squares
    /// </summary>
    /// <param name="target"></param>
    /// <param name="type"></param>
    private void SquareClicked(GameObject target, MouseEventType type)
    {
        switch (type)
        {
            case MouseEventType.MouseDown:

                if (canClick)
                {
                    if (!clickedSquares.Contains(target))
                    {
                        // Locked until the outcome is known; a wrong click unlocks it again, a
                        // right one keeps the map locked while the sidebar is used.
                        canClick = false;
                        sManager.Play(clickFXClip);

                        // goodSquareIndex is set on every click, even wrong ones, but is only used
                        // after a right click, when it equals currentZoneIndex.
                        goodSquareIndex = Array.IndexOf(squares, target);

                        if (goodSquareIndex == currentZoneIndex)
                        {
                            Debug.Log("GOOD CLICK");
                            sManager.Play(goodFXClip);
                            // temp value for help line
                            target.transform.GetChild(0).gameObject.SetActive(true);

                            // set current good square position
                            currentGoodSquarePosition = new Vector3(target.transform.position.x - 0.05f, target.transform.position.y + 0.01f, target.transform.position.z);


                            // Slides the sidebar in; the symbol buttons unlock after 0.55 s, just
                            // after the 0.5 s slide ends.
                            sideBar.DOMoveX(-7.65f, 0.5f).SetEase(Ease.Linear);
                            Invoke("CanClickSideBar", 0.55f);
                        }
                        else
                        {
                            Debug.Log("BAD CLICK");
                            sManager.Play(badFXClip);
                            clickedSquares.Add(target);
                            canClick = true;
                            // A life is taken on every distinct wrong square; repeated clicks on
                            // the same wrong square are ignored by the list check above.
                            if (lifeHUD.decreaseLifes() == 0)
                            {
                                DOTween.KillAll();
                                Debug.Log("END GAME BAD");
                                canClick = false;

                                //end game bad
                                die(0);
                                return;
                            }
                        }

                    }
                }

                break;

        }
    }

    /// <summary>
    /// This funtion is controlling lateral bar lock
    /// </summary>
    private void CanClickSideBar()
    {
        canClickSideBar = true;
    }

    /// <summary>
    /// This function handles all the possible changes between question(random generates a square)
    /// </summary>
    private void putQ()
    {
        // Fresh lists each round so wrong choices from the previous zone no longer block clicks.
        clickedSquares = new List<GameObject>();
        clickedSymbolSelects = new List<GameObject>();
        canClickSideBar = false;

        // All zones have been asked, which is the winning condition.
        if (rndCurrentZone.randomRule.hasNumbersLeft() == false)
        {
            Debug.Log("END GAME GOOD");
            //end game good
            die(1);
            return;
        }

        // reset all symbol selects
        foreach (GameObject temp in symbolSelects)
        {
            // The symbol randomizer is reset when exhausted so all three buttons always get a
            // symbol, even though the pool may be smaller than needed.
            if (rndSymbolSelect.randomRule.hasNumbersLeft() == false)
                rndSymbolSelect.randomRule.Reset();
            // Symbols are random; once the weather is drawn below, the right one is put on a
            // button if none shows it.
            temp.GetComponent<ObjectSequence>().setCurrentChildIndex(rndSymbolSelect.getRandom() - 1);

            GameObject tempHelpLine = temp.transform.GetChild(0).gameObject;
            if (tempHelpLine.activeSelf)
                tempHelpLine.SetActive(false);
        }

        // reset all squares
        foreach (GameObject tempSquare in squares)
        {
            GameObject tempHelpLine = tempSquare.transform.GetChild(0).gameObject;
            if (tempHelpLine.activeSelf)
                tempHelpLine.SetActive(false);
        }

        // set random current zone
        currentZoneIndex = rndCurrentZone.getRandom() - 1;

        // set current question
        if (rndCurrentZoneQuestion.randomRule.hasNumbersLeft() == false)
            rndCurrentZoneQuestion.randomRule.Reset();
        currentZoneQuestion = rndCurrentZoneQuestion.getRandom() - 1;

        // get weather type
        currentWeatherIndex = weatherQuestions[currentZoneIndex].weatherQuestionParts[currentZoneQuestion].temperatureTypeIndex;
        if (!symbolSelects.Any(s => s.GetComponent<ObjectSequence>().CurrentChildIndex == currentWeatherIndex))
            symbolSelects[UnityEngine.Random.Range(0, symbolSelects.Length)].GetComponent<ObjectSequence>().setCurrentChildIndex(currentWeatherIndex);

        // get temperature ( in fact index +-9)
        currentTemperatureNumber = weatherQuestions[currentZoneIndex].weatherQuestionParts[currentZoneQuestion].temperatureGrade;

        Debug.Log("Zone: " + currentZoneIndex
            + ", Weather: " + currentWeatherIndex
            + ", Temperature: " + currentTemperatureNumber);

        // Play Presenter voice over

        presenterSpeech = sManager.Play(voicesFXClip[(currentZoneIndex * 3) + currentZoneQuestion]);
        presenterAnimator.enabled = true;
        Debug.Log("Presenter speech for " + presenterSpeech.Length + " seconds");
        // Map clicks open only after the voice ends; StartGame turns the presenter off and sets
        // canClick.
        Invoke("StartGame",presenterSpeech.Length);
    }

    /// <summary>
    /// this function start game after presenter speech
    /// </summary>
    void StartGame()
    {
        Debug.Log("Presenter speech done, start game");
        StopPresenterTalk();
        canClick = true;
    }

}

/// <summary>
/// This class contains weather questions
/// </summary>
public class WeatherQuestion
{
    public WeatherQuestionPart[] weatherQuestionParts;

    public WeatherQuestion()
    {
        // Always three parts per zone, matching the three voices and the 6 data elements per zone.
        weatherQuestionParts = new WeatherQuestionPart[3];
        for (int i = 0; i < weatherQuestionParts.Length; i++)
            weatherQuestionParts[i] = new WeatherQuestionPart();
    }
}

/// <summary>
/// this class contains weather question part(weather zone question part)
/// each zone has 3 parts
/// (temperatureTypeIndex and temperatureGrade)
/// </summary>
public class WeatherQuestionPart
{
    public int temperatureTypeIndex { get; set; }
    public int temperatureGrade { get; set; }

    public WeatherQuestionPart()
    {
        this.temperatureTypeIndex = 0;
        this.temperatureGrade = 0;
    }

    public WeatherQuestionPart(int tempTypeIndex, int tempGrade)
    {
        this.temperatureTypeIndex = tempTypeIndex;
        this.temperatureGrade = tempGrade;
    }
}
