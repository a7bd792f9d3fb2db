/*
 * Networked gatherable object. Every instance sets its sprites from the shared asset at Start. On
 * the server, Interact compares the tool code with the asset's allowed interactions, removes hit
 * points and passes the new value to the visual.
 */
using UnityEngine;
using Unity.Netcode;

[RequireComponent(typeof(NetworkObject))]
public class InteractableObject : NetworkBehaviour, IInteractable
{
    [Header("Config")]
    public ObjectSO objectData;
    public GameObject CollisionPart;

    [Header("Visuals")]
    [SerializeField] private InteractableVisual visual;

    /// <summary>
    /// Starts at objectData.maxHitPoints in Start and is lowered only through ApplyDamage, which
    /// runs on the server.
    /// </summary>
    private int currentHp;

    // Реализация интерфейса
    public ObjectSO.InteractionType InteractionType => ObjectSO.InteractionType.None;

    private void Start()
    {
        currentHp = objectData.maxHitPoints;

        // Инициализация визуала (выполнится на всех клиентах и сервере)
        if (visual != null)
            visual.Initialize(objectData);
    }

    // Сервер обрабатывает урон
    public void Interact(PlayerInteract player, string toolCode)
    {
        if (!IsServer) return; // Логика ВСЕГДА на сервере

        Debug.Log("INTERACT!!!: " + toolCode);
        // Only the first listed interaction whose tool substring matches deals damage, one point
        // per call. With no match, nothing happens.
        foreach (var interaction in objectData.possibleInteractions)
        {
            if (interaction == ObjectSO.InteractionType.Chop && toolCode.Contains("Axe"))
            {
                Debug.Log(toolCode);
                ApplyDamage(1);
                return;
            }
            else if (interaction == ObjectSO.InteractionType.Mine && toolCode.Contains("Pickaxe"))
            {
                ApplyDamage(1);
                return;
            }
        }
    }

    private void ApplyDamage(int amount)
    {
        currentHp -= amount;
        if (visual != null)
            visual.UpdateVisual(currentHp, objectData.maxHitPoints);
    }
}
