/*
 * Builds each question round. resetFishes repositions and reactivates the answer fish,
 * chooseProblem picks an expression, and drawAlternatives writes one correct and four wrong
 * answers onto the fish labels, tagging only the correct fish "True". newProblem runs these in
 * that order and then restarts GameManager's health drain, and MainFish clicks and Shark both call
 * it to move on.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Game1 : MonoBehaviour
{
    int gameType;
    public int indexFasit;
    public GameObject[] mainFishes;
    public TextMeshPro[] alternatives;
    public TextMeshPro problem;
    public float xMaxPos;
    int problemIndex;
    /// <summary>
    /// Parallel to answerList_1: each expression's simplified result sits at the same index, so
    /// "10a - 3a" at 0 maps to "7a".
    /// </summary>
    string[] expressionsList_1 = { "10a - 3a", "-a + 7a", "2a + 3a", "3a + a", "a + 2a", "a + a", "-a + 2a", "a - a", "a - 2a", "-3a + a", "a - 4a", "-5a + a", "-3a - 2a", "-10a + 4a", "2a - 9a" };
    string[] answerList_1 = { "7a", "6a", "5a", "4a", "3a", "2a", "a", "0", "-a", "-2a", "-3a", "-4a", "-5a", "-6a", "-7a" };

    string[] expressionsList_2 = { "10b - 3b", "-4b + 10b", "8b - 3b", "b + 3b", "2b + b", "b + b", "2b - b", "-b + b", "-2b + b", "b - 3b", "-4b + b", "b - 5b", "-2b - 3b", "-7b + b", "-10b + 3b" };
    string[] answerList_2 = { "7b", "6b", "5b", "4b", "3b", "2b", "b", "0", "-b", "-2b", "-3b", "-4b", "-5b", "-6b", "-7b" };

    List<int> listAlternativeIndexes = new List<int>();

    // Start is called before the first frame update
    void Start()
    {


    }

    public void newProblem()
    {
        resetFishes();
        chooseProblem();
        drawAlternatives();
        listAlternativeIndexes.Clear();
        // Resets the health bar to 100 and lets it drain again for this question.
        GameObject.Find("GameManager").GetComponent<GameManager>().activateCoroutine();
    }

    void resetFishes()
    {
        for (int i = 0; i < mainFishes.Length; i++)
        {
            float xStart = Random.Range(-xMaxPos, xMaxPos);
            // Rows are spaced 1.7 apart from y = 3, so fish 0 to 4 sit at 3, 1.3, -0.4, -2.1 and
            // -3.8; GameManager and MainFish use the same formula to aim the shark at the correct
            // row.
            mainFishes[i].transform.localPosition = new Vector3(xStart, 3 - 1.7f * i, 0.0f);
            // Every fish is reset to "False" here so that only the one drawAlternatives picks
            // afterwards becomes "True".
            mainFishes[i].tag = "False";
            // Fish hidden by a shark pass are shown again.
            mainFishes[i].SetActive(true);
            mainFishes[i].GetComponent<MainFish>().setMovingDirection();
        }
    }

    void chooseProblem()
    {
        if (PlayerPrefs.GetString("GameType") == "Level_1")
        {
            // Gives 1 or 2, choosing the a-list or the b-list; for any other GameType, gameType
            // keeps its earlier value.
            gameType = Random.Range(1, 3);
            
            if (gameType == 1)
            {
                problemIndex = Random.Range(0, expressionsList_1.Length);
                problem.text = expressionsList_1[problemIndex];
            }
            else if (gameType == 2)
            {
                problemIndex = Random.Range(0, expressionsList_2.Length);
                problem.text = expressionsList_2[problemIndex];
            }
        }
    }

    void drawAlternatives()
    {
        // The correct answer's fish slot, 0 to 4.
        indexFasit = Random.Range(0, 5);


        if (gameType == 1)
        {
            for (int i = 0; i < 4; i++)
            {
                int alternativeIndex = Random.Range(0, answerList_1.Length);
                // Rejecting problemIndex keeps the correct answer out of the wrong ones, and
                // rejecting repeats makes all four distinct.
                while (listAlternativeIndexes.Contains(alternativeIndex) || alternativeIndex == problemIndex)
                {
                    alternativeIndex = Random.Range(0, answerList_1.Length);
                }
                listAlternativeIndexes.Add(alternativeIndex);
            }

            for (int i = 0; i < mainFishes.Length; i++)
            {
                if (i == indexFasit)
                {
                    alternatives[i].text = answerList_1[problemIndex];
                    mainFishes[i].tag = "True";
                }
                else
                {
                    // Wrong answers fill the other slots in order, skipping the correct slot; with
                    // indexFasit 2, fish 0 and 1 get wrong[0] and wrong[1], and fish 3 and 4 get
                    // wrong[2] and wrong[3].
                    if (i < indexFasit)
                    {
                        alternatives[i].text = answerList_1[listAlternativeIndexes[i]];
                    }
                    if (i > indexFasit)
                    {
                        alternatives[i].text = answerList_1[listAlternativeIndexes[i - 1]];
                    }
                }
            }
        }

        else if (gameType == 2)
        {
            for (int i = 0; i < 4; i++)
            {
                int alternativeIndex = Random.Range(0, answerList_2.Length);
                while (listAlternativeIndexes.Contains(alternativeIndex) || alternativeIndex == problemIndex)
                {
                    alternativeIndex = Random.Range(0, answerList_2.Length);
                }
                listAlternativeIndexes.Add(alternativeIndex);
            }

            for (int i = 0; i < mainFishes.Length; i++)
            {
                if (i == indexFasit)
                {
                    alternatives[i].text = answerList_2[problemIndex];
                    mainFishes[i].tag = "True";
                }
                else
                {
                    if (i < indexFasit)
                    {
                        alternatives[i].text = answerList_2[listAlternativeIndexes[i]];
                    }
                    if (i > indexFasit)
                    {
                        alternatives[i].text = answerList_2[listAlternativeIndexes[i - 1]];
                    }
                }
            }
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    
}
