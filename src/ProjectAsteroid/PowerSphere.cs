using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ProjectAsteroid
{

    public class PowerSphere : MonoBehaviour
    {
        [SerializeField]
        private CharacterActionsData characterActionsData;

        [SerializeField]
        private GameObject energy;

        [SerializeField]
        private GameObject target;

        int maxAmmo = 10;

        int ammo;

        /// <summary>
        /// Minimum seconds between shots, so at most 2.5 shots per second while fire is held.
        /// </summary>
        float firerate = 0.4f;

        float nextFireTime = 0f;

        float reloadTime = 3f;

        bool reloading;

        // Start is called before the first frame update
        void Start()
        {
            ammo = maxAmmo;
        }

        void Awake()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // While ammo is zero one reload coroutine runs, so ammo refills reloadTime seconds
            // after it first reaches zero.
            if (ammo <= 0)
            {
                if (!reloading) StartCoroutine(Reload());
            }

            else
            if (characterActionsData.FireEnergy && ammo > 0)
            {
                Debug.Log("Can fire");

                // Time.time is compared with the next allowed time; the first shot is possible as
                // soon as time passes zero.
                if (Time.time > nextFireTime)
                {
                    nextFireTime = Time.time + firerate;

                    // A max step of 180 degrees always reaches the target rotation, so the shot
                    // takes the target's rotation.
                    Instantiate(energy, transform.position, Quaternion.RotateTowards(transform.rotation, target.transform.rotation, 180));
                    ammo--;
                    Debug.Log(ammo);
                }
                
            }
        }

        IEnumerator Reload()
        {
            reloading = true;
            yield return new WaitForSeconds(reloadTime);
            ammo = maxAmmo;
            reloading = false;
        }
    }
}
