using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// This class controls load and behaviour prefab for session river sailing
/// </summary>
public class RiverSailing : GeografieGameScript
{
    /// <summary>
    /// This is max allowed time to think to user, 15s by default
    /// </summary>
    public float timeToThink = 15F;

    /// <summary>
    /// LifeHUD prefab, responsible with visual feedback about lifes for player
    /// </summary>
    public LifeHUD lifeHUD;

    /// <summary>
    /// This is how many questions a user needs to answer to reach next level
    /// </summary>
    public int questionPerLevel = 3;

    /// <summary>
    /// This is Background, Good, Bad Sound Effect Section
    /// </summary>
    public AudioClip bg, goodFX, badFX;
    /// <summary>
    /// This is array with all existing rivers
    /// </summary>
    public DOTweenPath[] riverPaths;

    /// <summary>
    /// Rivers multidimensional array(3d), meaning each element
    /// from three levels of game has an array with actual rivers
    /// </summary>
    public MultiDimensionalGameObjectArray[] rivers;

    /// <summary>
    /// Button texts from multidimensional array(3d), meaning each
    /// element from three levels of game has an array with actual
    /// button texts
    /// </summary>
    public MultiDimensionalGameObjectArray[] buttonTexts;

    /// <summary>
    /// Buttons array contianing all buttons from map
    /// </summary>
    public GameObject[] buttons;

    /// <summary>
    /// Sailing pin reference
    /// </summary>
    public GameObject sailingPin;

    /// <summary>
    /// This is success result pin prefab reference
    ///  </summary>
    public GameObject goodEndPin;

    /// <summary>
    /// This is failed result pin prefab reference
    ///  </summary>
    public GameObject badEndPin;

    /// <summary>
    /// This is clock arrow reference
    /// </summary>
    public Transform clockArrow;

    /// <summary>
    /// This is bool that control if user is able to press any button or no
    /// </summary>
    public bool canClick;

    /// <summary>
    /// This is current good answer box index
    /// </summary>
    private int currentGoodAnswerBoxIndex;

    /// <summary>
    /// This is current good river index
    /// </summary>
    private int currentGoodRiverIndex;

    /// <summary>
    /// This is current level
    /// </summary>
    private int currentLvl;

    /// <summary>
    /// This is main randomizer for good river index
    /// </summary>
    private Randomizer rndGoodRiver;

    /// <summary>
    /// This is randomizer for randoming exactly three rivers inc. good one
    /// </summary>
    private Randomizer rndRiver;

    /// <summary>
    /// This is randomizer for random generate correct answer box index
    /// </summary>
    private Randomizer rndAnswerBox;

    /// <summary>
    /// This is list that stores buttons that the user has clicked as answer
    /// </summary>
    private List<GameObject> clickedButtons;

    /// <summary>
    /// How many questions asked with the same level
    /// </summary>
    private int asked;

    /// <summary>
    /// This variable define if player is stuck or not
    /// </summary>
    private bool badClick;

    /// <summary>
    /// This list store used rivers for not to show up same river again
    /// </summary>
    private List<string> usedRivers;

    /// <summary>
    /// This is sound manager reference for sound effects
    /// </summary>
    private SoundManager sManager;

    /// <summary>
    /// This is background sound director
    /// </summary>
    private SoundClip goodFXClip, badFXClip, bgClip;

    void Start()
    {
        // Background and effect sound initialization
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        // play bg loop
        sManager.Play(bgClip).loop = true;

        currentLvl = 0;

        // set one level time to think
        foreach (DOTweenPath temp in riverPaths)
        {
            // Every boat path takes exactly timeToThink, so the boat reaches its end as the clock
            // completes a full turn.
            temp.duration = timeToThink;
        }

        // set randomizer
        rndGoodRiver = new Randomizer(
        min: 1,
        max: rivers[currentLvl].Length
        );

        // Add mouse event listeners
        foreach (GameObject temp in buttons)
        {
            temp.GetOrAddComponent<MouseEventSystem>().MouseEvent += AnswerBoxClicked;
        }

        // set up used rivers list
        usedRivers = new List<string>();

        // put first question
        putQ();
    }

