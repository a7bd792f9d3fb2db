/*
 * Holds the player's item stacks in slot order. It adds items by topping up matching stacks first
 * and then opening new slots, each capped at the item's maxStack.
 */
using System;
using System.Collections.Generic;
using System.Linq;

// Слоты инвентаря игрока
public class InventoryManager
{
    public List<InventoryItem> slots = new List<InventoryItem>();
    public int selectedSlot = 0; // Задаётся снаружи, как хотбаром

    public void AddItem(ItemSO item, int quantity)
    {
        // Сначала добиваем стопки до maxStack, остаток — в новые слоты
        foreach (var slot in slots.Where(slot => slot.itemData == item))
        {
            // With maxStack 10, a slot of 3 and 8 incoming: added = min(8, 7) = 7, the slot
            // becomes 10, and a new slot takes the remaining 1.
            int added = Math.Min(quantity, item.maxStack - slot.quantity);
            slot.quantity += added;
            quantity -= added;
        }
        for (; quantity > 0; quantity -= item.maxStack)
            slots.Add(new InventoryItem { itemData = item, quantity = Math.Min(quantity, item.maxStack) });
    }

    public InventoryItem GetSelectedItem()
    {
        return selectedSlot < slots.Count ? slots[selectedSlot] : null;
    }
}

public class InventoryItem
{
    public ItemSO itemData;
    public int quantity;
}
