/*
 * Moves the shark horizontally every frame. sharkAttack places it at one side of a given row, and
 * once it passes x = ±13 it re-enables clicks and, once per attack, starts the next question.
 */
using UnityEngine;

public class Shark : MonoBehaviour
{
    public float xPos;
    public float yPos;
    public float speed;
    bool moveRight;
    SpriteRenderer sr;
    public Animator animator;
    bool move;

    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        // moveRight also defaults to false, so before any attack the shark drifts left each frame.
        move = false;
    }

    public void sharkAttack(float y)
    {
        move = true;
        GameObject.Find("GameManager").GetComponent<GameManager>().deactivateCoroutine();

        moveRight = Random.Range(0, 2) == 0;
        if (moveRight)
        {
            animator.SetBool("isMovingRight", true);
            animator.SetBool("isMovingLeft", false);
            // Starts one unit above the row on the side it swims from, so a rightward pass begins
            // at -xPos.
            transform.position = new Vector3(-xPos, y+1, 0.0f);
        }
        else
        {
            animator.SetBool("isMovingLeft", true);
            animator.SetBool("isMovingRight", false);
            transform.position = new Vector3(xPos, y+1, 0.0f);
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (moveRight)
        {
            transform.position += new Vector3(speed, 0.0f, 0.0f);
        }
        else
        {
            transform.position += new Vector3(-speed, 0.0f, 0.0f);
        }

        // True when off either edge.
        if (transform.position.x > 13 || transform.position.x < -13)
        {
            GameObject.Find("GameManager").GetComponent<GameManager>().clickActive = true;

            // The shark stays off-screen after leaving, so move limits the restart to one per
            // attack.
            if (move)
            {
                GameObject.Find("GameManager").GetComponent<GameManager>().activateCoroutine();
                GameObject.Find("GameManager").GetComponent<Game1>().newProblem();
                move = false;
            }
        }
    }

    

}
