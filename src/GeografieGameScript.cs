/*
 * Base for game scenes: die stores the result and the current scene name in GeografieEndGame's
 * statics, then loads "endGame", which reads them.
 */
using UnityEngine;
using EduUtils.Interface.Navigation;

public class GeografieGameScript : MonoBehaviour {

    public virtual void die(int state)
    {
        GeografieEndGame.gameState = state == 1;
        GeografieEndGame.lastGame = Navigator.getInstance().currentScene;
        Navigator.getInstance().LoadLevel("endGame");
    }
    //state 1 won, state 0 lost

}
