using UnityEngine;

namespace ProjectAsteroid
{
    /// <summary>
    /// Deals 25 damage each time a Player-tagged collider enters this trigger. There is no cooldown
    /// here, so repeated entries deal repeated damage.
    /// </summary>
    public class EnemyCheckCollisions : MonoBehaviour
    {
        [SerializeField]
        private CharacterStats characterStats;
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                characterStats.DealDamage(25);
                Debug.Log("Player HIt");
            }
        }
    }
}
