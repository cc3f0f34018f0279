/*
 * Checks world components one at a time: a moving figure's animation and sorting, seasonal plants,
 * journal sightings, tree limb lookup, no-spawn zones, sort-layer setters, screen anchoring, the
 * loader scene and clip cycling. Each test builds the components involved through the SceneTest
 * helpers and sets the fields they read. It then steps frames or simulated seconds and asserts on
 * sprite names, sort orders, tags, PlayerPrefs and transforms. Seasonal adds the renderer,
 * collider and shadow that season changes act on for a SeasonObject subclass.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : SceneTest
{
	[Fact]
	public void WalkingFigureFacesAnimatesMirrorsAndSorts()
	{
		Rigidbody2D body = Add<Rigidbody2D>("Player");
		AnimationController figure = body.gameObject.AddComponent<AnimationController>();
		ShadowCreator shadow = body.gameObject.AddComponent<ShadowCreator>();
		shadow.shadowRenderer = Add<SpriteRenderer>("Shadow");
		figure.objectRenderer = Add<SpriteRenderer>("Sprite");
		figure.shadowCreator = shadow;
		figure.walkForwardSequence = Sprites("forward", 3);
		figure.walkSidewaysSequence = Sprites("side", 3);
		figure.walkBackwardSequence = Sprites("back", 3);
		figure.sidewaysSprite = new Sprite { name = "side idle" };
		// Equal x and y speed picks the sideways frames, and the shadow copies the figure's
		// sprite.
		body.velocity = new Vector2(1, 1);
		Engine.Frame();
		Assert.Equal("side0", figure.objectRenderer.sprite.name);
		Assert.Equal("side0", shadow.shadowRenderer.sprite.name);
		// The frame still shows side0 at 0.08 s and moves on by 0.1 s.
		Engine.Run(0.08f);
		Assert.Equal("side0", figure.objectRenderer.sprite.name);
		Engine.Run(0.02f);
		Assert.Equal("side1", figure.objectRenderer.sprite.name);
		// Moving left turns the sprite 180 degrees about y and shows the next frame, side2.
		body.velocity = new Vector2(-2, 0);
		Engine.Run(0.1f);
		Assert.Equal("side2", figure.objectRenderer.sprite.name);
		Assert.Equal(180, figure.objectRenderer.transform.eulerAngles.y, 3);
		body.velocity = Vector2.zero;
		Engine.Run(0.1f);
		Assert.Equal("side idle", figure.objectRenderer.sprite.name);
		// Moving down uses the forward frames with no turn.
		body.velocity = new Vector2(0, -1);
		Engine.Run(0.1f);
		Assert.Equal("forward0", figure.objectRenderer.sprite.name);
		Assert.Equal(0, figure.objectRenderer.transform.eulerAngles.y, 3);
		body.velocity = Vector2.zero;
		// At y 1.24, the figure sorts at -12 and its shadow one below at -13.
		body.transform.position = new Vector3(0, 1.24f, 0);
		Engine.Frame();
		Assert.Equal(-12, figure.objectRenderer.sortingOrder);
		Assert.Equal(-13, shadow.shadowRenderer.sortingOrder);
	}

	[Fact]
	public void RunningFigureUsesRunFramesAboveOverrideSpeed()
	{
		Rigidbody2D body = Add<Rigidbody2D>("Player");
		VariableSpeedAnimation figure = body.gameObject.AddComponent<VariableSpeedAnimation>();
		figure.objectRenderer = body.gameObject.AddComponent<SpriteRenderer>();
		figure.walkForwardSequence = Sprites("walk", 2);
		figure.runForwardSequence = Sprites("run", 3);
		// A speed of 3 uses the run frames. Dropping to 1 restarts the walk frames at walk0 and
		// wraps after two frames.
		body.velocity = new Vector2(0, -3);
		Engine.Run(0.2f);
		Assert.Equal("run1", figure.objectRenderer.sprite.name);
		body.velocity = new Vector2(0, -1);
		string[] walked = Enumerable.Range(0, 3).Select(i => { Engine.Run(0.1f); return figure.objectRenderer.sprite.name; }).ToArray();
		Assert.Equal(new[] { "walk0", "walk1", "walk0" }, walked);
	}

	static T Seasonal<T>(string name) where T : SeasonObject, new()
	{
		T plant = Add<T>(name);
		plant.gameObject.AddComponent<SpriteRenderer>();
		plant.gameObject.AddComponent<Collider2D>();
		plant.gameObject.AddComponent<ShadowCreator>().shadowRenderer = Add<SpriteRenderer>("Shadow");
		return plant;
	}

	[Fact]
	public void BerryBushIsPickedRefilledAndSnowedOver()
	{
		BerryController bush = Seasonal<BerryController>("Bush");
		bush.bush = new Sprite { name = "bare" };
		bush.berryBush = new Sprite { name = "berries" };
		bush.snowBush = new Sprite { name = "snow" };
		DayController day = Add<DayController>("Day");
		Engine.Frame();
		// After picking, the tag becomes Bush and the bush shows bare, while the shadow keeps the
		// berries sprite.
		bush.takeBerries();
		Assert.Equal("Bush", bush.tag);
		Assert.Equal("bare", bush.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("berries", bush.GetComponent<ShadowCreator>().shadowRenderer.sprite.name);
		// Over 200 draws, getBerry is expected to give only totals of 1 and 2. getPickCount lies
		// in 3 to 4.
		int[] counts = Enumerable.Range(0, 200).Select(i => bush.getBerry().total).Distinct().OrderBy(n => n).ToArray();
		Assert.Equal(new[] { 1, 2 }, counts);
		Assert.InRange(bush.getPickCount(), 3f, 4f);
		// A picked bush stays bare in spring. Winter shows snow and disables the collider, and the
		// next spring refills it with tag BerryBush, the berries sprite and the collider on.
		day.setSeason(SeasonObject.Season.Spring);
		Assert.Equal("bare", bush.GetComponent<SpriteRenderer>().sprite.name);
		day.setSeason(SeasonObject.Season.Winter);
		Assert.Equal("snow", bush.GetComponent<SpriteRenderer>().sprite.name);
		Assert.False(bush.GetComponent<Collider2D>().enabled);
		day.setSeason(SeasonObject.Season.Spring);
		Assert.Equal("BerryBush", bush.tag);
		Assert.Equal("berries", bush.GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(bush.GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void FireweedIsPickedSavedRestoredAndHiddenOutsideSpring()
	{
		// Made before the plant, so its Start runs first.
		DayController day = Add<DayController>("Day");
		day.season = SeasonObject.Season.Winter;
		FireweedController weed = Seasonal<FireweedController>("Fireweed");
		weed.renderer = weed.GetComponent<SpriteRenderer>();
		weed.shadow = weed.GetComponent<ShadowCreator>();
		weed.fireweedSprites = Sprites("flower", 2);
		weed.pickedSprite = new Sprite { name = "picked" };
		// In winter, after two frames the plant has no sprite and its collider is off. Spring
		// gives it one of the flower sprites.
		Engine.Frame();
		Engine.Frame();
		Assert.Null(weed.renderer.sprite);
		Assert.False(weed.GetComponent<Collider2D>().enabled);
		day.setSeason(SeasonObject.Season.Spring);
		Assert.StartsWith("flower", weed.renderer.sprite.name);
		weed.pickFireWeed();
		// The state after picking is saved as a SaveObject would hold it. The test expects
		// setState(0) also to show the picked sprite and getState to report 0.
		var saved = new SaveObject(0, weed.getState(), 0, 0, 0);
		weed.setState(0);
		Assert.Equal("picked", weed.renderer.sprite.name);
		Assert.Equal(0, weed.getState());
		// Restoring the saved state puts the picked sprite on the shadow, and a later spring does
		// not regrow the plant.
		weed.setState(saved.state);
		Assert.Equal("picked", weed.shadow.shadowRenderer.sprite.name);
		day.setSeason(SeasonObject.Season.Spring);
		Assert.Equal("picked", weed.renderer.sprite.name);
	}

	[Fact]
	public void JournalEntryIsFoundBySightAndOtherMarkersGo()
	{
		Camera();
		Add<MainMenuController>("Menu").journalItems = new[] {
			new JournalItem { foundMethod = JournalItem.FoundMethod.See, seeObject = JournalItem.CanSeeObject.Moose, key = "moose" } };
		Transform player = Add<Rigidbody2D>("Player", 0, 0).transform;
		player.tag = "Player";
		Add<JournalPlayerCanSee>("Moose", 10, 0).seeObject = JournalItem.CanSeeObject.Moose;
		Add<JournalPlayerCanSee>("Moose again", 30, 0).seeObject = JournalItem.CanSeeObject.Moose;
		Add<JournalPlayerCanSee>("Eagle", 10, 0).seeObject = JournalItem.CanSeeObject.Eagle;
		// At 10 units the moose marker is not seen. At 3 units it is, and the moose key is set to
		// 1.
		Engine.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("moose"));
		player.position = new Vector3(7, 0, 0);
		Engine.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("moose"));
		// Finding the moose removes every Moose marker, including the one at 30, and leaves the
		// Eagle. A Moose marker added later is removed on its next frame.
		Assert.Equal("Eagle", Object.FindObjectsOfType<JournalPlayerCanSee>().Single().name);
		Add<JournalPlayerCanSee>("Moose later", 50, 0).seeObject = JournalItem.CanSeeObject.Moose;
		Engine.Frame();
		Assert.Single(Object.FindObjectsOfType<JournalPlayerCanSee>());
	}

	[Fact]
	public void TreeLimbsGiveClosestBaseEndAndWhetherAtEnd()
	{
		LimbController tree = Add<LimbController>("Tree");
		tree.limbBase = new[] { Add<Rigidbody2D>("Base", 0, 0).transform, Add<Rigidbody2D>("Base", 5, 0).transform };
		tree.limbEnd = new[] { Add<Rigidbody2D>("End", 0, 3).transform, Add<Rigidbody2D>("End", 5, 3).transform };
		// Bases sit at x 0 and 5, and ends at (0, 3) and (5, 3). With false, (4, 1) is nearest
		// base 1. With true, (1, 2.9) is nearest end 0.
		Assert.Equal(1, tree.getLimbId(false, new Vector3(4, 1, 0)));
		Assert.Equal(0, tree.getLimbId(true, new Vector3(1, 2.9f, 0)));
		// (5, 2) is 1 from an end and counts as at the end. (5, 1.5) is 1.5 away and does not.
		Assert.True(tree.atEnd(new Vector3(5, 2, 0)));
		Assert.False(tree.atEnd(new Vector3(5, 1.5f, 0)));
		Assert.InRange(tree.getLimbId(), 0, 1);
	}

	[Fact]
	public void NoSpawnZoneByBoxOrByCollider()
	{
		NoSpawnController zone = Add<NoSpawnController>("Zone", 10, 10);
		zone.leftTop = new Vector2(-1, 1);
		zone.rightBottom = new Vector2(1, -1);
		// The box spans x 9 to 11 and y 9 to 11 around the zone at (10, 10). (10.5, 9.5) is
		// inside, while the edge point (11, 10) and (10, 11.5) are not.
		Assert.True(zone.isInNoSpawn(new Vector2(10.5f, 9.5f), null));
		Assert.False(zone.isInNoSpawn(new Vector2(11, 10), null));
		Assert.False(zone.isInNoSpawn(new Vector2(10, 11.5f), null));
		zone.noZone = zone.gameObject.AddComponent<Collider2D>();
		Add<Collider2D>("Other", 20, 20);
		// With noZone set, the hits decide. A hit on the zone's collider counts even for a point
		// at the origin, while hits on another collider alone do not count, even at the zone's
		// centre.
		Assert.True(zone.isInNoSpawn(Vector2.zero, Physics2D.RaycastAll(new Vector2(10.2f, 10.2f), Vector2.zero)));
		Assert.False(zone.isInNoSpawn(new Vector2(10, 10), Physics2D.RaycastAll(new Vector2(20, 20), Vector2.zero)));
	}

	[Fact]
	public void SortLayersAreSetAtStart()
	{
		ParticleSortLayer particles = Add<ParticleSortLayer>("Sparks");
		particles.gameObject.AddComponent<ParticleSystem>();
		particles.sortingLayer = 4;
		particles.sortingName = "Effects";
		TextSortLayer text = Add<TextSortLayer>("Label");
		text.gameObject.AddComponent<TextMesh>();
		text.sortingLayer = 7;
		text.sortingName = "HUD";
		// The renderers are added after the sort fields are set. The first frame still applies the
		// order and layer name to them.
		Renderer sparks = particles.gameObject.AddComponent<Renderer>(), label = text.gameObject.AddComponent<Renderer>();
		Engine.Frame();
		Assert.Equal((4, "Effects"), (sparks.sortingOrder, sparks.sortingLayerName));
		Assert.Equal((7, "HUD"), (label.sortingOrder, label.sortingLayerName));
	}

	[Fact]
	public void ScreenPositionPlacesObjectAtScreenFraction()
	{
		Camera();
		ScreenPosition placed = Add<ScreenPosition>("Corner");
		placed.screenPosition = new Vector2(1, 0.5f);
		placed.transZ = 3;
		Engine.Frame();
		// Screen fraction (1, 0.5) is expected at x 5 × 1280 / 720 ≈ 8.889 and y 0, with z taken
		// from transZ.
		Assert.Equal(5f * 1280 / 720, placed.transform.position.x, 3);
		Assert.Equal(0, placed.transform.position.y, 3);
		Assert.Equal(3, placed.transform.position.z);
	}

	[Fact]
	public void LoaderSceneAsksForLevelTwoAfterHalfASecond()
	{
		Add<LoadScene>("Loader");
		Engine.Run(0.5f);
		// At 0.5 s no level has loaded yet. By 0.55 s level 2 is requested and the loader has
		// removed itself.
		Assert.Equal(-1, Application.loadedLevel);
		Engine.Run(0.05f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Null(Object.FindObjectOfType<LoadScene>());
	}

	[Fact]
	public void SoundClipGroupAdvancesThenWraps()
	{
		var group = new SoundClipGroup { clips = Enumerable.Range(0, 3).Select(i => new SoundClip { clip = new AudioClip { name = "c" + i } }).ToArray() };
		// The first call returns c1, not c0, so the index advances before the clip is returned.
		// After c2 it wraps to c0.
		Assert.Equal(new[] { "c1", "c2", "c0", "c1" }, Enumerable.Range(0, 4).Select(i => group.getNextTrack().clip.name));
	}
}
