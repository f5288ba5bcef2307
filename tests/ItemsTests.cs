/*
 * Builds the endless-run scene with Scenes.BuildRun, puts pickups, obstacles and item spots along
 * +z, and steps until the runner passes them. The results are read back from DataCenter, ShopData,
 * P31Prefs, StageSpawner and the runner's power-up flags. Pickup makes a trigger box tagged Item
 * with an Items component and sets a special kind only when one is given. BulletPrefab makes the
 * inactive template the runner fires while the weapon is on. Each test resets the engine host
 * first, because these counters and instances are static.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Coins, rings, items and power-ups during a run, through the run scene.
/// </summary>
public class ItemsTests
{
	public ItemsTests()
	{
		EngineHost.Reset();
	}

	// A pickup on the runner's lane, z meters down the track.
	static Items Pickup(string name, float z, enumSpacailItem kind = enumSpacailItem.none, float x = 0)
	{
		Items it = Scenes.Box(name, "Item", null, new Vector3(x, 1, z), Vector3.one, true).AddComponent<Items>();
		if (kind != enumSpacailItem.none)
		{
			it.ItemType = enumItemType.SpacailItems;
			it.SpacailItem = kind;
		}
		return it;
	}

	// The vanish gun's bullet prefab, kept inactive as the runner's Bullet.
	static GameObject BulletPrefab()
	{
		GameObject b = Scenes.Box("Bullet", "Untagged", null, Vector3.zero, Vector3.one * 0.2f, false);
		b.AddComponent<Rigidbody>().useGravity = false;
		b.AddComponent<BulletMove>().Mask = -1;
		b.SetActive(false);
		return b;
	}

	[Fact]
	public void CollectCoinsAndARing_CoinsAndDiamondsGoUp()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		Items coin = Pickup("Coin", 8);
		Pickup("Coin", 10);
		Pickup("Coin", 12);
		// The ring's 20 coins go to the shop balance and saved NumberOfCoins, not to the run's
		// coin count of 3, and it shows the "+20 Diamonds" label.
		Scenes.Box("Ring", "Untagged", null, new Vector3(0, 1, 16), new Vector3(4, 2, 1), true).AddComponent<Ring>().coins = 20;
		EngineHost.Step();

		Scenes.StepUntil(() => runner.transform.position.z > 18);

		Assert.Equal(3, DataCenter.totalCoinsGain);
		Assert.True(coin == null);
		Assert.Equal(20, ShopData.NumberOfCoins);
		Assert.Equal(20, P31Prefs.getInt("NumberOfCoins"));
		// The diamond label is the second child of the Canvas built by BuildRun. It is destroyed
		// after about five seconds, checked below.
		Text label = GameObject.Find("Canvas").transform.GetChild(1).GetComponent<Text>();
		Assert.Equal("+20 Diamonds", label.text);
		Assert.True(label.gameObject.activeSelf);
		EngineHost.StepSeconds(5.1f);
		Assert.True(label == null);
	}

	[Fact]
	public void AMagnet_PullsACoinFromBesideTheTrack()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		Pickup("MagnetBox", 6, enumSpacailItem.Magnet).gameObject.AddComponent<Magnet>().MegnetStayLength = 5;
		// The coin sits 4.5 m to the side, out of the runner's reach, so only the magnet's pull
		// can collect it.
		Items coin = Pickup("Coin", 20, enumSpacailItem.none, 4.5f);
		EngineHost.Step();

		Scenes.StepUntil(() => runner.transform.position.z > 25);

		Assert.True(coin == null);
		Assert.Equal(1, DataCenter.totalCoinsGain);
		Assert.True(GUIUpdate.Instance.MagnetProgressBar.activeSelf);
	}

	[Fact]
	public void AShield_SurvivesADeathZoneAndSmashesIt()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		// PowerMode on the box turns on the shield when the box is picked up.
		Pickup("ShieldBox", 6, enumSpacailItem.Shield).gameObject.AddComponent<PowerMode>();
		GameObject barrier = Scenes.Barrier(20);
		EngineHost.Step();

		Scenes.StepUntil(() => runner.transform.position.z > 25);

		Assert.False(runner.isGameOver);
		Assert.True(runner.isShield);
		Assert.True(barrier == null);
	}

	[Fact]
	public void ABullet_DestroysAnObstacleAhead()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		runner.Bullet = BulletPrefab();
		Pickup("GunBox", 6, enumSpacailItem.Weapon).gameObject.AddComponent<WeaponCollider>().WeaponStayTime = 5;
		// The rock is tagged Obstical and is not a trigger, and it lies inside the weapon's
		// five-second window.
		GameObject rock = Scenes.Box("Rock", "Obstical", null, new Vector3(0, 1, 28), new Vector3(10, 2, 1), false);
		EngineHost.Step();

		Scenes.StepUntil(() => runner.transform.position.z > 32);

		Assert.True(rock == null);
		Assert.False(runner.isGameOver);
		Assert.True(runner.isWeapon);
	}

	[Fact]
	public void ABulletOnAPartOfAnObstacle_DestroysTheWholeOfItAndDropsAGiftInItsBlock()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		runner.Bullet = BulletPrefab();
		// The gift spawns 100 percent of the time and is parked far below the track until it is
		// cloned.
		GameObject gift = Scenes.Child("Key", null, new Vector3(0, -100, 0));
		runner.BulletAndSmashHitGifts.Add(new clsSmashAndBulletGifts { Gift = gift, SpawnPercentage = 100 });
		GameObject block = Scenes.Child("Block", null, Vector3.zero);
		GameObject truck = Scenes.Child("Truck", block, new Vector3(0, 0, 28));
		GameObject cab = Scenes.Box("Cab", "Obstical", truck, new Vector3(0, 1, 0), new Vector3(10, 2, 1), false);
		// NestedParent points the cab at the truck, so a bullet hitting the cab destroys the whole
		// truck. The gift clone goes into the truck's block at the cab's world position, (0, 1,
		// 28).
		cab.AddComponent<NestedParent>().Parent = truck;
		EngineHost.Step();
		runner.StartWeapon(5);

		// The step cap of 200 keeps the wait bounded if the truck is never destroyed.
		Scenes.StepUntil(() => truck == null, 200);

		Assert.Equal(1, BulletMove.NumberOfGiftSpawned);
		Assert.Equal("Key(Clone)", block.transform.GetChild(0).name);
		Assert.Equal(new Vector3(0, 1, 28), block.transform.GetChild(0).position);
	}

	[Fact]
	public void ABulletOnAnObstacleBulletsCannotDestroy_IsUsedUp()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		runner.Bullet = BulletPrefab();
		GameObject wall = Scenes.Box("Wall", "DeathZone", null, new Vector3(0, 1, 28), new Vector3(10, 2, 1), false);
		// DontDestroyeByBullet keeps the DeathZone wall alive. Forty steps at FireRate 100 show
		// that every bullet hitting it is removed from BulletMove.Bullets.
		wall.AddComponent<DontDestroyeByBullet>();
		runner.FireRate = 100;
		EngineHost.Step();
		runner.StartWeapon(5);

		EngineHost.Step(40);

		Assert.False(wall == null);
		Assert.Empty(BulletMove.Bullets);
	}

	[Fact]
	public void ABulletPastTheGiftCap_IsUsedUpOnTheObstacleItDestroys()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		runner.Bullet = BulletPrefab();
		// A cap of 0 gifts means the bullet that destroys the first rock is used up there, so the
		// second rock at z 34 survives.
		runner.NumberOfGiftCanBeSpawn = 0;
		runner.FireRate = 100;
		GameObject rock = Scenes.Box("Rock", "Obstical", null, new Vector3(0, 1, 28), new Vector3(10, 2, 1), false);
		GameObject rock2 = Scenes.Box("Rock2", "Obstical", null, new Vector3(0, 1, 34), new Vector3(10, 2, 1), false);
		EngineHost.Step();
		runner.StartWeapon(5);

		EngineHost.Step(40);

		Assert.True(rock == null);
		Assert.False(rock2 == null);
		Assert.Empty(BulletMove.Bullets);
	}

	[Fact]
	public void TheCoinMultiplier_CountsCoinsByTheShopValueUntilItsTimeEnds()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		Pickup("MultiplierBox", 6, enumSpacailItem.CoinMultiplayerStay).gameObject.AddComponent<CoinMultiplayer>().StayTime = 1;
		Pickup("Coin", 10);
		Pickup("Coin", 40);
		EngineHost.Step();
		// The multiplier is bought at shop level 2 after start-up and before the box at z 6 is
		// reached.
		ShopData.Instance.BuyScoreMultiplayer(2);

		Scenes.StepUntil(() => runner.transform.position.z > 12);
		// With the multiplier active, the coin at z 10 counts as 3.
		Assert.Equal(3, DataCenter.totalCoinsGain);

		Scenes.StepUntil(() => runner.transform.position.z > 42);
		// By z 40 the one-second StayTime has run out, so that coin adds 1 for a total of 4, and
		// CoinMultiplayBy is back to 1.
		Assert.Equal(4, DataCenter.totalCoinsGain);
		Assert.Equal(1, runner.CoinMultiplayBy);
	}

	[Fact]
	public void AShopLevel_LengthensAPowerUpByAFifthOfItsFractionalTimeALevel()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		Pickup("ShieldBox", 6, enumSpacailItem.Shield).gameObject.AddComponent<PowerMode>().powerStayLeangth = 7.5f;
		EngineHost.Step();
		// With shop level 2, the 7.5-second shield is still up at 10.4 seconds and gone by 10.6
		// seconds.
		ShopData.Instance.BuyShield(2);
		Scenes.StepUntil(() => runner.isShield);

		EngineHost.StepSeconds(10.4f);
		Assert.True(runner.isShield);
		EngineHost.StepSeconds(0.2f);
		Assert.False(runner.isShield);
	}

	[Fact]
	public void AnItemSpot_TakesAPooledItemBeforeMakingANewOne()
	{
		Scenes.BuildRun();
		GameObject pool = new GameObject("ItemsPool");
		// The pooled coin is a child of the ItemsPool object and is added before the pool
		// component, so the pool lists it at start.
		GameObject pooled = Scenes.Child("Coin", pool, Vector3.zero);
		pool.AddComponent<ItemsPool>();
		GameObject root = new GameObject("Block");
		GroupItems spot = Scenes.Child("Spot", root, new Vector3(0, 1, 50)).AddComponent<GroupItems>();
		spot.SpawnOnAllGroup = true;
		spot.Items.Add(Scenes.Child("Coin", null, Vector3.zero, false));
		EngineHost.Step();

		// Calling CheckToSapwnCoins on the block fills its spots. The pooled coin is moved under
		// the spot at the spot's position, and the pool list ends empty.
		StageSpawner.Instance.StartCoroutine(StageSpawner.Instance.CheckToSapwnCoins(root));
		EngineHost.StepSeconds(0.1f);

		Assert.Same(spot.transform, pooled.transform.parent);
		Assert.Equal(new Vector3(0, 1, 50), pooled.transform.position);
		Assert.Empty(ItemsPool.ItemsPoolList);
	}

	[Fact]
	public void TheDebugButton_DropsAMagnetBoxOnASpawnPointOfTheOldestBlock()
	{
		Scenes.BuildRun();
		Scenes.Child("Point", GameObject.Find("StartBlock"), new Vector3(0, 1, 20)).AddComponent<SpawnPoints>();
		GUITestScript gui = new GameObject("Test").AddComponent<GUITestScript>();
		gui.MagnetBox = Scenes.Child("MagnetBox", null, Vector3.zero);
		EngineHost.Step(2);

		// The debug button drops the magnet box, named "Meg", onto the spawn point of the first
		// block in ObjectsInTheScene.
		EngineHost.PressButton("Add Magnet Box");
		EngineHost.Step();

		Transform point = StageSpawner.Instance.ObjectsInTheScene[0].GetComponentInChildren<SpawnPoints>().transform;
		Assert.Equal("Meg", point.GetChild(0).name);
		Assert.Equal(point.position, point.GetChild(0).position);
	}

	[Fact]
	public void ASpecialItem_TakesItemSpotsUpToItsLimit_AndIsPickedUp()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		// Both templates sit 300 m to the side, so the runner never picks them up in place.
		GameObject box = Pickup("MagnetBox", 0, enumSpacailItem.Magnet, 300).gameObject;
		GameObject coin = Pickup("Coin", 0, enumSpacailItem.none, 300).gameObject;
		foreach (string b in new[] { "BlockA", "BlockB" })
		{
			GroupItems spot = Scenes.Child("Spot", GameObject.Find(b), new Vector3(0, 1, 15)).AddComponent<GroupItems>();
			spot.AlwaysSpawn = true;
			spot.Items.Add(coin);
		}
		// An entry with Limit 1 is added for every frequency value, so any frequency rule the
		// spawner uses finds one.
		foreach (enumFrequent f in Enum.GetValues(typeof(enumFrequent)))
			GameObject.Find("StageSpawner").GetComponent<StageSpawner>()._LevelDifficulty[0].spawnSpacailItems.Add(new clsSpacailItemsSpawn { Frequent = f, obj = box, Limit = 1 });
		EngineHost.Step();
		EngineHost.StepSeconds(0.5f);
		List<string> spots = StageSpawner.Instance.ObjectsInTheScene.ConvertAll(b => b.GetComponentInChildren<GroupItems>()?.transform.GetChild(0).name);
		// The first block has no spot. The next two spots take the magnet box and the last two
		// fall back to the coin.
		Assert.Equal(new[] { null, "MagnetBox(Clone)", "MagnetBox(Clone)", "Coin(Clone)", "Coin(Clone)" }, spots);
		Scenes.StepUntil(() => runner.isMagnet);
	}

	[Fact]
	public void ATeleporter_TakesTheRunnerAheadWithItsExtraMeters()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		// Touching the teleporter moves the runner to the endpoint at z 80. TotlMetersWithExtra
		// then reads between 507 and 509.
		Pickup("Teleporter", 10, enumSpacailItem.Teleporter).gameObject.AddComponent<Teleporter>().endpoint = Scenes.Child("End", null, new Vector3(0, 1, 80));
		EngineHost.Step();
		Scenes.StepUntil(() => runner.transform.position.z > 12);
		Assert.InRange(runner.transform.position.z, 80, 81);
		Assert.InRange(runner.TotlMetersWithExtra, 507, 509);
	}

	[Fact]
	public void Flying_PutsOutTheFlyItemsOfTheBlockGroupInPlay_UntilLanding()
	{
		// Block group 1 is saved, and every block and the fly items are put in group 1, so the fly
		// items match the group in play.
		PlayerPrefs.SetInt("getBlockId", 1);
		MyCharacterController2 runner = Scenes.BuildRun();
		BlocksList list = GameObject.Find("BlocksList").GetComponent<BlocksList>();
		list.StartUpBlocks[0].GroupNo = 1;
		list.Blocks.ForEach(b => b.GroupNo = 1);
		list.FlyItems.Add(new clsBlockList { BlocksList = Scenes.Child("FlyCoins", null, new Vector3(0, -300, 0)), GroupNo = 1 });
		Scenes.Child("Root", GameObject.Find("BlockA"), new Vector3(0, 6, 15)).AddComponent<BlockListRoot>();
		Pickup("FlyBox", 10, enumSpacailItem.FlyMode).gameObject.AddComponent<Fly>().FlyingDuration = 3;
		EngineHost.Step();
		BlockListRoot[] roots = StageSpawner.Instance.Coantiner.GetComponentsInChildren<BlockListRoot>();
		Assert.NotEmpty(roots);
		Scenes.StepUntil(() => runner.isFlying);
		EngineHost.StepSeconds(1);
		// While flying, the runner holds a height between 5.5 and 6, near the BlockListRoot placed
		// 6 up.
		Assert.InRange(runner.transform.position.y, 5.5f, 6);
		Assert.All(roots, r => Assert.True(r.FlyItems != null));
		Scenes.StepUntil(() => !runner.isFlying);
		EngineHost.Step();
		// One step after landing, every root has dropped its fly items again.
		Assert.All(roots, r => Assert.True(r.FlyItems == null));
	}

	[Fact]
	public void TheBolt_AddsItsSpeedAndSmashesWhatWouldKill()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		steering bolt = Pickup("Bolt", 6, enumSpacailItem.SpeedRun).gameObject.AddComponent<steering>();
		bolt.Speed = 15;
		GameObject barrier = Scenes.Barrier(30);
		EngineHost.Step();
		Scenes.StepUntil(() => runner.isSteer);
		float z = runner.transform.position.z;
		EngineHost.StepSeconds(1);
		// While the bolt is on, the runner covers 30 m in one second, and the barrier at z 30 is
		// smashed instead of ending the run.
		Assert.Equal(30f, runner.transform.position.z - z, 0);
		Assert.True(barrier == null);
	}

	[Fact]
	public void AJumpPad_ThrowsTheRunnerUpAtItsPower_AndStays()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		JumpBox pad = Pickup("Pad", 10, enumSpacailItem.JumpPad).gameObject.AddComponent<JumpBox>();
		pad.JumpPower = 15;
		EngineHost.Step();
		Scenes.StepUntil(() => runner.isJumpPad);
		float peak = 0;
		Scenes.StepUntil(() => { peak = Mathf.Max(peak, runner.transform.position.y); return !runner.isJumpPad; });
		// A jump power of 15 peaks between 3.5 and 3.8 m, and the pad is still there afterwards.
		Assert.InRange(peak, 3.5f, 3.8f);
		Assert.True(pad != null);
	}

	[Fact]
	public void ASample_MakesArcSpotsLayCoinsAlongAJump()
	{
		MyCharacterController2 runner = Scenes.BuildRun();
		Pickup("Sample", 6, enumSpacailItem.GetSample);
		GroupItems spot = Scenes.Child("Spot", new GameObject("Block"), new Vector3(0, 1, 50)).AddComponent<GroupItems>();
		spot.isSpawnArc = true;
		spot.Items.Add(Pickup("Coin", 0, enumSpacailItem.none, 300).gameObject);
		EngineHost.Step();
		Scenes.StepUntil(() => runner.isSampleCollected);
		// After the sample is collected, an arc spot lays 8 coins, the first at z 44, six before
		// the spot.
		StageSpawner.Instance.StartCoroutine(StageSpawner.Instance.CheckToSapwnCoins(spot.transform.parent.gameObject));
		EngineHost.StepSeconds(0.1f);
		Assert.Equal(8, spot.transform.childCount);
		Assert.Equal(new Vector3(0, 1, 44), spot.transform.GetChild(0).position);
		Scenes.StepUntil(() => runner.transform.position.z >= 44);
		// Jumping at z 44 follows the arc, and all 8 coins are collected by z 57.
		InPuts.Instance.AddAction(enumInputAction.jump);
		Scenes.StepUntil(() => runner.transform.position.z > 57);
		Assert.Equal(8, DataCenter.totalCoinsGain);
	}
}
