/*
 * Runs a naming quiz: a country blinks on the map and the player picks its name from several
 * buttons, one of which holds the right name. putQ draws the country, starts the blinking and
 * fills the button texts. ButtonClicked judges a press by comparing the button text's child index
 * with the drawn country. A right answer reveals the country, and once its particles finish,
 * GoodEffectDone puts the next question until the randomizer has no countries left; wrong answers
 * cost lives.
 */
using System;
using System.Collections.Generic;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class NameEuropeanCountries : GeografieGameScript
{

    public LifeHUD lifeHUD;

    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;

    public GameObject[] buttons;
    /// <summary>
    /// One text per button; each text's child index is a country index, so child order must match
    /// countries.
    /// </summary>
    public ObjectSequence[] buttonTexts;

    public GameObject[] countries;

    public ParticleSystemCleaner goodEffectPrefab;

    public bool canClick;

    public Material spritesDefaultMaterial;
    /// <summary>
    /// Draws country numbers from 1; subtracting one gives the index into countries.
    /// </summary>
    Randomizer rndCountry;

    int currentCountryToFindIndex;

    /// <summary>
    /// Buttons already answered wrongly this question, so each costs at most one life; recreated by
    /// putQ.
    /// </summary>
    List<GameObject> clickedButtons;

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
        foreach(var button in buttons)
        {
            button.GetOrAddComponent<MouseEventSystem>().MouseEvent += ButtonClicked;
        }

        rndCountry = new Randomizer(1, countries.Length, false);

        putQ();
    }

    void ButtonClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MouseDown)
        {
            if (canClick && !clickedButtons.Contains(target))
            {
                int index = Array.IndexOf(buttons, target);

                if (buttonTexts[index].CurrentChildIndex == currentCountryToFindIndex)
                {
                    // Stops the repeating BlinkCountry call; the country is then set active,
                    // because blinking may have left it hidden.
                    CancelInvoke();

                    // The colour effect is turned off and the default material restored, so the
                    // found country stays shown normally.
                    countries[currentCountryToFindIndex].GetComponent<_2dxFX_Color>().enabled = false;
                    countries[currentCountryToFindIndex].GetComponent<SpriteRenderer>().material = spritesDefaultMaterial;
                    countries[currentCountryToFindIndex].SetActive(true);

                    Debug.Log("GOOD CLICK");
                    sManager.Play(goodFXClip);

                    // Child 1 of a button marks a right answer and child 2 a wrong one;
                    // GoodEffectDone turns both off before the next question.
                    target.transform.GetChild(1).gameObject.SetActive(true);
                    canClick = false;

                    var effect = Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
                    effect.ParticleSystemDone += GoodEffectDone;
                    return;
                }
                else
                {
                    Debug.Log("BAD CLICK");
                    sManager.Play(badFXClip);
                    target.transform.GetChild(2).gameObject.SetActive(true);

                    // The button is recorded before the life check, and canClick stays set unless
                    // lives run out.
                    clickedButtons.Add(target);

                    if (lifeHUD.decreaseLifes() == 0)
                    {
                        Debug.Log("END GAME BAD");
                        canClick = false;
                        die(0);
                    }
                }
            }
        }
    }

    void GoodEffectDone(ParticleSystemEvent target)
    {
        // The game ends well once the country randomizer reports no numbers left.
        if (!rndCountry.randomRule.hasNumbersLeft())
        {
            Debug.Log("END GAME GOOD");

            die(1);
            return;
        }

        foreach (var button in buttons)
        {
            button.transform.GetChild(1).gameObject.SetActive(false);
            button.transform.GetChild(2).gameObject.SetActive(false);
        }

        putQ();
    }

    void putQ()
    {
        clickedButtons = new List<GameObject>();

        currentCountryToFindIndex = rndCountry.getRandom(false)-1;

        // Toggles the country every half second, starting at once.
        InvokeRepeating("BlinkCountry", 0, 0.5f);

        // Slot for the correct name, from 0 to buttons.Length - 1.
        int insertRightButtonAt = UnityEngine.Random.Range(0, buttons.Length);

        int index;
        // A separate randomizer supplies the wrong names; any draw equal to the correct country is
        // redrawn.
        Randomizer rndIncorrectCountry = new Randomizer(1, countries.Length, false);

        for (int i = 0; i < buttons.Length; i++)
        {
            if (i == insertRightButtonAt)
            {
                buttonTexts[i].setCurrentChildIndex(currentCountryToFindIndex);
                continue;
            }

            do
            {
                index = rndIncorrectCountry.getRandom(false) - 1;
            
            }while (index == currentCountryToFindIndex);

            buttonTexts[i].setCurrentChildIndex(index);
        }

        canClick = true;

    }

    void BlinkCountry()
    {
        countries[currentCountryToFindIndex].SetActive(!countries[currentCountryToFindIndex].activeSelf);
    }

}
