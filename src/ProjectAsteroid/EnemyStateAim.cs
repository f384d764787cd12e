using UnityEngine;

namespace ProjectAsteroid
{
    /// <summary>
    /// Turns the enemy toward the player on the horizontal plane, then, when aiming ends, flags a
    /// shot for the ranged weapon.
    /// </summary>
    public class EnemyStateAim : StateMachineBehaviour
    {
        private Transform target;
        private Transform skeleton;
        [SerializeField]
        private EnemyActionsData enemyActionsData;
        // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            target = GameObject.FindGameObjectWithTag("Player").transform;
            skeleton = animator.GetComponent<Transform>();
        }

        // OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            skeleton.transform.LookAt(new Vector3(target.transform.position.x, skeleton.transform.position.y, target.transform.position.z));
        }

        // OnStateExit is called before OnStateExit is called on any state inside this state machine
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // The flag lives in the shared EnemyActionsData asset, so every weapon that reads the
            // same asset sees it.
            enemyActionsData.EnemyShoot = true;
        }

    }
}
