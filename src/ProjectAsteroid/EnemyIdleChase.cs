using UnityEngine;

namespace ProjectAsteroid
{
    /// <summary>
    /// Chases by moving the transform straight at the player each frame. It clears TargetNear once
    /// the player is beyond the detect range and raises Attack inside the attack band.
    /// </summary>
    public class EnemyIdleChase : StateMachineBehaviour
    {
        private Transform target;
        private Transform skeleton;
        [SerializeField]
        private float enemyMoveSpeed;
        [SerializeField]
        private float targetDetectRange;
        [SerializeField]
        private float attackRangeMax;
        [SerializeField]
        private float attackRangeMin;

        // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            target = GameObject.FindGameObjectWithTag("Player").transform;
            skeleton = animator.GetComponent<Transform>();
        }

        // OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Looking at a point at the enemy's own height keeps it from tilting up or down.
            skeleton.transform.LookAt(new Vector3(target.transform.position.x, skeleton.transform.position.y, target.transform.position.z));
            // MoveTowards targets the player's full position, including height, so the enemy can
            // drift vertically. It never overshoots the player.
            skeleton.transform.position = Vector3.MoveTowards(skeleton.transform.position, target.transform.position, enemyMoveSpeed * Time.deltaTime);

            // Detect range is checked first, so if it is smaller than attackRangeMax, Attack
            // cannot be raised between the two ranges.
            if (Vector3.Distance(skeleton.transform.position, target.transform.position) > targetDetectRange)
            {
                animator.SetBool("TargetNear", false);
            }

            else if (Vector3.Distance(skeleton.transform.position, target.transform.position) > attackRangeMin && Vector3.Distance(skeleton.transform.position, target.transform.position) < attackRangeMax)
            {
                animator.SetBool("Attack", true);
            }
        }

        // OnStateExit is called before OnStateExit is called on any state inside this state machine
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            
        }

        
    }
}
