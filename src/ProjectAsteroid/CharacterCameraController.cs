using UnityEngine;

namespace ProjectAsteroid
{
    public class CharacterCameraController : MonoBehaviour
    {
        [SerializeField]
        CharacterActionsData characterActions;

        public Transform target;
        public Transform player;

        private float mouseX;
        private float mouseY;

        private float yAxisPosClamp;
        private float yAxisNegClamp;
        private float playerSpeedRotation;

        void Start()
        {
            // Locks and hides the cursor so mouse deltas drive the camera without leaving the
            // window.
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            VariableAssignment();
        }
        /// <summary>
        /// Helper method for camera rotation
        /// </summary>
        private void VariableAssignment()
        {
            // Settings are copied once at start, so later edits to the asset do not reach the
            // camera.
            yAxisPosClamp = characterActions.CameraYAxisPositiveClamp;
            yAxisNegClamp = characterActions.CameraYAxisNegativeClamp;
            playerSpeedRotation = characterActions.PlayerSpeedRotation;
        }

        void Update()
        {
            // Gets the mouse X and Y
            MouseXYGets();

            // clamp the Y value between certain specifications
            mouseY = Mathf.Clamp(mouseY, yAxisNegClamp, yAxisPosClamp);

            // Rotates the Camera and Player
            CameraAndPlayerRotate();
        }

        // Handles the camera and player rotation.
        private void CameraAndPlayerRotate()
        {
            // If the player is in any of these states, we want to rotate the camera
            // and the player.
            if (characterActions.MoveForward || characterActions.MoveBack || characterActions.MoveRight || characterActions.MoveLeft)
            {
                // The camera looks at the target before the target is turned, so the look uses
                // last frame's pivot rotation.
                transform.LookAt(target);
                target.rotation = Quaternion.Euler(mouseY, mouseX, 0);

                // Rotate the player
                Quaternion playerRotation = Quaternion.Euler(0, mouseX, 0);
                // The player only yaws; pitch stays with the camera pivot. Slerp with factor speed
                // times deltaTime eases in and overshoots nothing while that factor stays below
                // one.
                player.rotation = Quaternion.Slerp(player.rotation, playerRotation, playerSpeedRotation * Time.deltaTime);
            }

            // If the player isn't moving don't rotate the player.
            else
            {
                transform.LookAt(target);
                target.rotation = Quaternion.Euler(mouseY, mouseX, 0);
            }
        }

        // Gets the mouses X & Y values
        private void MouseXYGets()
        {
            // Angles accumulate without wrapping; Y is subtracted so moving the mouse up pitches
            // the view up.
            mouseX += Input.GetAxis("Mouse X") * characterActions.RotationSpeed;
            mouseY -= Input.GetAxis("Mouse Y") * characterActions.RotationSpeed;
        }
    }
}
