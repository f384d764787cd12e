using UnityEngine;

namespace ProjectAsteroid
{
    /// <summary>
    /// Clears Falling and refills the jump count on touchdown, then restores the movement bools
    /// from whatever input is held.
    /// </summary>
    public class CharacterStateLanding : StateMachineBehaviour
    {
        [SerializeField]
        CharacterActionsData characterActions;
        private Rigidbody rigidbody;
        private bool moveForward;
        private bool moveBack;
        private bool moveRight;
        private bool moveLeft;
        private bool grounded;

        // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            animator.SetBool(CharacterStateEnum.Falling.ToString(), false);
            // Resetting to MaxJumps here is the only place the count shown is refilled, so a jump
            // without landing never gets its jumps back.
            characterActions.CurrentJumps = characterActions.MaxJumps;

        }

        // OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Landing is cleared every update, so it acts as a one-shot trigger set elsewhere.
            animator.SetBool(CharacterStateEnum.Landing.ToString(), false);
            VariableAssignment();
            EnterMovementSate(animator);
        }

        

        // OnStateExit is called before OnStateExit is called on any state inside this state machine
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        private void VariableAssignment()
        {
            moveForward = characterActions.MoveForward;
            moveBack = characterActions.MoveBack;
            moveRight = characterActions.MoveRight;
            moveLeft = characterActions.MoveLeft;
            grounded = characterActions.IsGrounded;
        }

        //This makes it so that the state will move back to corresponding state as per the play pressing directional buttons on landing. This make these states consistent.
        private void EnterMovementSate(Animator animator)
        {
            if (moveForward)
            {
                animator.SetBool(CharacterStateEnum.MoveForward.ToString(), true);
            }

            if (moveBack)
            {
                animator.SetBool(CharacterStateEnum.MoveBack.ToString(), true);
            }

            if (moveRight)
            {
                animator.SetBool(CharacterStateEnum.MoveRight.ToString(), true);
            }

            if (moveLeft)
            {
                animator.SetBool(CharacterStateEnum.MoveLeft.ToString(), true);
            }

            if (grounded)
            {
                animator.SetBool(CharacterStateEnum.Grounded.ToString(), true);
            }
        }

    }
}
