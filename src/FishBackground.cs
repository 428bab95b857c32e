/*
 * Drives a decorative fish that starts at a random place, size and direction and swims back and
 * forth between -maxXPos and maxXPos. Awake randomizes everything, and Start applies the stored
 * start position.
 */
using UnityEngine;

public class FishBackground : MonoBehaviour
{
    public float maxXPos;
    public float maxYPos;
    public float minYPos;
    float xPosStart;
    float yPosStart;
    public float speed;
    public float minSize;
    public float maxSize;
    float size;
    public Animator animator;

    void Awake()
    {
        // Direction must come before setSpeed because the sign is flipped first and then scaled by
        // size, so a speed of 0.02 with size 1.5 becomes -0.03 or 0.03.
        setMovingDirection();
        setStartPosition();
        setSize();
        setSpeed();

    }

    void setMovingDirection()
    {
        int index = Random.Range(0, 2);

        if (index == 0)
        {
            animator.SetBool("isMovingLeft", true);
            speed = -speed;
        }

        if (index == 1)
        {
            animator.SetBool("isMovingRight", true);
        }

    }

    void setStartPosition()
    {
        xPosStart = Random.Range(-maxXPos, maxXPos);
        yPosStart = Random.Range(minYPos, maxYPos);
    }

    void Start()
    {
        transform.position = new Vector3(xPosStart, yPosStart, 0.0f);
    }

    void setSize()
    {
        size = Random.Range(minSize, maxSize);
        transform.localScale = new Vector3(size, size, 0f);
    }

    void setSpeed()
    {
        // Larger fish swim faster, and speed is in world units per frame because moveFish adds it
        // without frame-time scaling.
        speed *= size;
    }

    // Update is called once per frame
    void Update()
    {
        moveFish();
        
    }

    void moveFish()
    {
        transform.position += new Vector3(speed, 0.0f, 0.0f);

        // Negating rather than setting the sign keeps the magnitude chosen in setSpeed.
        if (transform.position.x < -maxXPos)
        {
            animator.SetBool("isMovingRight", true);
            animator.SetBool("isMovingLeft", false);
            speed = -speed;
        }

        if (transform.position.x > maxXPos)
        {
            animator.SetBool("isMovingRight", false);
            animator.SetBool("isMovingLeft", true);
            speed = -speed;

        }
    }
}
