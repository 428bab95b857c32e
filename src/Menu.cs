/*
 * Menu screen with ten background fish; startGame stores GameType "Level_1", which Game1 and the
 * End scene read, before loading the game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public GameObject fishOriginal;

    void Start()
    {
        for (int i = 0; i < 10; i++)
        {
            GameObject fish = Instantiate(fishOriginal);
            // Each clone draws over the earlier ones.
            fish.GetComponent<Renderer>().sortingOrder = i;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void startGame()
    {
        PlayerPrefs.SetString("GameType", "Level_1");
        SceneManager.LoadScene("Game");
    }

    public void showInfo()
    {
        SceneManager.LoadScene("Info");
    }
}
