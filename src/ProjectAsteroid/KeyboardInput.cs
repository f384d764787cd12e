/*
 * Writes keyboard and mouse state each frame into flags on a shared CharacterActionsData asset,
 * which components such as the camera controller and PowerSphere read. The W, S, D and A flags
 * follow held keys, and opposite pairs cancel. Jump and Dodge last only the frame their key goes
 * down, and Crouch follows C while held.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    public class KeyboardInput : MonoBehaviour
    {
        [SerializeField]
        private CharacterActionsData actionsData;

        // Update is called once per frame
        void Update()
        {
            KeyBoardMovementInput();
            MovementActions();

        }

        private void MovementActions()
        {


            // GetKeyDown is true for one frame only, so Jump is a single-frame pulse that readers
            // must catch that same frame.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                actionsData.Jump = true;
            }
            else
            {
                actionsData.Jump = false;
            }

            // GetKey keeps Crouch true for as long as C is held.
            if (Input.GetKey(KeyCode.C))
            {
                actionsData.Crouch = true;
            }
            else
            {
                actionsData.Crouch = false;
            }

            if (Input.GetKeyDown(KeyCode.LeftShift))
            {
                actionsData.Dodge = true;
            }
            else
            {
                actionsData.Dodge = false;
            }
        }

       

        private void KeyBoardMovementInput()
        {
            if (Input.GetKey(KeyCode.W))
            {
                actionsData.MoveForward = true;
            }
            else
            {
                actionsData.MoveForward = false;
            }

            if (Input.GetKey(KeyCode.S))
            {
                actionsData.MoveBack = true;
            }
            else
            {
                actionsData.MoveBack = false;
            }

            if (Input.GetKey(KeyCode.D))
            {
                actionsData.MoveRight = true;
            }
            else
            {
                actionsData.MoveRight = false;
            }

            if (Input.GetKey(KeyCode.A))
            {
                actionsData.MoveLeft = true;
            }
            else
            {
                actionsData.MoveLeft = false;
            }

            // This runs after the four single-key checks, so holding both W and S leaves neither
            // flag set, not both.
            if (Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.S))
            {
                actionsData.MoveForward = false;
                actionsData.MoveBack = false;
            }

            if (Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.A))
            {
                actionsData.MoveLeft = false;
                actionsData.MoveRight = false;
            }

            // FireEnergy is written only on press and release frames, so it stays true while Fire1
            // is held. Because of the else, a press and release in the same frame leave it true
            // until the next release.
            if (Input.GetButtonDown("Fire1"))
            {
                actionsData.FireEnergy = true;
            }

            else

            if (Input.GetButtonUp("Fire1"))
            {
                actionsData.FireEnergy = false;
            }
        }
    }

}
