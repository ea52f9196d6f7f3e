/*
 * Sets the object's visibility once in Awake. The object is shown when the current game mode is in
 * displayInGameModes, and invert flips that result. A null list counts as no match, so with invert
 * set the object is then shown.
 */
using UnityEngine;

public class ModelVisableCtrl : MonoBehaviour
{
    [SerializeField]
    GameModes[] displayInGameModes;
    [SerializeField]
    bool invert = false;

    void Awake()
    {
        bool visable = false;
        if(displayInGameModes != null)
        {
            foreach (GameModes gameMode in displayInGameModes)
            {
                if(gameMode == BeforeGameInfo.inst.GameMode)
                {
                    visable = true;
                    break;
                }
            }
        }
        if(invert)
        {
            visable = !visable;
        }
        gameObject.SetActive(visable);
    }
}
