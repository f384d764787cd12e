/*
 * Handles the grounded movement state by translating the parent CharacterController's transform
 * directly rather than moving it through physics. Each update copies input flags and MoveSpeed
 * from characterActions and SlideUnlocked from abilities, then runs its steps in a fixed order.
 * Direction movement sets the four direction parameters, and ability checks may then raise
 * Crouching or Dodge. Held Space with any direction requests Jumping, and Grounded is cleared last
 * when the data reports the player off the ground. OnStateEnter must run first because it caches
 * the CharacterController.
 */
using UnityEngine;


namespace ProjectAsteroid {
    /// <summary>
    /// Animator parameter names come from these members through ToString, so Falling maps to the
    /// parameter "Falling", and renaming a member renames the parameter every state looks up.
    /// </summary>
    public enum CharacterStateEnum
    {
        Grounded,
        Ceiling,
        MoveForward,
        MoveBack,
        MoveRight,
        MoveLeft,
        Jumping,
        Crouching,
        Dodge,
        Falling,
        Landing,
        CastPlatform
    }

    public class CharacterStateMovement : StateMachineBehaviour
    {
        /// <summary>
        /// This is read every update and never written here, and the other states in this document
        /// read the same data.
        /// </summary>
        [SerializeField]
        private CharacterActionsData characterActions;
        [SerializeField]
        private CharacterAbilities abilities;
        private CapsuleCollider collider;
        private CharacterController player;
        private bool moveForward;
        private bool moveBack;
        private bool moveRight;
        private bool moveLeft;
        private bool crouch;
        private bool grounded;
        private bool jump;
        private bool slideUnlocked;
        private bool dodge;


        private float movementSpeed;

        // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // DirectionMovement translates this transform, so the state needs a
            // CharacterController on the Animator's object or one of its parents.
            player = animator.GetComponentInParent<CharacterController>();
            collider = animator.GetComponentInParent<CapsuleCollider>();
        }

        // OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            VariableAssignment();
            DirectionMovement(animator);
            // MovementAbilities follows DirectionMovement so that its clearing of Back, Right and
            // Left overrides what direction movement just set.
            MovementAbilities(animator);
            MovmentJumping(animator);
            GroundedFalseSet(animator);
                   
                             
        }

        /// <summary>
        /// This only ever clears Grounded; setting it true is left to this state's jump request,
        /// CharacterStateJumpPrep and CharacterStateLanding.
        /// </summary>
        private void GroundedFalseSet(Animator animator)
        {
            if (grounded == false)
            {
                animator.SetBool(CharacterStateEnum.Grounded.ToString(), false);
            }
        }


        private void VariableAssignment()
        {
            moveForward = characterActions.MoveForward;
            moveBack = characterActions.MoveBack;
            moveRight = characterActions.MoveRight;
            moveLeft = characterActions.MoveLeft;
            movementSpeed = characterActions.MoveSpeed;
            jump = characterActions.Jump;
            grounded = characterActions.IsGrounded;
            crouch = characterActions.Crouch;
            slideUnlocked = abilities.SlideUnlocked;
            dodge = characterActions.Dodge;
        }


        private void DirectionMovement(Animator animator)
        {
            //sets all directions to false if no movement input is detected 
            if (moveForward == false && moveBack == false && moveRight == false && moveLeft == false)
            {
                animator.SetBool(CharacterStateEnum.MoveForward.ToString(), false);
                animator.SetBool(CharacterStateEnum.MoveBack.ToString(), false);
                animator.SetBool(CharacterStateEnum.MoveRight.ToString(), false);
                animator.SetBool(CharacterStateEnum.MoveLeft.ToString(), false);
            }

            else
            {
                // Cardinal moves need no perpendicular input. Holding forward and back together
                // runs both branches, translating forward then back for no net movement, and
                // leaves MoveBack true because its branch sets last.
                if (moveForward && !moveLeft && !moveRight)
                {
                    // Translate defaults to local space, so forward is the player's own facing; at
                    // MoveSpeed 5 and a 0.02 s frame the player moves 0.1 units.
                    player.transform.Translate(Vector3.forward * movementSpeed * Time.deltaTime);
                    animator.SetBool(CharacterStateEnum.MoveForward.ToString(), true);
                    animator.SetBool(CharacterStateEnum.MoveBack.ToString(), false);
                    animator.SetBool(CharacterStateEnum.MoveRight.ToString(), false);
                    animator.SetBool(CharacterStateEnum.MoveLeft.ToString(), false);
                }

                if (moveBack && !moveLeft && !moveRight)
                {
                    player.transform.Translate(Vector3.back * movementSpeed * Time.deltaTime);
                    animator.SetBool(CharacterStateEnum.MoveBack.ToString(), true);
                    animator.SetBool(CharacterStateEnum.MoveForward.ToString(), false);
                    animator.SetBool(CharacterStateEnum.MoveRight.ToString(), false);
                    animator.SetBool(CharacterStateEnum.MoveLeft.ToString(), false);
                }

                if (moveRight && !moveForward && !moveBack)
                {
                    player.transform.Translate(Vector3.right * movementSpeed * Time.deltaTime);
                    animator.SetBool(CharacterStateEnum.MoveRight.ToString(), true);
                    animator.SetBool(CharacterStateEnum.MoveBack.ToString(), false);
                    animator.SetBool(CharacterStateEnum.MoveForward.ToString(), false);
                    animator.SetBool(CharacterStateEnum.MoveLeft.ToString(), false);
                }

                if (moveLeft && !moveForward && !moveBack)
                {
                    player.transform.Translate(Vector3.left * movementSpeed * Time.deltaTime);
                    animator.SetBool(CharacterStateEnum.MoveLeft.ToString(), true);
                    animator.SetBool(CharacterStateEnum.MoveBack.ToString(), false);
                    animator.SetBool(CharacterStateEnum.MoveRight.ToString(), false);
                    animator.SetBool(CharacterStateEnum.MoveForward.ToString(), false);
                }

                //diagonal movement
                if (moveForward && moveLeft)
                {
                    // Diagonal moves show only the forward or back parameter, and the sideways
                    // ones are cleared.
                    animator.SetBool(CharacterStateEnum.MoveForward.ToString(), true);
                    animator.SetBool(CharacterStateEnum.MoveBack.ToString(), false);
                    animator.SetBool(CharacterStateEnum.MoveRight.ToString(), false);
                    animator.SetBool(CharacterStateEnum.MoveLeft.ToString(), false);
                    // Diagonals rotate local forward by a yaw angle: 315 gives forward-left, 45
                    // forward-right, 225 back-left and 135 back-right. The length stays MoveSpeed
                    // * deltaTime, so at speed 10 and 0.02 s the step is 0.2 units, about 0.141 on
                    // each axis.
                    player.transform.Translate(Quaternion.Euler(0, 315, 0) * Vector3.forward.normalized * movementSpeed * Time.deltaTime);
                }

                // With forward, left and right all held, the cardinal branches skip and both
                // forward diagonals run, netting about 1.41 times the speed straight ahead.
                if (moveForward && moveRight)
                {
                    animator.SetBool(CharacterStateEnum.MoveForward.ToString(), true);
                    animator.SetBool(CharacterStateEnum.MoveBack.ToString(), false);
                    animator.SetBool(CharacterStateEnum.MoveRight.ToString(), false);
                    animator.SetBool(CharacterStateEnum.MoveLeft.ToString(), false);
                    player.transform.Translate(Quaternion.Euler(0, 45, 0) * Vector3.forward.normalized * movementSpeed * Time.deltaTime);
                }

                if (moveBack && moveLeft)
                {
                    animator.SetBool(CharacterStateEnum.MoveBack.ToString(), true);
                    animator.SetBool(CharacterStateEnum.MoveForward.ToString(), false);
                    animator.SetBool(CharacterStateEnum.MoveRight.ToString(), false);
                    animator.SetBool(CharacterStateEnum.MoveLeft.ToString(), false);
                    player.transform.Translate(Quaternion.Euler(0, 225, 0) * Vector3.forward.normalized * movementSpeed * Time.deltaTime);
                }

                if (moveBack && moveRight)
                {
                    animator.SetBool(CharacterStateEnum.MoveBack.ToString(), true);
                    animator.SetBool(CharacterStateEnum.MoveForward.ToString(), false);
                    animator.SetBool(CharacterStateEnum.MoveRight.ToString(), false);
                    animator.SetBool(CharacterStateEnum.MoveLeft.ToString(), false);
                    player.transform.Translate(Quaternion.Euler(0, 135, 0) * Vector3.forward.normalized * movementSpeed * Time.deltaTime);
                }

            }
            
        }


        private void MovmentJumping(Animator animator)
        {
            // Since && binds tighter than ||, this means grounded, Space held and at least one
            // direction. It reads the Space key itself rather than the Jump flag that
            // CharacterStateJumpPrep uses for standing jumps.
            if (moveForward == true && grounded && Input.GetKey(KeyCode.Space) || moveLeft == true && grounded && Input.GetKey(KeyCode.Space) || moveRight == true && grounded && Input.GetKey(KeyCode.Space) || moveBack == true && grounded && Input.GetKey(KeyCode.Space))
            {
                // Grounded is set true alongside Jumping.
                animator.SetBool(CharacterStateEnum.Jumping.ToString(), true);
                animator.SetBool(CharacterStateEnum.Grounded.ToString(), true);
            }                      
        }

        private void MovementAbilities(Animator animator)
        {
            //sets crouch to true so we can activate the slidijng state which checks for bool crouch to be true
            if (moveForward && crouch && slideUnlocked && !moveLeft)
            {
                // The slide check excludes left but not right, so forward, right and crouch
                // together still raise Crouching, and MoveForward stays as DirectionMovement set
                // it.
                animator.SetBool(CharacterStateEnum.Crouching.ToString(), true);
                animator.SetBool(CharacterStateEnum.MoveBack.ToString(), false);
                animator.SetBool(CharacterStateEnum.MoveRight.ToString(), false);
                animator.SetBool(CharacterStateEnum.MoveLeft.ToString(), false);
            }

            // Dodge is raised when any direction is held with dodge, and it is only ever set true
            // here, never cleared.
            if (moveForward && dodge)
            {
                animator.SetBool(CharacterStateEnum.Dodge.ToString(), true);
            }

            if (moveBack && dodge)
            {
                animator.SetBool(CharacterStateEnum.Dodge.ToString(), true);
            }

            // Reading characterActions directly gives the same values as the fields copied at the
            // start of this update.
            if (characterActions.MoveLeft && dodge)
            {
                animator.SetBool(CharacterStateEnum.Dodge.ToString(), true);
            }

            if (characterActions.MoveRight && dodge)
            {
                animator.SetBool(CharacterStateEnum.Dodge.ToString(), true);
            }
        }

        // OnStateExit is called before OnStateExit is called on any state inside this state machine
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            
        }
    }
}
