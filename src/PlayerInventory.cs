/*
 * Keeps a player inventory that the server fills via a client RPC. Each client applies only items
 * sent to its own id, resolved by code.
 */
using Unity.Netcode;

// Инвентарь игрока; предметы приходят с сервера
public class PlayerInventory : NetworkBehaviour
{
    public InventoryManager InventoryManager { get; } = new InventoryManager();

    [ClientRpc]
    public void AddItemClientRpc(string itemCode, int quantity, ulong clientId)
    {
        // Только для своего клиента
        if (NetworkManager.Singleton.LocalClientId != clientId) return;

        // Codes for missing or non-item objects are silently ignored.
        if (WorldObjectDB.Instance.GetWorldObjectByCode(itemCode) is ItemSO item)
            InventoryManager.AddItem(item, quantity);
    }
}
