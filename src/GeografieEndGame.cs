/*
 * Shows the end-of-game screen from static results left by the game that just ended. gameState
 * picks the good or bad icon and a random clip from the matching list. The restart button reloads
 * the lastGame scene and the continue button goes to "Interface". Both static fields must be set
 * before this scene starts.
 */
using System.Collections.Generic;
using EduUtils.Events;
using EduUtils.Sound;
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Interface.Navigation;

public class GeografieEndGame : MonoBehaviour {
	
	public GameObject continueBtn;
	public GameObject restartBtn;
	public GameObject goodIcon;
	public GameObject badIcon;

	public AudioClip[] goodSounds;
	public AudioClip[] badSounds;
	public static bool gameState;
    public static string lastGame;
	private SoundManager sManager;
	private List<SoundClip> goodClips;
	private List<SoundClip> badClips;
	private Randomizer soundRandom;

	void Start ()
	{
        sManager = SoundManager.getInstance();

		goodClips = sManager.addSounds(goodSounds, sManager.getLayerByName("SFX"));
		badClips = sManager.addSounds(badSounds, sManager.getLayerByName("SFX"));

		// Drawn over the list that the result plays from.
		soundRandom = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(gameState ? goodClips : badClips);


	continueBtn.GetOrAddComponent<MouseEventSystem>().MouseEvent += continueClick;
	restartBtn.GetOrAddComponent<MouseEventSystem>().MouseEvent += restartClick;



	// Both icons are hidden first, so only the one matching gameState ends up visible.
	goodIcon.SetActive(false);
	badIcon.SetActive(false);


	if(gameState)
	{
		goodIcon.SetActive(true);
		goodClips[soundRandom.getRandom()].Play();
	}else
	{
		badIcon.SetActive(true);
		badClips[soundRandom.getRandom()].Play();
	}
	}

	private void restartClick(GameObject target, MouseEventType type)
	{
		if(type == MouseEventType.CLICK)
		{
            // A pending scene load makes further clicks do nothing, so a double click loads only
            // once.
            if (Navigator.getInstance().sceneToLoad != "")
                return;
			Navigator.getInstance().LoadLevel(lastGame);
		}
	}
	
	private void continueClick(GameObject target, MouseEventType type)
	{
		if(type == MouseEventType.CLICK)
		{
            if (Navigator.getInstance().sceneToLoad != "")
                return;
			Navigator.getInstance().LoadLevel("Interface");
		}
	}
	
}
