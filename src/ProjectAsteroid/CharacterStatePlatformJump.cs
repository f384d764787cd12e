/*
 * Animator state behaviour that, on entering its state, spends one platform charge to spawn the
 * platform prefab at the parent CharacterController's position. The copy is destroyed after three
 * seconds.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    public class CharacterStatePlatformJump : StateMachineBehaviour
    {
        public GameObject platform;

        CharacterController player;

        public CharacterAbilities characterAbilities;

        GameObject castPlatform;


        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            player = animator.GetComponentInParent<CharacterController>();
            // With zero charges nothing spawns; charges return only when CharacterController
            // touches Ground.
            if (characterAbilities.CurrentNumPlatform > 0)
            {
                castPlatform = Instantiate(platform, player.transform.position, Quaternion.identity);
                characterAbilities.CurrentNumPlatform--;
                Destroy(castPlatform, 3f);
            }
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }


        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            
        }

        
    }
}
