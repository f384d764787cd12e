using UnityEngine;

namespace ProjectAsteroid
{
    /// <summary>
    /// Shrinks the collider and pushes the player forward for a limited time, using the ability's
    /// duration and force.
    /// </summary>
    public class CharacterStateSlide : StateMachineBehaviour
    {
        [SerializeField]
        private CharacterActionsData characterActions;
        [SerializeField]
        private CharacterAbilities characterAbilities;
        private CapsuleCollider collider;
        private Rigidbody rigidbody;
        private float sliderActionTimer;
        private float slideForce;

        // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            SlidingColliderAdjust(animator);
            rigidbody = animator.GetComponentInParent<Rigidbody>();
            VariableAssignment();
        }


        private void SlidingColliderAdjust(Animator animator)
        {
            collider = animator.GetComponentInParent<CapsuleCollider>();
            characterActions.ShrinkCapsuleCollider(collider);
        }

        private void VariableAssignment()
        {
            sliderActionTimer = characterAbilities.SliderActionTimer;
            slideForce = characterAbilities.SlideForce;
        }

        // OnStateUpdate is called before OnStateUpdate is called on any state inside this state machine
        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            SlidingAbility(animator);
        }

        private void SlidingAbility(Animator animator)
        {
            // The push is a continuous force applied each frame until the timer runs out. After
            // that the state stays in place until the animator leaves it.
            if (sliderActionTimer > 0)
            {
                rigidbody.AddForce(rigidbody.transform.forward * slideForce);
                sliderActionTimer -= Time.deltaTime;
            }

            animator.SetBool(CharacterStateEnum.MoveForward.ToString(), false);
            // Crouching is held true throughout, so leaving this state depends on some other
            // animator condition.
            animator.SetBool(CharacterStateEnum.Crouching.ToString(), true);
        }




        // OnStateExit is called before OnStateExit is called on any state inside this state machine
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // The timer is refilled on exit so the next slide gets its full duration. The collider
            // is not restored here.
            sliderActionTimer = characterAbilities.SliderActionTimer;
        }
    }
}
