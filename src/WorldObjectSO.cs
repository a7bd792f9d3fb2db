/*
 * Base asset for items and objects. The objectID serves as the code in tool and drop lookups,
 * alongside display text, three sprites and rarity.
 */
using UnityEngine;

public abstract class WorldObjectSO : ScriptableObject
{
    [Header("Identity")]
    public string objectID;
    public string objectName;
    public string description;

    [Header("Visuals")]
    public Sprite worldSprite;
    public Sprite worldCollisionSprite;
    public Sprite inventoryIcon;

    [Header("Optional Info")]
    public Rarity rarity = Rarity.Common;

    public enum Rarity { Common, Uncommon, Rare, Epic, Legendary }
}
