using UnityEngine;

public class PlatformFlip : MonoBehaviour
{
    [SerializeField]
    private float platformRotateSpeed;

    private float z;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The angle accumulates without wrapping; a negative speed turns the other way.
        z += Time.deltaTime * platformRotateSpeed;
        // The rotation is set absolutely on z only, overwriting any x or y rotation set elsewhere.
        transform.rotation = Quaternion.Euler(0, 0, z);
    }
}
