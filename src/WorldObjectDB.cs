/*
 * Registers world assets in a list and finds them by objectID, giving null for an unknown code;
 * Awake publishes the instance as Instance.
 */
using System.Collections.Generic;
using UnityEngine;

// База ассетов мира: поиск по коду
public class WorldObjectDB : MonoBehaviour
{
    public static WorldObjectDB Instance { get; private set; }

    public List<WorldObjectSO> worldObjects = new List<WorldObjectSO>();

    void Awake()
    {
        Instance = this;
    }

    public WorldObjectSO GetWorldObjectByCode(string code)
    {
        return worldObjects.Find(worldObject => worldObject.objectID == code);
    }
}
