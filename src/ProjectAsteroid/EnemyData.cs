/*
 * Enemy asset type adding nothing to NPCData beyond its menu entry.
 */
using UnityEngine;

namespace ProjectAsteroid
{

    [CreateAssetMenu(fileName = "EnemyData", menuName = "NPC/Enemy")]
    public class EnemyData : NPCData
    {

    }
}