    /// <summary>
    /// This function is delegator for get states from AnswerBox script and let the user to press
    /// </summary>
    /// <param name="target"></param>
    /// <param name="type"></param>
    private void AnswerBoxClicked(GameObject target, MouseEventType type)
    {
        // Only a completed click answers; hover and press events are ignored.
        if (type == MouseEventType.CLICK && canClick)
        {
            if (!clickedButtons.Contains(target))
            {
                canClick = false;
                int answerBoxIndex = System.Array.IndexOf(buttons,target);
                // Flash is shown for both right and wrong answers.
                StartCoroutine(ClickEffect(target.GetComponent<ObjectSequence>()));
                if (answerBoxIndex == currentGoodAnswerBoxIndex)
                {
                    Debug.Log("GOOD CLICK");
                    sManager.Play(goodFXClip);
                    goodEndPin.transform.position = GetPinPosition();
                    goodEndPin.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.Linear);
                    // Both the boat and the clock are stopped so TimeUp cannot fire after an
                    // answer.
                    rivers[currentLvl].elements[currentGoodRiverIndex].transform.GetChild(0).gameObject.GetComponent<DOTweenPath>().DOPause();
                    DOTween.Kill(clockArrow.transform);
                    badClick = false;
                    // Recorded by name so putQ never picks this river as the answer again.
                    usedRivers.Add(rivers[currentLvl].elements[currentGoodRiverIndex].name);
                    Invoke("NextLevel", 1.5f);
                }
                else
                {
                    Debug.Log("BAD CLICK");
                    sManager.Play(badFXClip);
                    clickedButtons.Add(target);

                    if (lifeHUD.decreaseLifes() == 0)
                    {
                        Debug.Log("END GAME BAD");
                        canClick = false;

                        //end game bad
                        die(0);
                        return;
                    }

                    // display pin on bad position and wait here
                    badEndPin.transform.localScale = Vector3.zero;
                    badEndPin.transform.position = GetPinPosition();
                    badEndPin.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.Linear);
                    // After a wrong answer the same question resumes; badClick keeps the buttons
                    // and answer so only the boat and clock restart.
                    rivers[currentLvl].elements[currentGoodRiverIndex].transform.GetChild(0).gameObject.GetComponent<DOTweenPath>().DOPause();
                    DOTween.Kill(clockArrow.transform);
                    Invoke("ContinueQuestion", 1.5f);
                }

            }
        }
    }

    /// <summary>
    /// Shows the pressed sprite for 0.1 s, then returns to the normal one.
    /// </summary>
    IEnumerator ClickEffect(ObjectSequence buttonSpriteSequence)
    {
        buttonSpriteSequence.setCurrentChildIndex(1);
        yield return new WaitForSeconds(0.1f);
        buttonSpriteSequence.setCurrentChildIndex(0);
    }

    /// <summary>
    /// this function is a delegator to update bool bad click
    /// </summary>
    void ContinueQuestion()
    {
        // Tells putQ to keep the current river, buttons and clicked list instead of building a new
        // question.
        badClick = true;
        putQ();
    }

    /// <summary>
    /// This function calculate correct sailing pin position
    /// </summary>
    /// <returns></returns>
    private Vector3 GetPinPosition()
    {
        // intial returned values + +1 offset on Y axis
        Vector3 v = new Vector3(sailingPin.transform.position.x, sailingPin.transform.position.y + 1f, 0F);

        // x checker
        if (v.x > 7.728f)
            v.x = 7.728f;
        // Keeps the result pin within the visible area; a boat near the top would otherwise put it
        // off-screen after the +1 offset.
        if (v.x < -7.727f)
            v.x = -7.727f;

        // y checker
        if (v.y > 3.534f)
            v.y = 3.534f;
        if (v.y < -3.549f)
            v.y = -3.549f;

        return v;

    }

    /// <summary>
    /// this function returns next level setup or turn of game
    /// </summary>
    void NextLevel()
    {
        // The outline marking the answered river is turned off before the next one is lit.
        rivers[currentLvl].elements[currentGoodRiverIndex].GetComponent<_2dxFX_Outline>().enabled = false;
        asked++;
        if (asked >= questionPerLevel)
        {
            currentLvl++;
            if (currentLvl >= rivers.Length)
            {
                Debug.Log("END GAME GOOD");
                //end game good
                die(1);
                return;
            }
            // Each level has its own river set, so the randomizer is rebuilt for the new range.
            rndGoodRiver = new Randomizer(
                min: 1,
                max: rivers[currentLvl].Length
                );
            asked = 0;

            putQ();
        }
        else
        {
            putQ();
        }
    }

    /// <summary>
    /// Handles all states for putting next question
    /// </summary>
    void putQ()
    {
        goodEndPin.transform.localScale = Vector3.zero;
        badEndPin.transform.localScale = Vector3.zero;

        // if not player current stuck I generate all again
        if (!badClick)
        {
            clickedButtons = new List<GameObject>();

            rndRiver = new Randomizer(
        min: 1,
        max: rivers[currentLvl].Length
        );

            rndAnswerBox = new Randomizer(
        min: 1,
        max: buttons.Length
        );

            // guarantee we don't show the same river again
            do
            {
                // Repeats until an unused river comes up; if every river of the level has been
                // used this loop never ends, so each level needs more rivers than
                // questionPerLevel.
                currentGoodRiverIndex = rndGoodRiver.getRandom() - 1;
            }
            while (usedRivers.Contains(rivers[currentLvl].elements[currentGoodRiverIndex].name));
            // generate correct button from buttons
            currentGoodAnswerBoxIndex = rndAnswerBox.getRandom() - 1;

            // put correct buttons the right of the buttons list
            for (int i = 0; i < buttonTexts.Length; i++)
            {
                // Only the chosen box gets the right name; all others get a random other river
                // from the same level.
                if (i == currentGoodAnswerBoxIndex)
                {
                    for (int j = 0; j < buttonTexts[i].elements.Length; j++)
                    {
                        if (buttonTexts[i].elements[j].name == rivers[currentLvl].elements[currentGoodRiverIndex].name)
                        {
                            buttonTexts[i].elements[j].SetActive(true);
                        }
                        else
                        {
                            if (buttonTexts[i].elements[j].activeSelf)
                                buttonTexts[i].elements[j].SetActive(false);
                        }
                    }

                }
                else
                {
                    // generate random river BUT different than good one
                    int tempRndRiver;
                    // Wrong boxes may repeat each other, only the right river is excluded.
                    do
                    {
                        tempRndRiver = rndRiver.getRandom() - 1;
                    } while (tempRndRiver == currentGoodRiverIndex);

                    // put river into another answer box
                    for (int k = 0; k < buttonTexts[i].elements.Length; k++)
                    {
                        if (buttonTexts[i].elements[k].name == rivers[currentLvl].elements[tempRndRiver].name)
                        {
                            buttonTexts[i].elements[k].SetActive(true);
                        }
                        else
                        {
                            if (buttonTexts[i].elements[k].activeSelf)
                                buttonTexts[i].elements[k].SetActive(false);
                        }
                    }
                }
            }
        }

        // show all good rivers AND pin under the good one AND move pin
        GameObject sailingRiver = rivers[currentLvl].elements[currentGoodRiverIndex].transform.GetChild(0).gameObject;
        // The pin is parented to the moving path object so it travels with the boat.
        sailingPin.transform.parent = sailingRiver.transform;
        sailingPin.transform.localPosition = Vector3.zero;
        DOTweenPath avionMover = sailingRiver.GetComponent<DOTweenPath>();
        // Rewinding first restarts the boat from the source on both new questions and retries.
        avionMover.DORewind();
        avionMover.DOPlay();

        // set time to think
        clockArrow.transform.rotation = Quaternion.identity;

        // One full turn takes timeToThink; when it completes, TimeUp treats the question as
        // missed.
        clockArrow.transform.DORotate(new Vector3(0F, 0F, -360F), timeToThink, RotateMode.WorldAxisAdd).SetEase(Ease.Linear).OnComplete(TimeUp);
        Debug.Log("River to find: " + rivers[currentLvl].elements[currentGoodRiverIndex].name);
        rivers[currentLvl].elements[currentGoodRiverIndex].GetComponent<_2dxFX_Outline>().enabled = true;
        canClick = true;
    }

    /// <summary>
    /// This is reference to TimeUp method, I need it in order to kill all DOTweens before die function
    /// </summary>
    void TimeUp()
    {
        canClick = false;
        Debug.Log("TIME UP");
        sManager.Play(badFXClip);

        if (lifeHUD.decreaseLifes() == 0)
        {
            Debug.Log("END GAME BAD");
            canClick = false;

            //end game bad
            die(0);
            return;
        }

        // display pin on bad position and wait here
        badEndPin.transform.localScale = Vector3.zero;
        badEndPin.transform.position = GetPinPosition();
        badEndPin.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.Linear);
        // Unlike a click, the clock tween has already finished, so only the boat needs pausing.
        rivers[currentLvl].elements[currentGoodRiverIndex].transform.GetChild(0).gameObject.GetComponent<DOTweenPath>().DOPause();
        Invoke("ContinueQuestion", 1.5f);
    }
}
