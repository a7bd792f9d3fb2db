/*
 * Asset for gatherable or interactive world objects. It lists accepted interactions, drops,
 * effects, sounds, hit points and respawn timing, and InteractableObject and its visual read it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewObject", menuName = "WorldObject/Object")]
public class ObjectSO : WorldObjectSO
{
    [Header("Interaction Settings")]
    public InteractionType[] possibleInteractions;
    public bool respawnable = false;

    [Header("Drops")]
    public ItemSO[] dropItems;
    public Vector2Int[] dropRanges; // Min/max quantity for each drop

    [Header("Visual Feedback")]
    public GameObject hitEffectPrefab;
    public GameObject destroyEffectPrefab;
    public AudioClip interactSound;
    public AudioClip destroySound;

    [Header("Object Settings")]
    public bool destructible = true;
    public int maxHitPoints = 1; // For gathering objects like trees/rocks
    public float respawnTime = 60f; // Time in seconds before it respawns

    public enum InteractionType
    {
        None,
        Chop,
        Mine,
        Gather,
        Open,
        Custom,
    }
}
