/*
 * Asset holding a health value; DealDamage subtracts the amount with no lower bound and logs the
 * result.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CharacterStats", menuName = "Character/ Stats")]
public class CharacterStats : ScriptableObject
{
    [SerializeField]
    private int health;
    public int Health { get => health; set => health = value; }


    public void DealDamage(int dmgAmount)
    {
        health -= dmgAmount;
        Debug.Log(health);
    }
}
