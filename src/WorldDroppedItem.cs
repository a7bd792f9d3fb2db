/*
 * Networked pickup lying in the world. The server sets its item code and quantity, and each peer
 * looks up the sprite by code whenever the code changes. The server hands the item to the first
 * touching player inventory and then despawns it.
 */
using UnityEngine;
using Unity.Netcode;
using Unity.Collections;

public class WorldDroppedItem : NetworkBehaviour
{
    public NetworkVariable<FixedString128Bytes> ItemCode = new NetworkVariable<FixedString128Bytes>();
    public NetworkVariable<int> Quantity = new NetworkVariable<int>();
    private SpriteRenderer spriteRenderer;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Безопасность: если компонент отсутствует в префабе, добавляем его в рантайме
        if (spriteRenderer == null)
        {
            spriteRenderer = gameObject.AddComponent<SpriteRenderer>();
        }
    }

    public override void OnNetworkSpawn()
    {
        base.OnNetworkSpawn();
        // Подписка на изменения кода предмета
        ItemCode.OnValueChanged += (oldVal, newVal) => UpdateSprite(newVal.ToString());
        // Applies the value already synced at spawn, because the change callback only fires on
        // later changes.
        UpdateSprite(ItemCode.Value.ToString());
    }

    public void Setup(string itemCode, int quantity)
    {
        // These values replicate to clients, whose ItemCode callback then swaps the sprite.
        ItemCode.Value = itemCode;
        Quantity.Value = quantity;
    }

    private void UpdateSprite(string code)
    {
        WorldObjectSO data = WorldObjectDB.Instance?.GetWorldObjectByCode(code);
        if (data != null && data.worldSprite != null)
        {
            spriteRenderer.sprite = data.worldSprite;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Pickup runs only on the server and only while spawned, so triggers arriving after
        // Despawn grant nothing.
        if (!IsServer || !NetworkObject.IsSpawned) return; // Только сервер обрабатывает подбор

        var netObj = collision.GetComponent<NetworkObject>();
        if (netObj == null) return;

        var playerInv = netObj.GetComponent<PlayerInventory>();
        if (playerInv == null) return;

        // Передача предмета игроку-владельцу
        playerInv.AddItemClientRpc(ItemCode.Value.ToString(), Quantity.Value, netObj.OwnerClientId);

        // Удаление предмета из мира
        NetworkObject.Despawn();
    }
}
