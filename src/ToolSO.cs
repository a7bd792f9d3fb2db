/*
 * Tool item asset that adds a tool kind, durability, efficiency, power level and use visuals and
 * sounds to the item fields.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Tool", menuName = "WorldObject/Item/Tool")]
public class ToolSO : ItemSO
{
    [Header("Tool Properties")]
    public ToolType toolType;
    public int durability = 100;
    public float efficiency = 1f;
    public int powerLevel = 1;

    [Header("Visual & Audio")]
    public GameObject toolPrefab;
    public AnimationClip useAnimation;
    public AudioClip useSound;

    public enum ToolType
    {
        Pickaxe, Axe, Shovel, Hoe, Hammer,
    }
}
