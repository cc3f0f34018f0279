/*
 * Drives the pickup and inventory code with simulated pointer drags and frame steps, then checks
 * slot contents, slot sprites and counts, PlayerPrefs counters and which scene objects remain.
 * Placed builds a pickup of one item with the parts the drop path reads or resets. Drag supplies
 * the press, move and release sequence that every drop test uses. Each test builds its own HUD,
 * chest, traps or targets through the SceneTest helpers before stepping any frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Item = InventoryItem.Item;

public class InventoryTests : SceneTest
{
	/// <summary>
	/// Gives the pickup a one-count InventoryItem plus a SpriteRenderer, Collider2D and a
	/// ShadowCreator with its own shadow renderer, which the refused-drop checks later read. The
	/// type parameter lets subclasses such as RockPlaceablePickup be built the same way.
	/// </summary>
	static T Placed<T>(Item item, float x, float y) where T : PlaceablePickup, new()
	{
		T placed = Add<T>(item.ToString(), x, y);
		placed.item = new InventoryItem(item, 1);
		placed.gameObject.AddComponent<SpriteRenderer>();
		placed.gameObject.AddComponent<Collider2D>();
		placed.gameObject.AddComponent<ShadowCreator>().shadowRenderer = Add<SpriteRenderer>("Shadow");
		return placed;
	}

	/// <summary>
	/// The press lands on one frame at from and the move on the next frame at to, so the pickup
	/// sees a press before the pointer leaves it. Releasing and then running 0.1 s lets the drop
	/// finish before the caller asserts.
	/// </summary>
	static void Drag(Vector3 from, Vector3 to)
	{
		Point(from.x, from.y);
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Point(to.x, to.y);
		Engine.Frame();
		Input.SetMouseButton(0, false);
		Engine.Run(0.1f);
	}

	[Fact]
	public void PlacedObjectIsDraggedIntoInventoryStorageAndCraftingSlots()
	{
		HUDController hud = Hud();
		ExtraStorage storage = Add<ExtraStorage>("Chest", 1, 0);
		storage.slots = Slots(12, -6, 3);
		Engine.Frame();
		// Dropping a log on inventory slot 2 is expected to open the HUD, store (Log, 1) with
		// sprite item1 and count text 1, set the log counter to 1, and destroy the pickup.
		Drag(Placed<PlaceablePickup>(Item.Log, 1, 1).transform.position, hud.inventorySlots[2].position);
		Assert.True(hud.open);
		Assert.Equal((Item.Log, 1), (hud.items[2].item, hud.items[2].total));
		Assert.Equal("item1", hud.inventorySlots[2].GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("1", hud.inventorySlots[2].GetComponent<TextMesh>().text);
		Assert.Equal(1, PlayerPrefs.GetInt("log"));
		Assert.Empty(Object.FindObjectsOfType<PlaceablePickup>());

		// This log carries a total of 5, yet slot 2 only goes from 1 to 2, so each drop is
		// expected to add one.
		PlaceablePickup second = Placed<PlaceablePickup>(Item.Log, 2, 1);
		second.item.total = 5;
		Drag(second.transform.position, hud.inventorySlots[2].position);
		Assert.Equal(2, hud.items[2].total);

		Drag(Placed<PlaceablePickup>(Item.Stick, 1, 1).transform.position, storage.slots[4].position);
		Assert.Equal(Item.Stick, storage.items[4].item);
		Assert.Equal("item2", storage.slots[4].GetComponent<SpriteRenderer>().sprite.name);
		Drag(Placed<PlaceablePickup>(Item.BigRock, 1, 1).transform.position, hud.craftingSlotTransforms[1].position);
		Assert.Equal(Item.BigRock, hud.craftingSlots[1].item);

		// Berry dropped on crafting slot 1, which already holds the rock, is refused. The slot
		// keeps BigRock, and the berry returns to (1, 2) on GroundObjects order -20 with its
		// shadow shown and pickingUp cleared.
		PlaceablePickup refused = Placed<PlaceablePickup>(Item.Berry, 1, 2);
		Drag(refused.transform.position, hud.craftingSlotTransforms[1].position);
		Assert.Equal(Item.BigRock, hud.craftingSlots[1].item);
		Assert.Equal(new Vector3(1, 2, 0), refused.transform.position);
		Assert.Equal(("GroundObjects", -20), (refused.GetComponent<Renderer>().sortingLayerName, refused.GetComponent<Renderer>().sortingOrder));
		Assert.True(refused.GetComponent<ShadowCreator>().shadowRenderer.enabled);
		Assert.False(refused.pickingUp);
	}

	[Fact]
	public void LongPressPicksUpOnlyAfterPressLength()
	{
		Hud();
		PlaceablePickup log = Placed<PlaceablePickup>(Item.Log, 1, 1);
		// With mustBeLongPress set, a 0.2 s hold does not start a pickup but 0.4 s does, so the
		// threshold lies between the two. Once picked up, the renderer moves to the HUD layer.
		log.mustBeLongPress = true;
		Point(1, 1);
		Input.SetMouseButton(0, true);
		Engine.Run(0.2f);
		Assert.False(log.pickingUp);
		Engine.Run(0.2f);
		Assert.True(log.pickingUp);
		Assert.Equal("HUD", log.GetComponent<Renderer>().sortingLayerName);
	}

	[Fact]
	public void IdleTrapIsSwappedForADraggedTrapItem()
	{
		HUDController hud = Hud();
		PlaceablePickup trap = Placed<PlaceablePickup>(Item.Trap, 1, 1);
		trap.gameObject.AddComponent<TrapController>();
		PlaceablePickup baited = Placed<PlaceablePickup>(Item.Trap, 3, 1);
		baited.gameObject.AddComponent<TrapController>().state = TrapController.State.Set;
		// Slot 0 starts with two traps, and the journal entry keyed trap is found by collecting.
		// Dragging the idle trap at (1, 1) should raise the slot to 3 and set the trap counter.
		hud.items[0] = new InventoryItem(Item.Trap, 2);
		MainMenuController.instance.journalItems[0] = new JournalItem { foundMethod = JournalItem.FoundMethod.Collect, item = Item.Trap, key = "trap" };
		Engine.Frame();
		Drag(new Vector3(1, 1), hud.inventorySlots[0].position);
		Assert.Equal(3, hud.items[0].total);
		Assert.Equal(1, PlayerPrefs.GetInt("trap"));
		// Only the Set trap remains, and no InventoryItemIndex is left after the swap. The Set
		// trap can also be dragged in afterwards, taking the slot to 4.
		Assert.Equal(baited, Object.FindObjectsOfType<TrapController>().Single().GetComponent<PlaceablePickup>());
		Assert.Empty(Object.FindObjectsOfType<InventoryItemIndex>());

		Drag(baited.transform.position, hud.inventorySlots[0].position);
		Assert.Equal(4, hud.items[0].total);
	}

	[Fact]
	public void RockShowsAWormOnlyInSpring()
	{
		Hud();
		DayController day = Add<DayController>("Day");
		day.season = SeasonObject.Season.Winter;
		RockPlaceablePickup rock = Placed<RockPlaceablePickup>(Item.BigRock, 1, 1);
		rock.worm = Engine.Prefab("Worm").transform;
		// A chance of 1 leaves the season as the only thing that decides. A drag that starts and
		// ends on the rock acts as a press and release on it.
		rock.spawnWormChance = 1;
		Drag(new Vector3(1, 1), new Vector3(1, 1));
		Assert.Null(GameObject.Find("Worm(Clone)"));
		day.setSeason(SeasonObject.Season.Spring);
		Drag(new Vector3(1, 1), new Vector3(1, 1));
		Assert.Equal(new Vector3(1, 1, 0), GameObject.Find("Worm(Clone)").transform.position);
	}

	[Fact]
	public void ProjectileFliesDamagesAndDropsItsItemUnlessItKilledOrVanishes()
	{
		Hud();
		// Puts a target with the given health at (0, 2), an arrow at the origin aimed at (0, 4),
		// and a Stick as the drop. The test expects 1.5 s to be enough for the arrow and the aim
		// object to be gone.
		ProjectileController Shoot(float health, bool vanish)
		{
			HealthController target = Add<HealthController>("Animal", 0, 2);
			target.gameObject.AddComponent<Collider2D>();
			target.health = health;
			ProjectileController arrow = Add<ProjectileController>("Arrow");
			arrow.gameObject.AddComponent<Rigidbody2D>();
			arrow.gameObject.AddComponent<Collider2D>().size = new Vector2(0.2f, 0.2f);
			arrow.objectRenderer = arrow.gameObject.AddComponent<SpriteRenderer>();
			arrow.aimAt = Add<Rigidbody2D>("Aim", 0, 4).transform;
			arrow.droppedItem = new InventoryItem(Item.Stick, 1);
			arrow.destoryOnHit = vanish;
			Engine.Run(1.5f);
			Assert.Null(Object.FindObjectOfType<ProjectileController>());
			Assert.Null(GameObject.Find("Aim"));
			return arrow;
		}
		// A target with health 3 loses 1. The Stick is expected between y 1.3 and 1.6, just short
		// of the target at 2, turned 90 degrees and sorted on GroundObjects order -14.
		Shoot(3, false);
		Assert.Equal(2, Object.FindObjectOfType<HealthController>().health);
		InventoryItemIndex dropped = Object.FindObjectOfType<InventoryItemIndex>();
		Assert.Equal(Item.Stick, dropped.item.item);
		Assert.InRange(dropped.transform.position.y, 1.3f, 1.6f);
		Assert.Equal(90, dropped.spriteTransform.eulerAngles.z, 3);
		Assert.Equal(("GroundObjects", -14), (dropped.spriteTransform.GetComponent<Renderer>().sortingLayerName, dropped.spriteTransform.GetComponent<Renderer>().sortingOrder));
		// Removing the drop and the target keeps the next FindObjectOfType calls from seeing
		// leftovers.
		Object.DestroyImmediate(dropped.gameObject);
		Object.DestroyImmediate(GameObject.Find("Animal"));
		// A target with 1 health is destroyed and nothing drops. With destoryOnHit set on a target
		// that survives, nothing drops either.
		Shoot(1, false);
		Assert.Null(Object.FindObjectOfType<HealthController>());
		Assert.Null(Object.FindObjectOfType<InventoryItemIndex>());
		Shoot(3, true);
		Assert.Null(Object.FindObjectOfType<InventoryItemIndex>());
	}

	[Fact]
	public void TutorialStepsAdvanceOnInventoryFiresAndTraps()
	{
		HUDController hud = Hud();
		Engine.Frame();
		TutorialStep Step(TutorialStep.StepType type) => new TutorialStep { stepType = type };
		var tutorial = new Tutorial { key = "tutorial", steps = new[] {
			Step(TutorialStep.StepType.FindWood), Step(TutorialStep.StepType.PlaceWood), Step(TutorialStep.StepType.StartFire),
			Step(TutorialStep.StepType.CraftTrap), Step(TutorialStep.StepType.PlaceTrap), Step(TutorialStep.StepType.BaitTrap),
			Step(TutorialStep.StepType.CatchRabbit), Step(TutorialStep.StepType.CheckTrap) } };
		// processTutorial returns true only on a call that advances a step. With no wood held, the
		// first step cannot complete, and getLastStep stays null.
		Assert.False(tutorial.processTutorial());
		Assert.Null(tutorial.getLastStep());
		// Adding a stick completes FindWood. A fire that exists but is unlit does not complete the
		// next step.
		hud.addItem(new InventoryItem(Item.Stick, 1), true, true);
		Assert.True(tutorial.processTutorial());
		FireController fire = Add<FireController>("Fire");
		Assert.False(tutorial.processTutorial());
		fire.fire = 2;
		fire.onFire = true;
		// A lit fire completes PlaceWood and then StartFire on two separate calls, one step per
		// call.
		Assert.True(tutorial.processTutorial());
		Assert.True(tutorial.processTutorial());
		Assert.Equal(TutorialStep.StepType.StartFire, tutorial.getLastStep().stepType);
		// An existing trap completes CraftTrap, so the current step becomes PlaceTrap. That step
		// completes on the next call, while BaitTrap waits for a set trap.
		TrapController trap = Add<TrapController>("Trap");
		Assert.True(tutorial.processTutorial());
		Assert.Equal(TutorialStep.StepType.PlaceTrap, tutorial.getStep().stepType);
		Assert.True(tutorial.processTutorial());
		Assert.False(tutorial.processTutorial());
		// The trap states Set, Caught and Checked each complete one of the three remaining steps,
		// in that order.
		foreach (TrapController.State state in new[] { TrapController.State.Set, TrapController.State.Caught, TrapController.State.Checked })
		{
			trap.state = state;
			Assert.True(tutorial.processTutorial());
		}
		Assert.True(tutorial.completed());
		Assert.Null(tutorial.getStep());
		// reset returns the step index to 0.
		tutorial.reset();
		Assert.Equal(0, tutorial.getStepOn());
	}
}
