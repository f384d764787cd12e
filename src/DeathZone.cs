using UnityEngine;
using UnityEngine.SceneManagement;

public class DeathZone : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only the collider that entered is checked by tag; a player outside tags "Player" or "Enemy"
    /// is ignored.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if(collision.collider.CompareTag("Player"))
        {
            // The player is destroyed before the reload so nothing acts on it during the frame the
            // load is queued.
            Destroy(collision.gameObject);
            // Scene index 0 is reloaded, so this restarts the first scene in the build list rather
            // than the current one.
            SceneManager.LoadScene(0);
        }

        else if (collision.collider.CompareTag("Enemy"))
        {
            Destroy(collision.gameObject);
        }
    }
}
