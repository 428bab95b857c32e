/*
 * Shows the end screen: spawns ten background fish, shows the TotalPoints value that GameManager
 * stored during the round, and offers buttons to replay or return to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class Finish : MonoBehaviour
{
    public GameObject fishOriginal;
    public TextMeshPro scoreText;
    public TextMeshPro levelInfo;

    void Start()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject fish = Instantiate(fishOriginal);
            // Sorting orders 0 to 9 make each later clone draw over the earlier ones.
            fish.GetComponent<Renderer>().sortingOrder = i;
        }

        if (PlayerPrefs.GetString("GameType") == "Level_1")
        {
            levelInfo.text = "score:";
        }

        scoreText.text = PlayerPrefs.GetInt("TotalPoints").ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void restartGame()
    {
        SceneManager.LoadScene("Game");
    }

    public void goToMenu()
    {
        SceneManager.LoadScene("Menu");
    }
}
