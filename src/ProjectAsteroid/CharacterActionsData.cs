using UnityEngine;

namespace ProjectAsteroid
{
    /// <summary>
    /// The player's shared input flags, sensing results and movement settings; every script that
    /// references this asset reads and writes the same values.
    /// </summary>
    [CreateAssetMenu(fileName = "CharacterActionsData", menuName = "Character/Actions Data")]
    public class CharacterActionsData : ScriptableObject
    {
        [Header("Input")]
        [SerializeField]
        private bool moveForward;

        [SerializeField]
        private bool moveBack;

        [SerializeField]
        private bool moveRight;

        [SerializeField]
        private bool moveLeft;

        [SerializeField]
        private bool jump;

        [SerializeField]
        private bool crouch;

        [SerializeField]
        private bool dodge;

        [SerializeField]
        private bool fireEnergy;

        [Header("Sensing")]
        [SerializeField]
        private bool isGrounded;

        [SerializeField]
        private bool isCeiling;

        [SerializeField]
        private float groundDistance;

        [SerializeField]
        private float ceilingDistance;

        [Header("Camera")]
        [SerializeField]
        private float cameraYAxisPositiveClamp;

        [SerializeField]
        private float cameraYAxisNegativeClamp;

        [SerializeField]
        private float playerSpeedRotation;

        [SerializeField]
        private float rotationSpeed;

        [Header("Movement")]
        [SerializeField]
        private float moveSpeed;

        [SerializeField]
        private float jumpForce;

        [SerializeField]
        private float lowJumpMultiplier;

        [SerializeField]
        private float jumpAirControl;

        [SerializeField]
        private int currentJumps;

        [SerializeField]
        private int maxJumps;



        public bool MoveForward { get => moveForward; set => moveForward = value; }

        public bool MoveBack { get => moveBack; set => moveBack = value; }

        public bool MoveRight { get => moveRight; set => moveRight = value; }

        public bool MoveLeft { get => moveLeft; set => moveLeft = value; }

        public bool Jump { get => jump; set => jump = value; }

        public bool Crouch { get => crouch; set => crouch = value; }

        public bool Dodge { get => dodge; set => dodge = value; }

        public bool FireEnergy { get => fireEnergy; set => fireEnergy = value; }

        public bool IsGrounded { get => isGrounded; set => isGrounded = value; }

        public bool IsCeiling { get => isCeiling; set => isCeiling = value; }

        public float GroundDistance { get => groundDistance; set => groundDistance = value; }

        public float CeilingDistance { get => ceilingDistance; set => ceilingDistance = value; }

        public float CameraYAxisPositiveClamp { get => cameraYAxisPositiveClamp; set => cameraYAxisPositiveClamp = value; }

        public float CameraYAxisNegativeClamp { get => cameraYAxisNegativeClamp; set => cameraYAxisNegativeClamp = value; }

        public float PlayerSpeedRotation { get => playerSpeedRotation; set => playerSpeedRotation = value; }

        public float RotationSpeed { get => rotationSpeed; set => rotationSpeed = value; }

        public float MoveSpeed { get => moveSpeed; set => moveSpeed = value; }

        public float JumpForce { get => jumpForce; set => jumpForce = value; }

        public float LowJumpMultiplier { get => lowJumpMultiplier; set => lowJumpMultiplier = value; }

        public float JumpAirControl { get => jumpAirControl; set => jumpAirControl = value; }

        public int CurrentJumps { get => currentJumps; set => currentJumps = value; }

        public int MaxJumps { get => maxJumps; set => maxJumps = value; }


        /// <summary>
        /// Makes the capsule half as tall for a slide, keeping its bottom where it was.
        /// </summary>
        public void ShrinkCapsuleCollider(CapsuleCollider capsuleCollider)
        {
            capsuleCollider.center = new Vector3(capsuleCollider.center.x, capsuleCollider.center.y - capsuleCollider.height / 4, capsuleCollider.center.z);
            capsuleCollider.height /= 2;
        }
    }
}
