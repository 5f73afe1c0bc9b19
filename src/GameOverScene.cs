/*
 * Shows the values that LevelSetter.GameOver stored under "HS" and "Score", which read as 0 when a
 * key is absent. It wires Home to scene 0 and Replay to scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverScene : MonoBehaviour
{
    public Text highscore;
    public Text currentScore;

    public Button homeBtn, replayBtn;

    void Awake()
    {
        highscore.text = PlayerPrefs.GetInt("HS").ToString();
        currentScore.text = PlayerPrefs.GetInt("Score").ToString();
        homeBtn.onClick.AddListener(() => {
            SceneManager.LoadScene(0);
        });
        replayBtn.onClick.AddListener(() => {
            SceneManager.LoadScene(1);
        });
    }
}
