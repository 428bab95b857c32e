/*
 * Controls one clickable answer fish: it swims back and forth between -maxXPos and maxXPos, passes
 * clicks to GameManager and Game1, and hides itself when the shark touches it.
 */
using UnityEngine;

public class MainFish : MonoBehaviour
{
    public float maxXPos;
    public float speed;
    /// <summary>
    /// Signed velocity per frame, while speed holds the magnitude.
    /// </summary>
    float objectSpeed;
    public Animator animator;
    int movingDirection;


    void Awake()
    {
        setMovingDirection();
    }

    public void setMovingDirection()
    {
        movingDirection = Random.Range(0, 2);

        if (movingDirection == 0)
        {
            animator.SetBool("isMovingLeft", true);
            animator.SetBool("isMovingRight", false);
            objectSpeed = -speed;
        }
        else if (movingDirection == 1)
        {
            animator.SetBool("isMovingRight", true);
            animator.SetBool("isMovingLeft", false);
            objectSpeed = speed;
        }
    }


    void Update()
    {

            moveFish();
        

    }

    void moveFish()
    {
        transform.position += new Vector3(objectSpeed, 0.0f, 0.0f);

        // Setting the sign outright means a fish beyond the edge always turns inward.
        if (transform.position.x < -maxXPos)
        {
            animator.SetBool("isMovingRight", true);
            animator.SetBool("isMovingLeft", false);
            objectSpeed = speed;
        }

        if (transform.position.x > maxXPos)
        {
            animator.SetBool("isMovingRight", false);
            animator.SetBool("isMovingLeft", true);
            objectSpeed = -speed;
        }
    }

    void OnMouseDown()
    {
        // Clicks are ignored while the shark is passing.
        if (GameObject.Find("GameManager").GetComponent<GameManager>().clickActive == true)
        {
            if (gameObject.tag == "True")
            {
                GameObject.Find("GameManager").GetComponent<GameManager>().increasePoints();
                // Correct fish: a point, then the next question.
                GameObject.Find("GameManager").GetComponent<Game1>().newProblem();
            }
            else
            {
                int index = GameObject.Find("GameManager").GetComponent<Game1>().indexFasit;
                // Wrong fish: the shark swims through the correct answer's row, whose y matches
                // resetFishes, and clicks stay off until it leaves the screen.
                GameObject.Find("Shark").GetComponent<Shark>().sharkAttack(3 - 1.7f * index);
                GameObject.Find("GameManager").GetComponent<GameManager>().clickActive = false;
            }
        }

    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Shark")
        {
            // Game1.resetFishes reactivates it for the next question.
            gameObject.SetActive(false);
        }
    }



}
