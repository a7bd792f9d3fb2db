/*
 * Tracks the interactable colliders that overlap the player. It takes the most recently entered
 * one as the target and gives the unit direction toward it, or zero when none remain.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Зона взаимодействия игрока: помнит объекты, которые в неё вошли
public class InteractionEngine : MonoBehaviour
{
    private readonly List<Collider2D> inZone = new List<Collider2D>();

    void OnTriggerEnter2D(Collider2D collision)
    {
        // A collider that enters twice is listed twice, and each exit removes only one entry.
        if (collision.TryGetComponent<IInteractable>(out _))
            inZone.Add(collision);
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        inZone.Remove(collision);
    }

    public Collider2D GetInteractable()
    {
        return inZone.LastOrDefault();
    }

    public Vector2 GetDirection()
    {
        Collider2D target = GetInteractable();
        return target == null ? Vector2.zero : ((Vector2)(target.transform.position - transform.position)).normalized;
    }
}
