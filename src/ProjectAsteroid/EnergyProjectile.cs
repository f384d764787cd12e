/*
 * Projectile that pushes its Rigidbody forward each frame, asks to be destroyed after one second,
 * and destroys any Enemy-tagged object its trigger touches.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    public class EnergyProjectile : MonoBehaviour
    {

        Rigidbody projectileRB;

        GameObject protoEnemy;

        ProtoEnemy proenemy;

        [SerializeField]
        int dmgAmount;


        // Start is called before the first frame update
        void Start()
        {
            projectileRB = GetComponent<Rigidbody>();
            proenemy = gameObject.GetComponent<ProtoEnemy>();
        }

        // Update is called once per frame
        void Update()
        {
            // An impulse is added every Update, so speed grows with the number of frames rendered,
            // not with elapsed time.
            projectileRB.AddForce(transform.forward * 2, ForceMode.Impulse);
            Destroy(gameObject, 1);
        }

        private void OnTriggerEnter(Collider other)
        {
            if(other.gameObject.CompareTag("Enemy"))
            {
                Destroy(other.gameObject);
            }
        }
    }
}
