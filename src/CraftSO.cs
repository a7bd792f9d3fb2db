/*
 * Recipe asset pairing an output item and quantity with required ingredients, station and timing
 * settings. CanCraft tests a map of item counts against the ingredients.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Craft", menuName = "WorldObject/Craft")]
public class CraftSO : ScriptableObject
{
    [Header("Recipe Output")]
    public ItemSO outputItem;

    [Header("Recipe Inputs")]
    public List<Ingredient> ingredients = new List<Ingredient>();

    public int outputQuantity = 1;

    [Header("Crafting Settings")]
    public float craftTime;
    public bool requiresStation = false;
    public string stationType; // e.g. "Forge", "Alchemy Table"

    [Header("Optional")]
    public Sprite recipeIcon;
    public string description;

    /// <summary>
    /// Stops at the first ingredient absent from the map or held below its quantity, so needing 3
    /// wood with 2 held returns false. An empty ingredient list returns true.
    /// </summary>
    public bool CanCraft(Dictionary<ItemSO, int> inventory)
    {
        foreach (var ingredient in ingredients)
        {
            if (!inventory.ContainsKey(ingredient.item) || inventory[ingredient.item] < ingredient.quantity)
                return false;
        }
        return true;
    }

    [Serializable]
    public class Ingredient
    {
        public ItemSO item;
        public int quantity = 1;
    }
}
