/*
 * Asset holding one enemy flag, EnemyShoot, exposed as a read-write property for shared use.
 */
using UnityEngine;

namespace ProjectAsteroid
{

    [CreateAssetMenu(fileName = "EnemyActionsData", menuName = "NPC/Enemy/Actions")]
    public class EnemyActionsData : ScriptableObject
    {

        [SerializeField]
        private bool enemyShoot;

        public bool EnemyShoot
        {
            get => enemyShoot; set => enemyShoot = value;
        }
    }
}
