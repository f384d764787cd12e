using UnityEngine;

namespace ProjectAsteroid
{
    /// <summary>
    /// Wakes the enemy when the player comes within targetDistance; otherwise it can still raise
    /// Attack if the player is inside the attack band.
    /// </summary>
    public class EnemyIdleState : StateMachineBehaviour
    {
        private Transform target; 
        private Transform skeleton;
        public float targetDistance;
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
            if (Vector3.Distance(skeleton.transform.position, target.transform.position) < targetDistance)
            {
                // This LookAt uses the player's full position, so the enemy may tilt, unlike the
                // chase and aim states.
                skeleton.transform.LookAt(target.transform.position);
                animator.SetBool("TargetNear", true);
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
