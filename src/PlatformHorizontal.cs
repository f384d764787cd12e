/*
 * Moves the object back and forth along world X between minus and plus platformHorizontalDistance,
 * at platformSpeed units per second.
 */
using UnityEngine;

public class PlatformHorizontal : MonoBehaviour
{
    [SerializeField]
    private float platformSpeed;

    [SerializeField]
    private float platformHorizontalDistance;

    /// <summary>
    /// Starts false, so the platform first heads toward negative X.
    /// </summary>
    bool moveRight;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Bounds are tested before the step, so it can overshoot by one frame's move, such as 0.04
        // units at speed 2 and 0.02 s.
        if (transform.position.x > platformHorizontalDistance)
        {
            moveRight = false;
        }

        if (transform.position.x < -platformHorizontalDistance)
        {
            moveRight = true;
        }

        if(moveRight)
            transform.position = new Vector3(transform.position.x + platformSpeed * Time.deltaTime, transform.position.y, transform.position.z);
        else
            transform.position = new Vector3(transform.position.x - platformSpeed * Time.deltaTime, transform.position.y, transform.position.z);
    }
}
