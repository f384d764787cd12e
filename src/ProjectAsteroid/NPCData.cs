/*
 * Abstract base asset holding an NPC health value as a read-write property.
 */
using UnityEngine;

namespace ProjectAsteroid
{
    public abstract class NPCData : ScriptableObject
    {
        [SerializeField]
        private int npcHealth;

        public int NpcHealth { get => npcHealth; set => npcHealth = value; }
    }

}
