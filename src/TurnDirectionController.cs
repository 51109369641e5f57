/*
 * Clears the player's action state 0.3 seconds after the latest turn. Calling TurnDirection again
 * restarts the timer, and the timer does not count down while GameData says the game is paused.
 */
using UnityEngine;
using System.Collections;

public class TurnDirectionController : MonoBehaviour 
{
    public static TurnDirectionController Instance;
    
    private float turnTime;
    
    void Awake()
    {
        Instance = this;
    }
    
    public void Init()
    {
        
    }
    
    public void TurnDirection()
    {
        // Stopping by name works because the coroutine is also started by name; this stops an
        // older countdown from ending the new turn early.
        StopCoroutine("EndTurnDirection");
        
        turnTime = 0.3f;
        StartCoroutine("EndTurnDirection");
    }
    
    IEnumerator EndTurnDirection()
    {
        while (turnTime > 0f)
        {
            while (GameData.Instance.IsPause)
            {
                yield return 0;
            }

            turnTime -= Time.deltaTime;
            yield return 0;
        }

        GameData.Instance.CurPlayerActionState = PlayerActionState.Null;
    }
}
