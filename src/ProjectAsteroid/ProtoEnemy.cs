using UnityEngine;

namespace ProjectAsteroid
{
    public class ProtoEnemy : MonoBehaviour
    {
        [SerializeField]
        private GameObject target;
        [SerializeField]
        private CharacterStats CharacterStats;
        public int health = 100;       
        private float offset = 4f;
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // Chases at a fixed 15 units per second once the player is within 25 units. The offset
            // field is not used.
            if(Vector3.Distance(transform.position, target.transform.position) < 25f)
            {
                transform.LookAt(target.transform);
                transform.position = Vector3.MoveTowards(transform.position, target.transform.position, 15f * Time.deltaTime);
            }

            // This check also covers health at or below zero, so overkill damage still removes the
            // enemy.
            if(!(health > 0))
            {
                Destroy(gameObject);
            }
        }

        //This function just has the prot enemy do damage to the player by calling the DealDamage() and then destroying itself.
        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                CharacterStats.DealDamage(25);
                Destroy(gameObject);
            }
        }
    }
}
