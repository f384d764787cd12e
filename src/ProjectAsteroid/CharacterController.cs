/*
 * Player component that sets health to 100 on Start and reloads the first build scene once health
 * drops to zero or below. On touching Ground it refills platform charges. While touching an object
 * named MovingPlatform it parents itself to that object so it rides along.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ProjectAsteroid
{
    public class CharacterController : MonoBehaviour
    {
        public CharacterAbilities characterAbilities;

        public CharacterStats characterStats;
        // Start is called before the first frame update
        void Start()
        {
            characterStats.Health = 100;
        }

        // Update is called once per frame
        void Update()
        {
            // Checked every frame, so damage from DealDamage triggers the reload on the next
            // Update.
            if (characterStats.Health <= 0)
            {
                SceneManager.LoadScene(0);
            }
        }

        private void OnCollisionEnter(Collision collision)
        {
            if (collision.collider.CompareTag("Ground"))
            {
                characterAbilities.CurrentNumPlatform = characterAbilities.MaxNumPlatform;
            }

            // The name must match exactly; an instantiated copy named with a Clone suffix won't be
            // parented.
            if(collision.gameObject.name.Equals("MovingPlatform"))
            {
                this.transform.parent = collision.transform;
            }
        }

        private void OnCollisionExit(Collision collision)
        {
            if(collision.gameObject.name.Equals("MovingPlatform"))
            {
                this.transform.parent = null;
            }
        }

    }
}
