using UnityEngine;

public class Rotato : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns 30 degrees per second about the local z axis regardless of frame rate.
        transform.Rotate(0, 0, 30 * Time.deltaTime);
    }
}
