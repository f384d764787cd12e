/*
 * Animator state behaviour with no callbacks, so attaching it changes no state.
 */
using UnityEngine;

public class EnemyTargetDetect : StateMachineBehaviour
{
    
}
