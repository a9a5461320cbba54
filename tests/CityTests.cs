using System;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static LevelTests;

/// <summary>The level's city (traffic, walkers: jobs 21, 22), its game mode objects and its crates, entered from the menu.</summary>
public class CityTests : Fresh
{
    [Fact]
    public void TrafficSpawnsDrivesItsRouteParksAndStopsForThePowerUp()
    {
        Play();
        var spawn = Go("RandomSpawn").GetComponent<RandomSpawn>();
        var car = spawn.Clone[0];
        var drive = car.GetComponent<CarControllerPretty>();
        var ai = car.GetComponent<AITraficCarController>();
        Assert.Equal(new Vector3(10, 2.5f, 160), car.transform.position);   // on its spawn waypoint, 170 from the camera
        Assert.Equal((1f, true), (drive.AccelInput, drive.SteerInput > 0.3f));   // the next waypoint lies ahead to the right
        var route = spawn.InstantiateWaypoints[0].waypoints;
        car.transform.position = route[1].position;
        EngineHost.RunFrames(3);
        Assert.Equal(2, ai.WayMaximumSpeed);
        // Its ten-slot route is drawn again from W10: W10's limit holds, then the finish's where it parks (no loop navigator).
        for (var i = 2; i <= 10; i++)
        {
            car.transform.position = route[i].position;
            EngineHost.RunFrames(3);
        }
        Assert.Equal(3, ai.WayMaximumSpeed);
        car.transform.position = route[11].position;
        EngineHost.RunFrames(3);
        Assert.True(ai.FinishParkingAI && drive.HandbrakeInput == 1f);
        Assert.Equal(1, ai.WayMaximumSpeed);

        // The loop car drives its loop, brakes for the stop-traffic power-up and leaves in the removal zone.
        var loop = Go("LoopCar");
        var nav = loop.GetComponent<AICircleNavigation>();
        foreach (var p in new[] { "P0", "P1", "P2", "P3" })
        {
            loop.transform.position = Go(p).transform.position;
            EngineHost.RunFrames(3);
        }
        Assert.Equal((1, 4), (nav.lap, nav.totalWaypointPassed));
        // Two cars in a waypoint's zone: it brakes until both have left.
        var bodies = new[] { car.transform.Find("Body").GetComponent<Collider>(), loop.transform.Find("Body").GetComponent<Collider>() };
        foreach (var body in bodies)
            route[5].SendMessage("OnTriggerEnter", body);
        route[5].SendMessage("OnTriggerExit", bodies[0]);
        Assert.True(route[5].GetComponent<RandomWaypoints>().brakeZone);
        GameManager.PowerUp_StopAICars_Public();
        EngineHost.RunFrames(2);
        Assert.Equal((0f, 1f), (loop.GetComponent<CarControllerPretty>().AccelInput, loop.GetComponent<CarControllerPretty>().FootbrakeInput));
        Go("TrafficRemovalZone").SendMessage("OnTriggerEnter", loop.transform.Find("Body").GetComponent<Collider>());
        Assert.False(loop.activeSelf);

        // Disabled and enabled again, the spawner keeps its pool and its route copy.
        var copy = spawn.InstantiateWaypoints[0];
        spawn.enabled = false;
        spawn.enabled = true;
        Assert.True(spawn.Clone[0] == car && spawn.InstantiateWaypoints[0] == copy);

        // The car leaves; the camera drives off just as the spawn point is picked: the spawner waits.
        car.transform.position = new Vector3(0, 0, -1000);
        var point = copy.waypoints[0].GetComponent<BoxCollider>();
        for (var n = 0; n < 60 && !point.enabled; n++)
            EngineHost.RunFrames(1);
        Go("PlayerCar").transform.position = Go("Main Camera").transform.position = new Vector3(0, 0, -300);
        Assert.DoesNotContain("RandomSpawn.FixedUpdate", Log(() => EngineHost.RunFrames(3)));
    }

    [Fact]
    public void WalkersWalkTheirPathStopForTheCarAndFallWhenHit()
    {
        Play();
        var walkers = Go("Pedestrians").GetComponent<PedestrianRandomSpawn>();
        var ped = walkers.Clone[1];
        var agent = ped.GetComponent<NavMeshAgent>();
        Assert.Equal((true, 170f, 2f), (ped.activeSelf, ped.transform.position.z, agent.speed));
        Assert.True(ped.transform.Find("Model_A").gameObject.activeSelf ^ ped.transform.Find("Model_B").gameObject.activeSelf);
        Assert.Equal(3, ped.GetComponent<Animator>().GetInteger("Animation_int"));

        var car = Go("PlayerCar");
        car.transform.position = ped.transform.position - new Vector3(0, 0, 5);
        ped.transform.Find("Sensor").SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        EngineHost.RunFrames(2);
        Assert.Equal((0f, "StopCollider"), (agent.speed, ped.tag));

        car.SendMessage("OnTriggerEnter", ped.GetComponent<Collider>());
        Assert.False(ped.activeSelf);
        Assert.True(Data.GameOver);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalPedestrianHit"));
        Assert.Equal(ped.transform.Find("Root_jnt").position, Go("PedestrianRagdoll(Clone)").transform.position);

        // A pole the car knocked over fells the other walker too.
        Enter("PlayerCar", "Pole");
        var other = walkers.Clone[0];
        Go("Pole").SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
        Assert.Equal((false, 2), (other.activeSelf, PlayerPrefs.GetInt("TotalPedestrianHit")));

        // A bus at the stop (yaw 330) lets walkers out on its right; the city's walkers stay.
        walkers.SpawnForBus(Go("BusStop").transform);
        Assert.Equal(new Vector3(-16, 0.15f, 119), walkers.PedestrianForBus[0].transform.position);
        EngineHost.RunFrames(2);
        Assert.True(ped != null && other != null);
    }

    [Fact]
    public void TheSavedGameModePicksItsObjectInTheLevel()
    {
        // No mode saved yet: the switcher's Awake fails, as in the first commit, and no mode object is shown.
        Assert.Contains("at GameModeSwitcher.Awake", Log(() => Play()));
        Assert.Null(Go("GameMode_1"));

        Game.Start();
        foreach (var tap in new[] { "OptionsButton", "OptionsPageNext", "OptionsPageNext", "GameMode_3", "OptionsBackButton", "MissionSelectButton" })
            Game.Tap(tap);
        Game.Tap("Play", 1);
        Assert.Equal(new[] { false, false, true, false, false }, Array.ConvertAll(new[] { 1, 2, 3, 4, 5 }, i => Go("GameMode_" + i) != null));
    }

    [Fact]
    public void ALevelHoldsTheCratesItPromisesAndAllAreSavedWhenFound()
    {
        Game.Start();
        PlayerPrefs.SetString("Unlocked_1", "0000/0000/0000/0000/0000/");   // a save with season 1 open
        Game.Tap("MissionSelectButton");
        Game.Tap("Level 5");
        Game.Tap("Play", 1);
        Assert.Null(Go("Crate_5"));
        for (var i = 1; i <= 4; i++)
            Enter("Crate_" + i, "PlayerCar");
        Go("PlayerCar").transform.position = new Vector3(0, 0, 300);
        Enter("Finish", "PlayerCar");
        Assert.Equal("1234", string.Concat(Array.ConvertAll(new[] { 1, 2, 3, 4 }, i => LevelManager_Functions.Get_LootBoxData_forPlayerPrefs(1, 5, i))));
    }
}
