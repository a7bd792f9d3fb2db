/*
 * Item asset that adds a category and a maximum stack size to the shared world-object identity and
 * sprites.
 */
using UnityEngine;

public class ItemSO : WorldObjectSO
{
    [Header("Item Properties")]
    public ItemCategory category;
    public int maxStack = 1; // Max stack size, 1 for non-stackable

    public enum ItemCategory
    {
        Material,
        Consumable,
        Tool,
        Weapon,
        Food,
        Seed,
        Armor,
        QuestItem,
    }
}
