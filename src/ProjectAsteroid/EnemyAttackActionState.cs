using UnityEngine;

namespace ProjectAsteroid
{
    /// <summary>
    /// Delays the damage collider on the animator's object: it stays off for attackRate seconds
    /// after entering the state, then turns on until the state exits.
    /// </summary>
    public class EnemyAttackActionState : StateMachineBehaviour
    {
        private CapsuleCollider dmgBox;
        public float attackRate;
        public float currentAttackRate;
        // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            dmgBox = animator.GetComponent<CapsuleCollider>();
            dmgBox.enabled = false;
            currentAttackRate = attackRate;
            Debug.Log(dmgBox);
        }

        // OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {

            // For example, with attackRate 0.5 the hitbox switches on after about half a second
            // into the attack.
            currentAttackRate -= 1 * Time.deltaTime;

            if (currentAttackRate <= 0)
            {
                Debug.Log("Can take dmg");
                dmgBox.enabled = true;
            }
            else
            {
                dmgBox.enabled = false;
            }

        }

        // OnStateExit is called before OnStateExit is called on any state inside this state machine
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Exit disables the hitbox and resets the delay, so a re-entered attack waits again
            // before it can hit.
            dmgBox.enabled = false;
            currentAttackRate = attackRate;
        }

    
    }
}
