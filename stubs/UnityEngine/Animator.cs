// Stand-in for the Unity engine: an animator with bool parameters whose current state the host sets. The game's animator
// controller, with its transitions, is an engine asset and is not in the project.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        StateMachineBehaviour state;
        bool entered;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        /// <summary>Stand-in only: moves the animator into a state. The old state exits at once; the new one enters at the animator's next update.</summary>
        public void SetState(StateMachineBehaviour newState)
        {
            if (entered) state.OnStateExit(this, default, 0);
            state = newState;
            entered = false;
        }

        internal void Tick()
        {
            if (state == null) return;
            if (!entered)
            {
                entered = true;
                state.OnStateEnter(this, default, 0);
            }
            state.OnStateUpdate(this, default, 0);
        }
    }
}
