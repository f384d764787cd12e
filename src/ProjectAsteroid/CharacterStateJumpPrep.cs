using UnityEngine;

namespace ProjectAsteroid
{
    /// <summary>
    /// Waits in the prep animation until jump is pressed while grounded, then hands over to the
    /// jump state.
    /// </summary>
    public class CharacterStateJumpPrep : StateMachineBehaviour
    {
        [SerializeField]
        CharacterActionsData characterActions;
        private bool jump;
        private bool grounded;

        // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            
        }

        // OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            VariableAssignment();
            JumpEnterState(animator);
                      
        }

        private void JumpEnterState(Animator animator)
        {
            if (jump && characterActions.IsGrounded)
            {
                animator.SetBool(CharacterStateEnum.Jumping.ToString(), true);
                // Grounded is set true along with Jumping, matching what the movement state does,
                // so the animator transition probably needs both to be true.
                animator.SetBool(CharacterStateEnum.Grounded.ToString(), true);
            }
        }


        private void VariableAssignment()
        {
            jump = characterActions.Jump;
            grounded = characterActions.IsGrounded;
        }

        // OnStateExit is called before OnStateExit is called on any state inside this state machine
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            
        }
    }
}
