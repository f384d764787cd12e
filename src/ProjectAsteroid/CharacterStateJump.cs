/*
 * Drives the player's jump state from an Animator. On entry it raises the parent CapsuleCollider's
 * center and fires one upward impulse on the parent Rigidbody. It also spends one of CurrentJumps
 * in characterActions, which CharacterStateLanding refills to MaxJumps. Each update copies input
 * and tuning from characterActions, then shortens the rise when Jump is released, adds air-control
 * impulses and raises Falling and Crouching. OnStateEnter must run first because it caches the
 * Rigidbody the update steps use.
 */
using UnityEngine;


namespace ProjectAsteroid
{
    public class CharacterStateJump : StateMachineBehaviour
    {
        [SerializeField]
        private CharacterActionsData characterActions;
        private CapsuleCollider collider;
        private Rigidbody rigidbody;
        private CharacterController player;
        private bool moveForward;
        private bool moveBack;
        private bool moveRight;
        private bool moveLeft;
        private bool grounded;
        private bool crouch;     
        private float lowJumpMultiplier;
        private float airControl;
        private float jumpForce;

        // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            player = animator.GetComponentInParent<CharacterController>();
            JumpColliderAdjust(animator);
            Jumping(animator);

            // The direction parameters are cleared on entry, and CharacterStateLanding sets them
            // again from held input when the jump ends.
            animator.SetBool(CharacterStateEnum.MoveForward.ToString(), false);
            animator.SetBool(CharacterStateEnum.MoveBack.ToString(), false);
            animator.SetBool(CharacterStateEnum.MoveLeft.ToString(), false);
            animator.SetBool(CharacterStateEnum.MoveRight.ToString(), false);
        }

        private void Jumping(Animator animator)
        {
            jumpForce = characterActions.JumpForce;
            rigidbody = animator.GetComponentInParent<Rigidbody>();
            // Impulse changes velocity at once by JumpForce divided by mass, so JumpForce 6 on a 1
            // kg body adds 6 m/s upward on top of any existing vertical speed.
            rigidbody.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
            // Writing the count back to characterActions is what lets JumpPressedHeight tell the
            // first jump from later ones.
            characterActions.CurrentJumps--;          
        }

        private void JumpColliderAdjust(Animator animator)
        {
            collider = animator.GetComponentInParent<CapsuleCollider>();
            // Only the y of the center is replaced, with the absolute value 1.2, and x and z are
            // kept.
            collider.center = new Vector3(collider.center.x, 1.2f, collider.center.z);
        }

        // OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            VariableAssignment();
            JumpPressedHeight();
            grounded = false;
            // Each held direction adds an Impulse scaled by the frame time, so an airControl of 6
            // adds 6 units of momentum each second at any frame rate.
            JumpAirControll();
            FallingPlayer(animator);

            if (crouch) { animator.SetBool(CharacterStateEnum.Crouching.ToString(), true); }
            
        }

        private void FallingPlayer(Animator animator)
        {
            // The check is strictly negative, so at the apex, where vertical speed is exactly
            // zero, Falling is not yet set; only CharacterStateLanding clears it.
            if (rigidbody.velocity.y < 0)
            {
                animator.SetBool(CharacterStateEnum.Falling.ToString(), true);
            }
        }

        private void JumpAirControll()
        {
            if (moveForward)
            {
                rigidbody.AddForce(rigidbody.transform.forward * airControl * Time.deltaTime, ForceMode.Impulse);
            }

            else if (moveForward == false)
            {
                // The else branches add a zero vector, so a released direction leaves existing
                // momentum as it is rather than braking it.
                rigidbody.AddForce(rigidbody.transform.forward * 0);
            }

            if (moveBack)
            {
                rigidbody.AddForce(-rigidbody.transform.forward * airControl * Time.deltaTime, ForceMode.Impulse);
            }

            else if (moveBack == false)
            {
                rigidbody.AddForce(-rigidbody.transform.forward * 0);
            }


            if (moveLeft)
            {
                rigidbody.AddForce(-rigidbody.transform.right * airControl * Time.deltaTime, ForceMode.Impulse);
            }

            else if (moveLeft == false)
            {
                rigidbody.AddForce(-rigidbody.transform.right * 0);
            }


            if (moveRight)
            {
                rigidbody.AddForce(rigidbody.transform.right * airControl * Time.deltaTime, ForceMode.Impulse);
            }

            else if (moveRight == false)
            {
                rigidbody.AddForce(rigidbody.transform.right * 0);
            }                    
        }

        private void JumpPressedHeight()
        {
            // This is true only right after the first jump from a full count: with MaxJumps 2, the
            // first jump leaves CurrentJumps at 1 and the height cut applies, while a second jump
            // leaves 0 and it does not.
            if (characterActions.CurrentJumps == characterActions.MaxJumps - 1)
            {
                //when jump button is let go player falls faster 
                if (rigidbody.velocity.y > 0 && !Input.GetButton("Jump"))
                {
                    // Adds (lowJumpMultiplier - 1) times extra gravity: with gravity -9.81, a
                    // multiplier of 3 and a 0.02 s frame, velocity drops a further 0.39 per frame,
                    // making the pull three times normal. A multiplier of 1 adds nothing.
                    rigidbody.velocity += Vector3.up * Physics.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
                }
            }
        }

        private void VariableAssignment()
        {
            lowJumpMultiplier = characterActions.LowJumpMultiplier;
            moveForward = characterActions.MoveForward;
            moveBack = characterActions.MoveBack;
            moveRight = characterActions.MoveRight;
            moveLeft = characterActions.MoveLeft;
            airControl = characterActions.JumpAirControl;
            grounded = characterActions.IsGrounded;
            crouch = characterActions.Crouch;
        }

        // OnStateExit is called before OnStateExit is called on any state inside this state machine
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            

        }

        
    }
}
