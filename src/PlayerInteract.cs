/*
 * Turns the owner's left click into a server-run interaction. The owner sends the target from
 * InteractionEngine and the held item's ID. The server tells all clients to freeze movement and
 * play the tool animation, runs the target's Interact, then re-enables movement after a fixed
 * delay.
 */
using System.Collections;
using UnityEngine;
using Unity.Netcode;

public class PlayerInteract : NetworkBehaviour
{
    private PlayerInventory playerInventory;
    private InteractionEngine interactionZone;

    [Header("Interaction")]
    public LayerMask interactableMask;

    void Awake()
    {
        playerInventory = GetComponent<PlayerInventory>();
        interactionZone = GetComponent<InteractionEngine>();
    }

    void Update()
    {
        // Only the owning client reads input, otherwise every copy of this player would send the
        // click.
        if (!IsOwner) return;

        if (Input.GetMouseButtonDown(0))
        {
            TryInteract();
        }
    }

    // Вызывается на клиенте-владельце
    private void TryInteract()
    {
        if (interactionZone == null) return;

        Collider2D target = interactionZone.GetInteractable();
        if (target != null && target.TryGetComponent<IInteractable>(out var interactable))
        {
            var selectedItem = playerInventory.InventoryManager?.GetSelectedItem();
            // Wraps the target's NetworkObject in a reference so the server can resolve the same
            // object on its side.
            NetworkObjectReference targetRef = target.GetComponent<NetworkObject>();

            // Отправляем RPC на сервер с параметрами
            InteractServerRpc(targetRef, selectedItem?.itemData.objectID ?? "");
        }
    }

    // Серверная обработка
    [ServerRpc]
    private void InteractServerRpc(NetworkObjectReference objRef, string toolCode)
    {
        // Сначала отправляем всем анимацию
        PlayAnimationServerRpc(toolCode);

        // Только потом ищем объект и вызываем логику
        if (objRef.TryGet(out NetworkObject targetNetObj))
        {
            // The resolved object must still carry an IInteractable, and its Interact decides on
            // the server what the tool does.
            if (targetNetObj.TryGetComponent<IInteractable>(out var interactable))
            {
                interactable.Interact(this, toolCode);
            }
        }
    }

    [ClientRpc]
    private void PlayInteractAnimationClientRpc(string toolCode)
    {
        PlayAnimation(toolCode); // Запускаем анимацию
    }

    [ServerRpc(RequireOwnership = false)]
    private void PlayAnimationServerRpc(string toolCode)
    {
        PlayAnimationClientRpc(toolCode);
        // Clients re-enable movement when the server signals it, not on their own timers.
        StartCoroutine(ServerUnlockAfterAnim(toolCode));
    }

    [ClientRpc]
    private void PlayAnimationClientRpc(string toolCode)
    {
        if (GetComponent<PlayerController>() == null) return;

        ToggleMovement(false);
        PlayAnimation(toolCode);
    }

    [ClientRpc]
    private void UnlockMovementClientRpc()
    {
        ToggleMovement(true);
    }

    private void PlayAnimation(string toolCode)
    {
        var player = GetComponent<PlayerController>();
        if (player == null) return;

        // The interaction direction drives both animators so the swing faces the target. With an
        // empty tool code only a log line is written, and movement stays off until the server's
        // unlock.
        if (!string.IsNullOrEmpty(toolCode))
        {
            player.bottomPart.SetFloat("MouseVertical", interactionZone.GetDirection().y);
            player.bottomPart.SetFloat("MouseHorizontal", interactionZone.GetDirection().x);
            player.topPart.SetFloat("MouseVertical", interactionZone.GetDirection().y);
            player.topPart.SetFloat("MouseHorizontal", interactionZone.GetDirection().x);
            player.topPart.SetTrigger("UseTool");
            player.bottomPart.SetTrigger("UseTool");
        } else
        {
            Debug.Log("Empty");
        }
    }

    private IEnumerator ServerUnlockAfterAnim(string toolCode)
    {
        // The wait is a fixed 0.6 seconds, whatever the tool or clip length.
        float animDuration = 0.6f;
        yield return new WaitForSeconds(animDuration);
        UnlockMovementClientRpc();
    }

    private void ToggleMovement(bool isOpen)
    {
        var movement = GetComponent<PlayerMovement>();
        // Turning off the PlayerMovement component stops its updates. A player without one is
        // skipped.
        if (movement != null) movement.enabled = isOpen;
    }
}
