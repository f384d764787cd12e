using UnityEngine;

namespace ProjectAsteroid
{
    /// <summary>
    /// The range check runs only as the attack state ends, deciding whether to chain another
    /// attack. The band is fixed between 0.1 and 1 unit.
    /// </summary>
    public class EnemySkeletonBossAttackState : StateMachineBehaviour
    {
        private Transform target;
        private Transform skeleton;

        // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            target = GameObject.FindGameObjectWithTag("Player").transform;
            skeleton = animator.GetComponent<Transform>();
        }

        // OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            
        }

        // OnStateExit is called before OnStateExit is called on any state inside this state machine
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            if (Vector3.Distance(skeleton.transform.position, target.transform.position) > .1f && Vector3.Distance(skeleton.transform.position, target.transform.position) < 1)
            {
                animator.SetBool("Attack", true);
            }

            else
            {
                animator.SetBool("Attack", false);
            }
        }

    }
}
