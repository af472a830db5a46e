/*
 * Runs a room-finding round. Picking a button selects a room to find, shows one of that room's
 * text variants and plays a matching voice clip; clicking rooms then checks the guess. The button,
 * room, furnished-room and text arrays are parallel and tied by the number parsed from each
 * button's name. A correct guess furnishes the room, retires its button and scores a point, while
 * a wrong guess costs a life. Start wires the mouse handlers and calls putQ, which picks variants,
 * shuffles button positions and opens clicking.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.ThreadTracker;
using EduUtils.Visual;
using UnityEngine;

public class FindRooms : GeografieGameScript
{
    public LifeHUD lifeHUD;
    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip clickFX;
    /// <summary>
    /// Voice clips are read in groups of three per room, one per text variant, as the index used
    /// when a prompt plays shows.
    /// </summary>
    public AudioClip[] voicesFX;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip clickFXClip;
    private SoundClip[] voicesFXClip;
    private SoundClip bgClip;

    public GameObject[] buttons;
    public GameObject[] rooms;
    public GameObject[] furnishedRooms;
    public ObjectSequence[] roomTexts;
    public ParticleSystemCleaner goodEffectPrefab;
    public GameObject relistenButton;
    public bool canClick;

    private Randomizer rndText;
    /// <summary>
    /// Rooms already guessed wrongly for the current prompt, so one room costs at most one life per
    /// prompt.
    /// </summary>
    private List<GameObject> clickedRooms = null;
    private AudibleSound roomToFindSound;
    private int score = 0;
    private GameObject buttonClicked;
    private int[] textIndexes;
    /// <summary>
    /// -1 means no prompt is active, and room clicks are ignored until a button sets it.
    /// </summary>
    private int roomToFindIndex = -1;

    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        bgClip = sManager.addSound(bg, "BACKGROUND");
        bgClip.RelativeVolume = 0.126f;
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");
        voicesFXClip = new SoundClip[voicesFX.Length];
        for (int i = 0; i < voicesFX.Length; i++)
            voicesFXClip[i] = sManager.addSound(voicesFX[i], "VOICE");
        sManager.Play(bgClip).loop = true;

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetOrAddComponent<MouseEventSystem>().MouseEvent += ButtonClicked;
        }

        for (int i = 0; i < rooms.Length; i++)
        {
            rooms[i].GetOrAddComponent<MouseEventSystem>().MouseEvent += RoomClicked;
        }
        // The variant count comes from roomTexts[0] alone, so every room's text sequence is
        // treated as having that many children.
        rndText = new Randomizer(1, roomTexts[0].children.Length, false);
        relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;
        putQ();
    }

    private void RelistenButtonClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (canClick)
            {
                // After a correct answer this sound is kept, so the button replays the last prompt
                // heard, and it restarts only when it is not already playing.
                if (roomToFindSound != null)
                {
                    if (!roomToFindSound.isPlaying)
                        roomToFindSound.Play();
                    return;
                }
                // Before any prompt is chosen there is no clue to play.
                if (roomToFindIndex >= 0)
                    roomToFindSound = sManager.Play(voicesFXClip[roomToFindIndex * 3 + textIndexes[roomToFindIndex]]);
            }
        }
    }

    private void RoomClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (canClick && roomToFindIndex >= 0 && !clickedRooms.Contains(target))
            {
                // The room's position in rooms is compared with the index parsed from the selected
                // button's name, so the two orders must match.
                int roomIndex = Array.IndexOf(rooms, target);
                if (roomIndex == roomToFindIndex)
                {
                    Debug.Log("GOOD CLICK");
                    sManager.Play(goodFXClip);
                    furnishedRooms[roomIndex].SetActive(true);
                    // Unsubscribing takes this button out of play, so its room cannot be chosen
                    // again.
                    buttons[roomToFindIndex].GetOrAddComponent<MouseEventSystem>().MouseEvent -= ButtonClicked;
                    buttons[roomToFindIndex].transform.GetChild(1).gameObject.SetActive(true);
                    //get back the object to not clicked
                    buttonClicked.GetComponent<ButtonController>().isClicked = false;
                    //get off the checkmark for that button
                    buttonClicked.transform.GetChild(2).gameObject.SetActive(false);
                    buttonClicked = null;
                    // Resetting to -1 blocks further room clicks until another button is picked.
                    roomToFindIndex = -1;
                    // Wrong guesses are tracked per prompt: cleared here and when a prompt is chosen.
                    clickedRooms = new List<GameObject>();
                    score += 1;

                    foreach (ObjectSequence os in roomTexts)
                    {
                        os.gameObject.SetActive(false);
                    }
                    roomTexts[roomIndex].gameObject.SetActive(false);
                    // The win check runs when this effect reports ParticleSystemDone, so the last
                    // point ends the game only after its effect finishes.
                    ParticleSystemCleaner goodEffect = Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
                    goodEffect.ParticleSystemDone += GoodEffectDone;
                }
                else
                {
                    Debug.Log("BAD CLICK");
                    sManager.Play(badFXClip);
                    // Recording the room means later clicks on it are ignored for this prompt.
                    clickedRooms.Add(target);
                    // When decreaseLifes returns 0, clicking stops and die(0) is called.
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

    private void GoodEffectDone(ParticleSystemEvent target)
    {
        // score can reach rooms.Length only once every room is found, because each room's button
        // is unsubscribed after its single point.
        if (score >= rooms.Length)
        {
            canClick = false;
            Debug.Log("END GAME GOOD");
            die(1);

        }
    }

    private void ButtonClicked(GameObject target, MouseEventType type)
    {
        // Any mouse event from the currently selected button is ignored, so reselecting it neither
        // restarts its clue nor clears the wrong guesses.
        if (buttonClicked != null && buttonClicked == target)
            return;

        if (type == MouseEventType.CLICK)
        {

            if (canClick)
            {
                // The third underscore-separated part of the name is the room index: a name like
                // a_b_3 gives 3, and a name without that part throws.
                string[] result = target.name.Split('_');
                int buttonIndex = int.Parse(result[2]);
                roomToFindIndex = buttonIndex;
                // Choosing a prompt starts a fresh wrong-guess list.
                clickedRooms = new List<GameObject>();
                ButtonController bController = target.GetComponent<ButtonController>();
                foreach (ObjectSequence os in roomTexts)
                {
                    os.gameObject.SetActive(false);
                }
                roomTexts[roomToFindIndex].gameObject.SetActive(true);
                bController.isClicked = true;
                // Deselects the previously chosen button so only one stays marked.
                if (buttonClicked != null)
                {
                    buttonClicked.GetComponent<ButtonController>().isClicked = false;
                    //get off the checkmark for that button
                    buttonClicked.transform.GetChild(2).gameObject.SetActive(false);
                    buttonClicked = null;
                }
                buttonClicked = target;
                sManager.Play(clickFXClip);
                // Stops the previous clue so two voices do not overlap.
                if (roomToFindSound != null && roomToFindSound.isPlaying)
                    roomToFindSound.Stop();
                // The voice index is room times three plus variant, so room 2 showing variant 1
                // plays voicesFXClip[7].
                roomToFindSound = sManager.Play(voicesFXClip[roomToFindIndex * 3 + textIndexes[roomToFindIndex]]);
            }
        }
    }

    private void putQ()
    {
        clickedRooms = new List<GameObject>();
        textIndexes = new int[buttons.Length];
        int random = 0;
        for(int i = 0; i < buttons.Length; i++)
        {
            // Resetting an exhausted randomizer lets drawing continue when there are more buttons
            // than variants.
            if (!rndText.randomRule.hasNumbersLeft())
            {
                rndText.randomRule.Reset();
            }
            // The randomizer's range starts at 1, so subtracting 1 gives a zero-based child index.
            random = rndText.getRandom(false) - 1;
            roomTexts[i].setCurrentChildIndex(random);
            textIndexes[i] = random;
        }
        Reshuffle(buttons);
        canClick = true;
    }

    private void Reshuffle(GameObject[] buttons)
    {
        for(int i = 0; i < buttons.Length; i++)
        {
            Vector3 temp = buttons[i].transform.position;
            // Integer Random.Range excludes its upper bound, so the pick runs from i to the last
            // index; swapping each slot with itself or a later one is a Fisher–Yates shuffle of
            // the button positions.
            int randomIndex = UnityEngine.Random.Range(i, buttons.Length);
            buttons[i].transform.position = buttons[randomIndex].transform.position;
            buttons[randomIndex].transform.position = temp;
        }
    }
}
