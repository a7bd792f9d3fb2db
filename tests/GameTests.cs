/*
 * Checks gameplay through the same Build, Drop, Touch and Frames helpers as the example, reading
 * results from components, inventory slots and console output. xUnit constructs the class anew for
 * each test, and the constructor empties the stub engine's static scene and coroutines before
 * building, so objects from one test do not leak into the next. Console output is redirected into
 * log, where destruction messages are searched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Unity.Netcode;
using Xunit;

public class GameTests
{
    readonly StringWriter log = new StringWriter();
    readonly Program.Scene scene;
    readonly InventoryManager inventory;

    public GameTests()
    {
        // Time.time is not reset here, but WaitForSeconds measures from its own creation, so waits
        // still last the same length.
        Engine.Clear();
        Console.SetOut(log);
        scene = Program.Build();
        inventory = scene.player.GetComponent<PlayerInventory>().InventoryManager;
    }

    [Theory]
    [InlineData("Tree", "Axe", true)]
    [InlineData("Rock", "Pickaxe", true)]
    [InlineData("Tree", "Pickaxe", false)]
    [InlineData("Tree", "", false)]
    public void ToolDamagesWhatItFits(string target, string tool, bool destroys)
    {
        // With an empty tool nothing is added, so the player swings with no item; Axe and Pickaxe
        // come from the database and are cast to ItemSO.
        if (tool != "") inventory.AddItem((ItemSO)WorldObjectDB.Instance.GetWorldObjectByCode(tool), 1);
        var targetObject = target == "Tree" ? scene.tree : scene.rock;
        Program.Touch(scene.player, targetObject);
        // One click per hit point, with a check before each click that nothing is destroyed yet;
        // the Tree needs 3 clicks and must not fall before the third.
        for (int hit = 0; hit < targetObject.GetComponent<InteractableObject>().objectData.maxHitPoints; hit++)
        {
            Assert.DoesNotContain("destroyed!", log.ToString());
            Program.Frames(1, true);
        }
        Assert.Equal(destroys, log.ToString().Contains(target + " destroyed!"));
    }

    [Fact]
    public void ToolUseFacesTargetAndLocksMovement()
    {
        var movement = scene.player.GetComponent<PlayerMovement>();
        var controller = scene.player.GetComponent<PlayerController>();
        inventory.AddItem(scene.axe, 1);
        // A click with nothing in the zone must neither lock movement nor start the UseTool
        // animation.
        Program.Frames(1, true);
        Assert.True(movement.enabled);
        Assert.False(controller.topPart.GetBool("UseTool"));

        Program.Touch(scene.player, scene.tree);
        // The player is at the origin and the tree at (2, 0), so the direction is (1, 0), set on
        // both animated halves.
        Program.Frames(1, true);
        foreach (var part in new[] { controller.topPart, controller.bottomPart })
            Assert.Equal((true, 1f, 0f), (part.GetBool("UseTool"), part.GetFloat("MouseHorizontal"), part.GetFloat("MouseVertical")));
        Input.horizontal = 1f;
        // Five more frames make 0.6 s since the click; the lock still holds, so x stays 0 despite
        // the input.
        Program.Frames(5);
        Assert.False(movement.enabled);
        Assert.Equal(0f, scene.player.transform.position.x);
        // At 0.8 s after the click the lock has ended.
        Program.Frames(2);
        Assert.True(movement.enabled);
        float x = scene.player.transform.position.x;
        Program.Frames(1);
        // One 0.1 s frame should now move the player by 0.6, using the default EntityCore
        // moveSpeed.
        Assert.Equal(x + 0.6f, scene.player.transform.position.x, 0.001f);
    }

    [Fact]
    public void PickUpGoesToTheNamedClientOnly()
    {
        var wood = Program.Drop("Wood", 3);
        Program.Touch(scene.player, wood.gameObject);
        // Picking up an item despawns the dropped item.
        Assert.False(wood.NetworkObject.IsSpawned);

        var more = Program.Drop("Wood", 8);
        // Touching the drop with the tree picks nothing up.
        Program.Touch(scene.tree, more.gameObject);
        Assert.True(more.NetworkObject.IsSpawned);
        // Owner 1 differs from LocalClientId 0, so the player is no longer owned locally and this
        // pickup is ignored.
        scene.player.GetComponent<NetworkObject>().OwnerClientId = 1;
        Program.Touch(scene.player, more.gameObject);
        Assert.Equal(new[] { (scene.wood, 3) }, inventory.slots.Select(slot => (slot.itemData, slot.quantity)));

        inventory.AddItem(scene.wood, 8);
        // 3 + 8 with maxStack 10: the first slot fills to 10, and the remaining 1 opens a second
        // slot.
        Assert.Equal(new[] { 10, 1 }, inventory.slots.Select(slot => slot.quantity));
    }

    [Fact]
    public void DroppedItemShowsItsItemSprite()
    {
        var item = Program.Drop("Wood", 1);
        var renderer = item.GetComponent<SpriteRenderer>();
        Assert.Same(scene.wood.worldSprite, renderer.sprite);
        // Setting the NetworkVariable fires OnValueChanged, which must swap the sprite.
        item.ItemCode.Value = "Axe";
        Assert.Same(scene.axe.worldSprite, renderer.sprite);
        // No asset has the code Stone, so the lookup gives null and no sprite is set.
        Assert.Null(Program.Drop("Stone", 1).GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void CrownFadesOnlyForThePlayer()
    {
        var crown = scene.tree.GetComponent<InteractableVisual>().FadePart;
        var renderer = crown.GetComponent<SpriteRenderer>();
        // A rock entering the crown must not fade it.
        Program.Touch(scene.rock, crown);
        Assert.Equal(1f, renderer.color.a);
        Program.Touch(scene.player, crown);
        // The rock leaving must not undo the fade caused by the player.
        Program.Touch(scene.rock, crown, "OnTriggerExit2D");
        Assert.Equal(0.4f, renderer.color.a);
        Program.Touch(scene.player, crown, "OnTriggerExit2D");
        Assert.Equal(1f, renderer.color.a);
    }

    [Fact]
    public void RecipeNeedsEnoughOfEachIngredient()
    {
        var recipe = ScriptableObject.CreateInstance<CraftSO>();
        recipe.ingredients.Add(new CraftSO.Ingredient { item = scene.wood, quantity = 3 });
        // Quantity is left unset for the Axe ingredient.
        recipe.ingredients.Add(new CraftSO.Ingredient { item = scene.axe });
        var carried = new Dictionary<ItemSO, int> { [scene.wood] = 3, [scene.axe] = 1 };
        Assert.True(recipe.CanCraft(carried));
        carried[scene.wood] = 2;
        Assert.False(recipe.CanCraft(carried));
        carried.Remove(scene.axe);
        carried[scene.wood] = 3;
        // There is enough Wood again, but the Axe is missing from the dictionary, so the check
        // fails.
        Assert.False(recipe.CanCraft(carried));
    }
}
