/*
 * Shows an object's sprites on two child renderers and reports destruction when InteractableObject
 * passes in depleted health.
 */
using UnityEngine;

public class InteractableVisual : MonoBehaviour
{
    [Header("Config")]
    public GameObject CollisionPart;
    public GameObject FadePart;

    private ObjectSO objectData;

    public void Initialize(ObjectSO data)
    {
        objectData = data;
        CollisionPart.GetComponent<SpriteRenderer>().sprite = data.worldCollisionSprite;
        FadePart.GetComponent<SpriteRenderer>().sprite = data.worldSprite;
    }

    public void UpdateVisual(int currentHp, int maxHp)
    {
        // With 0 of 3 left the ratio is 0 and the message is logged. With 1 of 3 it is about 0.33
        // and nothing happens.
        float healthPercent = (float)currentHp / maxHp;
        if (healthPercent <= 0)
        {
            Debug.Log($"{objectData.name} destroyed!");
        }
    }
}
