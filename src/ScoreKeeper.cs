/*
 * Holds the score and the result of the last answer for one test run.
 */
using UnityEngine;

public class ScoreKeeper : MonoBehaviour
{
    private static ScoreKeeper _instance;
    public static ScoreKeeper Instance {
        get
        {
            // A keeper is created on first access when none exists. Awake also reassigns the
            // instance, so the most recently woken keeper wins.
            if(_instance == null)
            {
                var newGameObject = new GameObject("Score Keeper");
                _instance = newGameObject.AddComponent<ScoreKeeper>();
            }
            return _instance;
        }
    }

    public int Score { get; set; }
    public bool IsCorrect { get; set; }



    void Awake() {
        _instance = this;
    }

    public void ResetScore()
    {
        Score = 0;
    }
}
