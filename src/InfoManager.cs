using UnityEngine;
using UnityEngine.SceneManagement;

public class InfoManager : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Sets the mode Game1 reads before loading the game.
    /// </summary>
    public void startGame()
    {
        PlayerPrefs.SetString("GameType", "Level_1");
        SceneManager.LoadScene("Game");
    }
}
