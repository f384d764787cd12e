using UnityEngine;

namespace ProjectAsteroid
{
    /// <summary>
    /// After an attack, this keeps Attack true only while the player stays inside the open band
    /// between attackRangeMin and attackRangeMax. Otherwise it clears Attack so the animator can
    /// return to chasing or idle.
    /// </summary>
    public class EnemyAttackRecoverState : StateMachineBehaviour
    {
        private Transform target;
        private Transform skeleton; 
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
            // Both bounds are strict, so a distance exactly equal to either bound counts as out of
            // range.
            if (Vector3.Distance(skeleton.transform.position, target.transform.position) > attackRangeMin && Vector3.Distance(skeleton.transform.position, target.transform.position) < attackRangeMax)
            {
                animator.SetBool("Attack", true);
            }

            else
            {
                animator.SetBool("Attack", false);
            }
        }

        // OnStateExit is called before OnStateExit is called on any state inside this state machine
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
           
        }

    }
}
