using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with an empty scene and its own data folder.
public abstract class SceneTest : IDisposable
{
	protected SceneTest()
	{
		Engine.Reset();
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
	}

	public void Dispose() { Directory.Delete(Application.persistentDataPath, true); }

	protected static T Add<T>(string name, float x = 0, float y = 0) where T : Component, new()
	{
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, y, 0);
		return g.AddComponent<T>();
	}

	protected static Sprite[] Sprites(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
	}

	protected static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Engine.Frame();
		Input.SetKey(key, false);
		Engine.Frame();
	}

	protected static void Camera()
	{
		Add<Camera>("Main Camera").transform.position = new Vector3(0, 0, -10);
	}

	// The pointer on the screen point over world point (x, y) of a camera at the origin.
	protected static void Point(float x, float y)
	{
		Input.mousePosition = new Vector3((x / (10f * Screen.width / Screen.height) + 0.5f) * Screen.width, (y / 10f + 0.5f) * Screen.height, 0);
	}

	// The HUD as the game scene holds it, with the input, the journal and a dropped item prefab.
	protected static HUDController Hud()
	{
		Camera();
		Add<InputController>("Input");
		Add<MainMenuController>("Menu").journalItems = new[] {
			new JournalItem { foundMethod = JournalItem.FoundMethod.Collect, item = InventoryItem.Item.Log, key = "log" } };
		HUDController hud = Add<HUDController>("HUD");
		hud.inventoryPanel = new GameObject("Inventory");
		hud.itemSprites = Sprites("item", 8);
		hud.inventorySlots = Slots(11, -5, -3);
		hud.craftingSlotTransforms = Slots(3, 3, -4);
		GameObject dropped = Engine.Prefab("Dropped");
		InventoryItemIndex index = dropped.AddComponent<InventoryItemIndex>();
		index.spriteTransform = Add<SpriteRenderer>("Sprite").transform;
		index.spriteTransform.parent = dropped.transform;
		hud.droppedItemPrefab = dropped.transform;
		return hud;
	}

	protected static Transform[] Slots(int count, float x, float y)
	{
		return Enumerable.Range(0, count).Select(i =>
		{
			SpriteRenderer slot = Add<SpriteRenderer>("Slot", x + i, y);
			slot.gameObject.AddComponent<TextMesh>();
			return slot.transform;
		}).ToArray();
	}
}
