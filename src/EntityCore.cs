using UnityEngine;

[CreateAssetMenu(fileName = "Player", menuName = "Entities/Player")]
public class EntityCore : ScriptableObject
{
    // Movement & physics settings
    public float moveSpeed = 6f;

    // Stamina
    public float stamina = 100f;

    // Health
    public float maxHealth = 100f;

    // Interaction
    public float interactionRange = 2f;
    /// <summary>
    /// Set above interactionRange by default, so items are collected from farther than objects are
    /// used.
    /// </summary>
    public float collectRange = 3f;   // auto-pick-up radius

}
