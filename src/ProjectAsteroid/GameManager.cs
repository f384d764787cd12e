using UnityEngine;

namespace ProjectAsteroid
{
    public class GameManager : MonoBehaviour
    {
        [SerializeField]
        private GameObject player;
        [SerializeField]
        private CharacterActionsData CharacterActionsData;
        /// <summary>
        /// Spawning in Awake means the Player-tagged object exists before any Start, which the
        /// projectile's lookup relies on.
        /// </summary>
        void Awake()
        {
            Instantiate(player, transform.position, Quaternion.identity);
            // FireEnergy is reset here because the data asset keeps its values between play
            // sessions in the editor.
            CharacterActionsData.FireEnergy = false;
        }

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
