/*
 * Steers a spawned projectile. Start finds the Player-tagged object once and fixes a target one
 * unit above it. Each frame then pushes the Rigidbody with five times its remaining offset toward
 * that fixed point, and Player hits are only logged.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    public class EnemyArcherProjectile : MonoBehaviour
    {
        private Rigidbody projectileRB;
        [SerializeField]
        private int dmgAmount;
        private Transform player;
        private Vector3 target;
        // Start is called before the first frame update
        void Start()
        {
            
            projectileRB = GetComponent<Rigidbody>();
            player = GameObject.FindGameObjectWithTag("Player").transform;
            target = new Vector3(player.position.x, player.position.y + 1, player.position.z);
        }

        // Update is called once per frame
        void Update()
        {
            
            projectileRB.AddForce((target - transform.position)*5f);
            // This call repeats each frame, and the object goes about one second after its first
            // update.
            Destroy(this.gameObject, 1f);
        }




        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                Debug.Log("Player hit");
            }
        }

    }
}
