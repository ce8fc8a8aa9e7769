/*
 * Drives the game scene through the GameTest helpers and asserts on what results. Each section
 * picks a quest with Quest, then acts on the scene by touching objects, setting health, moving the
 * player or holding a key, and advances time with Run. It then checks visibility, component flags,
 * printed log lines and quest counters. Several tests call Quest more than once, so later
 * assertions follow the newest call. Run spans often end just past a round number, such as 4.1 or
 * 2.1, so each check lands after a timed change rather than on its edge.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What the player meets in the game scene: triggers, hazards, wrecks, spawners, companions and small behaviours.</summary>
public class WorldTests : GameTest
{
    [Fact]
    public void CheckpointCountsOnceAndEatingAFishGivesACount()
    {
        Quest(0);
        Assert.True(Touch("PlayerBody", "Ring0_0"));
        // Touch reports whether the contact had an effect, so the second touch of the same ring
        // returning false shows a quest 0 ring counts only once.
        Assert.False(Touch("PlayerBody", "Ring0_0"));
        Assert.Equal(1, Q.checkPoints);
        Assert.Equal("1 - 2", TextOf("TargetText"));
        Assert.False(Get<Collider>("Ring0_0").enabled);

        Quest(1);
        string eating = Printed(() => Touch("PlayerBody", "Fish1_0"));
        // Printed captures log output, so the eat animation is checked by its message text rather
        // than through the Animator.
        Assert.Contains("Player animator: plays Eat", eating);
        Assert.Same(Find("FoodInMouth").transform, Find("Fish1_0").transform.parent);
        Assert.True(Shown("OtherCam") && Shown("BloodEffect"));
        Assert.False(Shown("MainCam"));
        // At 4.1 seconds the eat sequence is expected to be over: the fish is gone, the count is 1
        // and the main camera is back.
        Run(4.1f);
        Assert.False(Find("Fish1_0"));
        Assert.Equal(1, Q.eatCount);
        Assert.True(Shown("MainCam"));
        Assert.False(Shown("OtherCam"));
        Assert.Equal("1 - 2", TextOf("EatsText"));
    }

    [Fact]
    public void CheckpointsOnQuestFifteenHideAndReArm()
    {
        Quest(15);
        Touch("PlayerBody", "Ring15_0");
        Assert.False(Shown("Ring15_0"));
        Run(2);
        Touch("PlayerBody", "Ring15_1");
        // The first ring was touched about 4.1 seconds earlier, after Run(2) and Run(2.1). It
        // should be shown again with its collider enabled.
        Run(2.1f);
        Assert.True(Shown("Ring15_0") && Get<Collider>("Ring15_0").enabled);
        Touch("PlayerBody", "Ring15_0");
        // Three checkpoints means Ring15_0 counted twice, once before hiding and once after
        // re-arming, unlike the quest 0 ring.
        Assert.Equal(3, Q.checkPoints);
    }

    [Fact]
    public void FriendsAreRecruitedOnceAndTheDolphinIsFreed()
    {
        Quest(6);
        Touch("PlayerBody", "Friend6_0");
        Touch("PlayerBody", "Friend6_0");
        // Two touches give a single checkpoint, so a friend is recruited only once.
        Assert.Equal(1, Q.checkPoints);
        Assert.True(Get<FollowPlayer>("Friend6_0").enabled);
        Assert.False(Shown("Friend6_0Marker"));

        Quest(12);
        Touch("PlayerBody", "Dolphin12");
        PatrollingAiC dolphin = Get<PatrollingAiC>("Dolphin12");
        Assert.True(dolphin.enabled);
        // Freeing the dolphin enables its patrol with a moveDuration of 25.
        Assert.Equal(25f, dolphin.moveDuration);
        Assert.False(Shown("Net12"));
        Run(4);
        // Either panel is accepted, since the test does not fix which one appears once the quest
        // ends.
        Assert.True(Shown("RateUsPanel") || Shown("SuccessPanel"));
    }

    [Fact]
    public void CrossingTheWaterLineSwapsEffectsAndRemovesThenBringsBackEnemies()
    {
        Quest(2);
        Run(60);
        // After 60 seconds underwater the spawner holds three children.
        Assert.Equal(3, Find("Spawner").transform.childCount);
        Find("Player").transform.position = new Vector3(0, 20, 0);
        // One short step at y = 20 is enough for the water line check to swap effects and clear
        // every spawned child.
        Run(0.04f);
        Assert.False(Shown("UnderWaterEffect"));
        Assert.True(Shown("OutWaterEffect"));
        Assert.Equal(0, Find("Spawner").transform.childCount);

        Find("Player").transform.position = Vector3.zero;
        Run(15.1f);
        Assert.True(Shown("UnderWaterEffect"));
        Assert.False(Shown("OutWaterEffect"));
        // After 15.1 seconds back at the origin, one enemy has returned.
        Assert.Equal(1, Find("Spawner").transform.childCount);
    }

    [Fact]
    public void HazardsKillWithKnockBackOrCountOnQuestNineteen()
    {
        Quest(2);
        Vector3 before = Find("Player").transform.position;
        Touch("Player", "Jellyfish");
        Assert.True(Shown("StingEffect"));
        Assert.False(PlayerStatus.dead);
        Run(2.1f);
        Assert.False(Shown("StingEffect"));
        Assert.True(PlayerStatus.dead);
        Assert.True(Shown("RevivePanel"));
        // The player's position differs from before the sting, which shows the knock-back.
        Assert.NotEqual(before, Find("Player").transform.position);

        Quest(19);
        Touch("Player", "Mine19_0");
        // On quest 19 a mine adds a checkpoint instead of killing the player, and its blast is
        // shown until the mine is removed.
        Assert.Equal(1, Q.checkPoints);
        Assert.False(PlayerStatus.dead);
        Assert.True(Shown("Blast19_0"));
        Run(1.1f);
        Assert.False(Find("Mine19_0"));
    }

    [Fact]
    public void WreckingTheMarkedBuildingFreesTheFollowerAndCompletesQuestThree()
    {
        Quest(3);
        VehicleHealth building = Get<VehicleHealth>("Building3_0");
        building.Health = 0;
        building.CheckHealth();
        // CheckHealth is called a second time to show a wrecked building counts once: one
        // destroyed object and a score of 200.
        building.CheckHealth();
        Assert.Equal(1, Q.objectDestroyed);
        Assert.Equal(200, Q.currentScore);
        Assert.True(Get<FollowPlayer>("Follower3").enabled && Get<CharacterController>("Follower3").enabled);
        Assert.True(Get<Animator>("Building3_0").enabled);
        Assert.False(Get<Collider>("Building3_0").enabled);
        Run(4);
        Assert.False(Find("Building3_0Target"));
        Assert.True(Shown("RateUsPanel"));
    }

    [Fact]
    public void WreckedVehiclesCountBurnAndLeave()
    {
        Quest(24);
        Get<VehicleHealth>("Building24_1").Health = 0;
        Get<VehicleHealth>("Building24_1").CheckHealth();
        // A null parent means wrecking Building24_1 detached Follower24 from it.
        Assert.Null(Find("Follower24").transform.parent);
        Assert.Equal(1, Q.objectDestroyed);

        Quest(11);
        VehicleHealth car = Get<VehicleHealth>("Vehicle11");
        car.Health = 0;
        // The method group is passed straight to Printed, so the camera shake is read from the log
        // written during the call.
        Assert.Contains("MainCam shakes", Printed(car.CheckHealth));
        Assert.Equal(1, Q.objectDestroyed);
        Assert.Equal(100, Q.currentScore);
        Run(0.1f);
        Assert.True(Shown("Vehicle11Fire"));
        Assert.False(Find("Rider11"));
        Run(2.5f);
        // By about 2.6 seconds the wreck's Rigidbody is no longer kinematic, and by about 5.7
        // seconds the vehicle is gone.
        Assert.False(Get<Rigidbody>("Vehicle11").isKinematic);
        Run(3.1f);
        Assert.False(Find("Vehicle11"));

        Quest(16);
        car = Get<VehicleHealth>("Boat16");
        car.Health = 0;
        Assert.Contains("Boat16 explodes", Printed(car.CheckHealth));
        Run(0.1f);
        Assert.False(Find("Boat16"));

        Quest(18);
        // Jet_Ski18_0 is checked at its starting health and does not count. Jet_Ski18_1 at -5
        // does, which gives a total of 1.
        Get<VehicleHealth>("Jet_Ski18_0").CheckHealth();
        Get<VehicleHealth>("Jet_Ski18_1").Health = -5;
        Get<VehicleHealth>("Jet_Ski18_1").CheckHealth();
        Assert.Equal(1, Q.objectDestroyed);
    }

    [Fact]
    public void SpawnersStopAtTheSharedLimitAndPlaceEnemiesOnTheGround()
    {
        Quest(20);
        // Replacing the spawner's enemy list with the insect prefab lets the test follow a single
        // spawned child and its collider.
        Find("Spawner").GetComponent<spawnEnemy>().enemy = new[] { Find("InsectPrefab") };
        Run(4);
        Assert.True(Shown("Eel0"));
        Assert.False(Shown("Eel1"));
        Run(9.7f);
        Assert.True(Shown("Eel1"));
        // At about 13.7 seconds Eel1 is shown but the spawner has no child yet. One child with
        // exactly one enabled CapsuleCollider appears 0.2 seconds later.
        Assert.Equal(0, Find("Spawner").transform.childCount);
        Run(0.2f);
        Assert.True(Find("Spawner").GetComponentsInChildren<CapsuleCollider>().Single().enabled);
        Run(60);
        Assert.Equal(3, Find("Spawner").transform.childCount);
        // After a further 60 seconds the count stays at three and the shared static stopEnemy flag
        // is set.
        Assert.True(spawnEnemy.stopEnemy);

        GameObject[] landed = GameObject.FindGameObjectsWithTag("Enemy").Where(e => e.name == "SharkPrefab(Clone)").ToArray();
        Assert.Equal(5, landed.Length);
        // All five landed sharks sit at y = -0.5, compared to three decimal places.
        Assert.All(landed, e => Assert.Equal(-0.5f, e.transform.position.y, 3));
        Vector3 player = Find("Player").transform.position;
        Assert.Contains(landed, e => e.transform.position.x < player.x);
        // At least one shark lies below the player's x and one below its z, so they are not all
        // placed on one side.
        Assert.Contains(landed, e => e.transform.position.z < player.z);

        Assert.Equal(4, Enumerable.Range(0, 4).Count(k => Shown("Eel" + k)));
        // Four of Eel0 to Eel3 are shown, but only three of Ray0 to Ray3.
        Assert.Equal(3, Enumerable.Range(0, 4).Count(k => Shown("Ray" + k)));
    }

    [Fact]
    public void CompanionsFollowTheirMasterAndStopNearIt()
    {
        Quest(5);
        Run(0.1f);
        Transform friend = Find("Friend2").transform;
        Find("Player").transform.position = friend.position + new Vector3(10, 0, 0);
        string moving = Printed(() => Run(6));
        Assert.Contains("Friend2 animation: plays Swim", moving);
        // Starting 10 units away, the friend ends within 1 unit after 6 seconds, swimming first
        // and then idling.
        Assert.InRange((Find("Player").transform.position - friend.position).magnitude, 0, 1);
        Assert.Contains("Friend2 animation: plays Idle", moving);

        GlobalConditionC.freezeAll = true;
        Vector3 frozen = friend.position;
        Find("Player").transform.position += new Vector3(10, 0, 0);
        Run(1);
        // freezeAll is static, so it is cleared before the assertion. A failing check then cannot
        // leave every later test frozen.
        GlobalConditionC.freezeAll = false;
        Assert.Equal(frozen, friend.position);

        Quest(6);
        FollowPlayer mecanim = Get<FollowPlayer>("Friend6_1");
        // With useMecanim set, movement is checked through the Animator's run bool rather than
        // through printed animation names.
        mecanim.useMecanim = true;
        Touch("PlayerBody", "Friend6_1");
        Run(0.1f);
        Find("Player").transform.position = mecanim.transform.position + new Vector3(10, 0, 0);
        Run(0.1f);
        Assert.True(Get<Animator>("Friend6_1").GetBool("run"));
        Run(6);
        Assert.False(Get<Animator>("Friend6_1").GetBool("run"));
    }

    [Fact]
    public void SmallBehavioursDoTheirOneThing()
    {
        Quest(11);
        float z = Find("Bullet").transform.position.z;
        Run(0.02f);
        // The bullet advances 0.1 on z in a 0.02 second step, which is 5 units per second.
        Assert.Equal(z + 0.1f, Find("Bullet").transform.position.z, 3);
        Touch("Bullet", "Cube");
        Run(0.02f);
        Assert.False(Find("Bullet") || Find("Cube"));

        Touch("Torch", "Barrel");
        // A second torch touch has no effect, so the barrel catches fire only once.
        Assert.False(Touch("Torch", "Barrel"));
        Assert.NotNull(GameObject.Find("FirePrefab(Clone)"));

        Assert.Contains("Food animation: plays Kang|IdleB", Printed(() => Touch("Food", "Player")));
        Assert.Contains("SoundManager sound: Wood", Printed(() => SoundManager.ins.PlaySound("Boat16")));
        Assert.Contains("SoundManager sound: Tree", Printed(() => SoundManager.ins.PlaySound("tree")));
        Assert.Contains("SoundManager sound: BuildingHit", Printed(() => SoundManager.ins.PlaySound("Building3_0")));
        Vector3 look = Find("LookCam").transform.rotation * Vector3.forward;
        // The LookCam's forward vector matches the direction to the player to within 0.01, so the
        // camera faces the player.
        Assert.True(Vector3.Distance((Find("Player").transform.position - Find("LookCam").transform.position).normalized, look) < 0.01f);
        Assert.Same(Find("Master").transform, Get<GameController>("GameController").Master);

        Transform car = Find("Vehicle11").transform;
        Run(4.5f);
        // At 4.5 seconds the car's x equals WayPoint11_1's x and its z lies between 15 and 20.
        Assert.Equal(Find("WayPoint11_1").transform.position.x, car.position.x);
        Assert.InRange(car.position.z, 15, 20);
        Run(6);
        Vector3 end = car.position;
        Run(1);
        // The car does not move over a further second and sits within 0.2 of WayPoint11_2, so it
        // stops at the last waypoint.
        Assert.Equal(end, car.position);
        Assert.True(Vector3.Distance(Find("WayPoint11_2").transform.position, end) < 0.2f);

        Animator shark = Get<Animator>("Hammerhead");
        Engine.Held.Add(KeyCode.Alpha3);
        Run(0.02f);
        // Alpha3 is held for one 0.02 second step only, and clearing Held keeps the key from
        // staying down for the rest of the run.
        Engine.Held.Clear();
        Assert.True(shark.GetBool("turnright"));
        Run(1.5f);
        Assert.False(shark.GetBool("turnright"));
        // After 1.5 seconds the turn has ended and the shark is swimming again.
        Assert.True(shark.GetBool("swim"));
    }
}
