/*
 * Moves the owning player's transform by the raw input axes times moveSpeed and the frame's delta
 * time.
 */
using UnityEngine;
using Unity.Netcode;

// Движение владельца по осям ввода
public class PlayerMovement : NetworkBehaviour
{
    public EntityCore entityCore;

    void Update()
    {
        if (!IsOwner) return;

        Vector3 input = new Vector3(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"), 0f);
        transform.position += input * (entityCore.moveSpeed * Time.deltaTime);
    }
}
