/*
 * Asset holding ability settings as read-write properties: a slide unlock flag, timer and force,
 * plus a pool of platform charges with a maximum and a current count.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    [CreateAssetMenu(fileName = "AbilityData", menuName = "Character/Abilities Data")]
    public class CharacterAbilities : ScriptableObject
    {
        [Header("Sliding")]
        [SerializeField]
        private bool slideUnlocked;

        [SerializeField]
        private float sliderActionTimer;

        [SerializeField]
        private float slideForce;


        [SerializeField]
        private int maxNumPlatform;

        /// <summary>
        /// Set back to MaxNumPlatform by CharacterController on touching Ground, and lowered by one
        /// for each platform CharacterStatePlatformJump spawns.
        /// </summary>
        [SerializeField]
        private int currentNumPlatform;



        public bool SlideUnlocked { get => slideUnlocked; set => slideUnlocked = value; }

        public float SliderActionTimer { get => sliderActionTimer; set => sliderActionTimer = value; }

        public float SlideForce { get => slideForce; set => slideForce = value; }

        public int MaxNumPlatform { get => maxNumPlatform; set => maxNumPlatform = value; }

        public int CurrentNumPlatform { get => currentNumPlatform; set => currentNumPlatform = value; }

    }
}
