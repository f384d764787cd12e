/*
 * Moves the object up and down along world Y between minus and plus platformVerticalDistance, at
 * platformSpeed units per second.
 */
using UnityEngine;

public class PlatformVerticalMovement : MonoBehaviour
{
    [SerializeField]
    private float platformSpeed;

    [SerializeField]
    private float platformVerticalDistance;

    /// <summary>
    /// Starts false, so the platform first heads downward.
    /// </summary>
    bool moveUp;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Bounds are tested before the step, so it can overshoot by one frame's move, such as 0.04
        // units at speed 2 and 0.02 s.
        if (transform.position.y > platformVerticalDistance)
        {
            moveUp = false;
        }

        if (transform.position.y < -platformVerticalDistance)
        {
            moveUp = true;
        }

        if(moveUp)
            transform.position = new Vector3(transform.position.x, transform.position.y + platformSpeed * Time.deltaTime, transform.position.z);
        else
            transform.position = new Vector3(transform.position.x, transform.position.y - platformSpeed * Time.deltaTime, transform.position.z);
    }
}
