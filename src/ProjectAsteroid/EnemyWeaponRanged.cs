using UnityEngine;

namespace ProjectAsteroid
{
    public class EnemyWeaponRanged : MonoBehaviour
    {
        [SerializeField]
        private EnemyActionsData enemyActionsData;
        [SerializeField]
        private GameObject projectile;
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // The flag is consumed on the frame it is seen, so each aim exit spawns one
            // projectile. If several weapons share the asset, whichever updates first takes the
            // shot.
            if (enemyActionsData.EnemyShoot == true)
            {
                Instantiate(projectile, transform.position, Quaternion.identity);
                enemyActionsData.EnemyShoot = false;
            }
        }
    }
}
