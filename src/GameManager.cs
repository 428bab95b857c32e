/*
 * Runs a round's timing: a start countdown, the first problem, a game clock that then loads the
 * End scene, and a per-question health bar. looseHealth loops for the whole scene but drains only
 * while coroutineHealth is true, which Game1 switches on per question and Shark switches off
 * during an attack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    int points = 0;
    public TextMeshPro pointsText;
    public TextMeshPro countdownText;
    public TextMeshPro countdownGame;
    public int countdownTime;
    public int gameTime;
    public bool clickActive;
    public Slider healthBar;
    public bool coroutineHealth;

    // Start is called before the first frame update
    void Start()
    {
        // Clears the previous round's total so the End scene shows 0 if no point is scored.
        PlayerPrefs.DeleteKey("TotalPoints");

        StartCoroutine("countDownToStart");
        
        clickActive = true;

        healthBar.value = 100;
        StartCoroutine("looseHealth");
        coroutineHealth = false;

    }

    public void increasePoints()
    {
        points += 1;
        pointsText.text = points.ToString();

        PlayerPrefs.SetInt("TotalPoints", points);
    }


    IEnumerator countDownToStart()
    {
        while (countdownTime > 0)
        {
            countdownText.text = countdownTime.ToString();
            yield return new WaitForSeconds(1f);
            // With countdownTime 3 the label shows 3, 2, 1, one second each.
            countdownTime--;
        }

        countdownText.text = "";
        GetComponent<Game1>().newProblem();

        // Uses >= 0 so the clock also shows 0; a gameTime of 60 lasts 61 seconds.
        while (gameTime >= 0)
        {
            countdownGame.text = gameTime.ToString();
            yield return new WaitForSeconds(1f);
            gameTime--;
        }

        SceneManager.LoadScene("End");
        
    }

    public void activateCoroutine()
    {
        coroutineHealth = true;
        healthBar.value = 100;
    }

    public void deactivateCoroutine()
    {
        coroutineHealth = false;
    }

    IEnumerator looseHealth()
    {
        while (true)
        {
            if (coroutineHealth)
            {
                // Drains one point every 0.05 seconds, so a full bar of 100 empties in about five
                // seconds.
                yield return new WaitForSeconds(0.05f);
                healthBar.value = healthBar.value - 1;

                if (healthBar.value == 0)
                {
                    int index = GetComponent<Game1>().indexFasit;
                    // Sends the shark along the correct fish's row, and sharkAttack also stops
                    // this drain.
                    GameObject.Find("Shark").GetComponent<Shark>().sharkAttack(3 - 1.7f * index);
                    clickActive = false;
                }
            }

            else
            {
                yield return null;
            }

        }
    }

}
