/*
 * Makes this sprite translucent while any Player-tagged collider overlaps its trigger, and
 * restores the color saved in Awake once the last one leaves.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class FadeWhenBehind : MonoBehaviour
{
    public float fadeAlpha = 0.4f;   // Уменьшенная прозрачность

    private SpriteRenderer spriteRenderer;
    private Color originalColor;
    /// <summary>
    /// Counts overlapping Player colliders, so the fade holds until every one of them has exited.
    /// </summary>
    private int playersBehind;

    void Awake()
    {
        // Получаем SpriteRenderer на этом объекте
        spriteRenderer = GetComponent<SpriteRenderer>();
        originalColor = spriteRenderer.color;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playersBehind++;
            // Делаем текущий объект полупрозрачным
            Color color = spriteRenderer.color;
            color.a = fadeAlpha;
            spriteRenderer.color = color;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // Only Player exits lower the count. Going from 2 to 1 keeps the fade, and going from 1 to
        // 0 restores the color.
        if (collision.CompareTag("Player") && --playersBehind == 0)
        {
            // Возвращаем оригинальный цвет
            spriteRenderer.color = originalColor;
        }
    }
}
