/*
 * Assembles a playable host session in code and then drives it. Build starts the NetworkManager
 * host, registers item and object assets in WorldObjectDB, and spawns a player, a tree and a rock.
 * Main scripts input and Touch calls between stubbed engine frames, and prints what happened.
 * Frames sets input and steps the stub Engine in 0.1 s steps, while Touch stands in for physics by
 * sending trigger messages to both objects. Order matters: the host must exist before any
 * NetworkObject spawns, and WorldObjectDB must exist before Interactable registers its data.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Unity.Netcode;

// Роль движка: сцена собирается кодом, как из префабов, и идут кадры
public class Program
{
    /// <summary>
    /// Handles to the built objects and shared assets, so Main and the tests reach them without
    /// searching the scene.
    /// </summary>
    public class Scene
    {
        public GameObject player, tree, rock;
        public ItemSO axe, wood;
    }

    public static Scene Build()
    {
        // Comes first because IsServer and IsOwner on every NetworkBehaviour read
        // NetworkManager.Singleton, and only StartHost sets it.
        new GameObject("NetworkManager").AddComponent<NetworkManager>().StartHost();
        var scene = new Scene { axe = Asset<ToolSO>("Axe"), wood = Asset<ItemSO>("Wood") };
        // With a stack limit of 10, picking up 3 Wood and then 8 gives slots of 10 and 1, as the
        // pickup test expects.
        scene.wood.maxStack = 10;
        // AddComponent runs Awake at once, which sets WorldObjectDB.Instance for Interactable
        // below; the Pickaxe asset is reachable only through this list, by its code.
        new GameObject("WorldObjectDB").AddComponent<WorldObjectDB>().worldObjects.AddRange(new[] { scene.axe, Asset<ToolSO>("Pickaxe"), scene.wood });

        // OwnerClientId stays 0, equal to the host's LocalClientId, so the player counts as owned
        // by this process.
        var player = scene.player = Spawnable("Player");
        player.tag = "Player";
        player.AddComponent<PlayerInventory>();
        player.AddComponent<InteractionEngine>();
        var controller = player.AddComponent<PlayerController>();
        controller.topPart = new GameObject("TopPart").AddComponent<Animator>();
        controller.bottomPart = new GameObject("BottomPart").AddComponent<Animator>();
        // Must be set before the first frame, since PlayerMovement.Update reads
        // entityCore.moveSpeed on every frame while the player is owned.
        player.AddComponent<PlayerMovement>().entityCore = ScriptableObject.CreateInstance<EntityCore>();
        // Spawned last, after every component is added, because Spawn calls OnNetworkSpawn only on
        // the NetworkBehaviours present at that moment.
        player.AddComponent<PlayerInteract>().NetworkObject.Spawn();
        // From the origin the tree lies along +x, so GetDirection yields (1, 0) toward it.
        scene.tree = Interactable("Tree", ObjectSO.InteractionType.Chop, 3, new Vector3(2f, 0f, 0f));
        scene.rock = Interactable("Rock", ObjectSO.InteractionType.Mine, 2, new Vector3(1f, -2f, 0f));
        return scene;
    }

    public static WorldDroppedItem Drop(string code, int quantity)
    {
        var item = Spawnable("Dropped " + code).AddComponent<WorldDroppedItem>();
        item.Setup(code, quantity);
        item.NetworkObject.Spawn();
        return item;
    }

    // Касание: сообщение получают оба объекта, как в Unity
    public static void Touch(GameObject first, GameObject second, string message = "OnTriggerEnter2D")
    {
        first.SendMessage(message, second.GetComponent<Collider2D>());
        second.SendMessage(message, first.GetComponent<Collider2D>());
    }

    public static void Frames(int count, bool click = false)
    {
        // RunFrame clears Input.click at the end of each frame, so a click is seen only in the
        // first of the count frames; Frames(8, true) is one swing followed by 0.7 s of idle time.
        Input.click = click;
        for (int i = 0; i < count; i++)
            Engine.RunFrame(0.1f);
    }

    public static void Main()
    {
        Scene scene = Build();
        var inventory = scene.player.GetComponent<PlayerInventory>().InventoryManager;
        var crown = scene.tree.GetComponent<InteractableVisual>().FadePart;

        // Two 0.1 s frames with full horizontal input move the player by 0.2 × moveSpeed along x.
        Input.horizontal = 1f;
        Frames(2);
        Input.horizontal = 0f;
        Console.WriteLine($"Walked to x = {scene.player.transform.position.x}");
        Touch(scene.player, scene.tree);
        // The inventory is still empty here, so this click is made without a tool.
        Frames(8, true);
        foreach (var message in new[] { "OnTriggerEnter2D", "OnTriggerExit2D" })
        {
            // The crown's alpha is printed once after the player enters it and once after the
            // player leaves.
            Touch(scene.player, crown, message);
            Console.WriteLine($"{message} behind the Tree: crown alpha {crown.GetComponent<SpriteRenderer>().color.a}");
        }

        // The Axe is picked up first, so it lands in slot 0, the default selectedSlot, and the
        // Pickaxe in slot 1.
        foreach (var (code, quantity) in new[] { ("Axe", 1), ("Pickaxe", 1), ("Wood", 4) })
            Touch(scene.player, Drop(code, quantity).gameObject);
        Console.WriteLine("Carries " + string.Join(", ", inventory.slots.Select(slot => $"{slot.itemData.name} x{slot.quantity}")));

        var top = scene.player.GetComponent<PlayerController>().topPart;
        var movement = scene.player.GetComponent<PlayerMovement>();
        // movement.enabled is read right after the click frame, while the swing still holds
        // movement off; the seven frames that follow add 0.7 s.
        Frames(1, true);
        bool locked = !movement.enabled;
        Frames(7);
        Console.WriteLine($"Chops toward ({top.GetFloat("MouseHorizontal")}, {top.GetFloat("MouseVertical")}), movement locked {locked}, free after 0.7 s {movement.enabled}");
        // Together with the earlier click, these two make three chops with the Axe, matching the
        // tree's 3 hit points.
        Frames(8, true);
        Frames(8, true);

        // Leaving the tree keeps the rock as the only collider in the interaction zone.
        Touch(scene.player, scene.tree, "OnTriggerExit2D");
        Touch(scene.player, scene.rock);
        for (int swing = 0; swing < 4; swing++)
        {
            // swing / 2 selects slots 0, 0, 1, 1: two swings with the Axe, then two with the
            // Pickaxe, against the rock's 2 hit points.
            inventory.selectedSlot = swing / 2;
            Frames(8, true);
        }

        var recipe = ScriptableObject.CreateInstance<CraftSO>();
        recipe.ingredients.Add(new CraftSO.Ingredient { item = scene.wood, quantity = 3 });
        // GroupBy sums every slot of the same item, so stacks split by maxStack count together
        // before CanCraft compares them with the recipe.
        Console.WriteLine($"Can craft from 3 Wood: {recipe.CanCraft(inventory.slots.GroupBy(slot => slot.itemData).ToDictionary(group => group.Key, group => group.Sum(slot => slot.quantity)))}");
    }

    /// <summary>
    /// new() matches the constraint on CreateInstance. name and objectID share the code, and each
    /// asset gets its own Sprite, so the tests can compare sprites by reference.
    /// </summary>
    static T Asset<T>(string code) where T : WorldObjectSO, new()
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = asset.objectID = code;
        asset.worldSprite = new Sprite { name = code };
        return asset;
    }

    static GameObject Spawnable(string name) => new GameObject(name).AddComponent<Collider2D>().gameObject.AddComponent<NetworkObject>().gameObject;

    static GameObject Interactable(string code, ObjectSO.InteractionType interaction, int hitPoints, Vector3 position)
    {
        var data = Asset<ObjectSO>(code);
        data.possibleInteractions = new[] { interaction };
        data.maxHitPoints = hitPoints;
        // Relies on WorldObjectDB.Instance, which was set when Build created the database.
        WorldObjectDB.Instance.worldObjects.Add(data);
        var gameObject = Spawnable(code);
        gameObject.transform.position = position;
        var visual = gameObject.AddComponent<InteractableVisual>();
        // CollisionPart and FadePart are separate GameObjects. FadePart carries a Collider2D so
        // Touch can pass it to whatever enters it, plus the SpriteRenderer whose alpha the crown
        // test checks.
        visual.CollisionPart = new GameObject("CollisionPart").AddComponent<SpriteRenderer>().gameObject;
        visual.FadePart = new GameObject("FadePart").AddComponent<Collider2D>().gameObject;
        visual.FadePart.AddComponent<SpriteRenderer>();
        visual.FadePart.AddComponent<FadeWhenBehind>();
        var interactable = gameObject.AddComponent<InteractableObject>();
        interactable.objectData = data;
        // Как инспектор: приватное сериализуемое поле
        typeof(InteractableObject).GetField("visual", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(interactable, visual);
        // Spawn runs OnNetworkSpawn on the NetworkBehaviours present, so objectData and visual are
        // assigned before it.
        interactable.NetworkObject.Spawn();
        return gameObject;
    }
}
