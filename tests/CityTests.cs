using System;
using System.IO;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static Build;

/// <summary>City traffic and pedestrians (jobs 21, 22): the objects a level scene holds for them, run frame by frame.</summary>
public class CityTests : Fresh
{
    // The log of the current test's run.
    internal static StringWriter Output;

    // Starts a fresh engine, capturing the log, with a main camera at the origin.
    internal static GameObject NewScene()
    {
        EngineHost.Reset();
        Console.SetOut(Output = new StringWriter());
        Data.IsNight = false;
        Data.PowerUp_StopAICars = false;
        var cam = Go("Main Camera");
        cam.tag = "MainCamera";
        Add<Camera>(cam);
        return cam;
    }

    internal static GameObject At(string name, GameObject parent, float x, float z, string tag = "Untagged")
    {
        var go = Go(name, parent);
        go.transform.position = new Vector3(x, 0f, z);
        go.tag = tag;
        return go;
    }

    // A traffic car as a prefab or the scene holds it: controller, both navigators, front and rear sensors.
    static GameObject TrafficCar(bool circle)
    {
        var car = Go(circle ? "CircleCar" : "TrafficCar", null, circle);
        Add<Rigidbody>(car);
        var body = At("Body", car, 0, 0, "Car_bot");
        Add<BoxCollider>(body);
        Add<CarControllerPretty>(car, c =>
        {
            c.m_WheelCollidersLeft = Add<WheelCollider>(Go("Wheel", car));
            c.deformableMeshFilters = new[] { Add<MeshFilter>(body) };
            c.Turn_light_left = Go("TurnLeft", car);
            c.Turn_light_right = Go("TurnRight", car);
        });
        Add<AITraficCarController>(car, a =>
        {
            a.FrontTriger = Add<TrigerCheck>(Go("Front", car));
            a.RearTriger = Add<TrigerCheck>(Go("Rear", car));
            a.maximumSpeedInStart = 10;
            a.AiGroupNum = 1;
        });
        Add<AIRandomNavigation>(car, n => n.enabled = !circle);
        Add<AICircleNavigation>(car);
        return car;
    }

    // A camera, the car container and a random waypoint route (spawn point W0 -> W1 -> parking W2), 160 ahead.
    static RandomSpawn TrafficScene()
    {
        NewScene();
        var prefab = TrafficCar(false);
        Add<AICarContainer>(Go("AICarContainer"), c => c.TestcarsContainer = new[] { prefab });
        var route = Go("TrafficWaypoints", null, false);
        var w0 = At("W0", route, 0, 160, "SpawnWaypoint");
        var w1 = At("W1", route, 10, 175);
        var w2 = At("W2", route, 10, 200);
        Add<BoxCollider>(w0, b => b.enabled = false);
        Add<TrigerCheck>(w0);
        Add<RandomWaypoints>(w0, w => w.way = new[] { w1.transform });
        Add<RandomWaypoints>(w1, w => { w.way = new[] { w2.transform }; w.MaxSpeedInWay = 2; });
        Add<RandomFinishWaypoint>(w2, w => { w.thisTransform = w2.transform; w.way = new Transform[0]; w.parkingPlace = true; });
        var container = Add<AIRandomTraficWaypointsContainer>(route, c => c.waypoints.AddRange(new[] { w0.transform, w1.transform, w2.transform }));
        var spawn = Add<RandomSpawn>(Go("RandomSpawn"), s =>
        {
            s.WaypointsContainers = new[] { container };
            s.Testcars = true;
            s.maxclone = 1;
            s.distanceAddClone = 200;
        });
        End();
        return spawn;
    }

    [Fact]
    public void TrafficCarSpawnsOnItsWaypointDrivesTheRouteAndParks()
    {
        var spawn = TrafficScene();
        EngineHost.RunSeconds(1f);

        var car = spawn.Clone[0];
        Assert.True(car.activeSelf);
        Assert.Equal(new Vector3(0, 2.5f, 160), car.transform.position);
        Assert.Equal(1, spawn.intclone);
        var drive = car.GetComponent<CarControllerPretty>();
        var nav = car.GetComponent<AIRandomNavigation>();
        var route = spawn.InstantiateWaypoints[0].waypoints;
        Assert.Same(route[1], nav.waypointsCont[0]);
        Assert.True(drive.SteerInput > 0.3f);   // W1 lies ahead to the right
        Assert.Equal(1f, drive.AccelInput);
        Assert.Equal(0f, drive.FootbrakeInput);

        car.transform.position = route[1].position;
        EngineHost.RunFrames(3);
        Assert.Equal(1, nav.waypointsInt);
        Assert.Equal(2, car.GetComponent<AITraficCarController>().WayMaximumSpeed);

        car.transform.position = route[2].position;
        EngineHost.RunFrames(3);
        var ai = car.GetComponent<AITraficCarController>();
        Assert.True(ai.FinishParkingAI);
        Assert.False(ai.enabled);
        Assert.Equal(1f, drive.HandbrakeInput);

        // Far from the camera the parked car is removed and its pool slot refilled, parked off-map.
        GameObject.FindWithTag("MainCamera").transform.position = new Vector3(0, 0, -400);
        EngineHost.RunFrames(6);
        Assert.True(car == null);
        Assert.Equal(0, spawn.intclone);
        Assert.NotNull(spawn.Clone[0]);
        Assert.False(spawn.Clone[0].activeSelf);
        Assert.DoesNotContain("[error]", Output.ToString());
    }

    [Fact]
    public void TrafficStopsForThePowerUpAndItsFrontSensorAndLeavesInARemovalZone()
    {
        var spawn = TrafficScene();
        Add<GameManager>(Go("GameManager"));
        End();
        EngineHost.RunSeconds(1f);
        var car = spawn.Clone[0];
        var drive = car.GetComponent<CarControllerPretty>();

        GameManager.PowerUp_StopAICars_Public();
        EngineHost.RunFrames(2);
        Assert.Equal((0f, 1f), (drive.AccelInput, drive.FootbrakeInput));
        EngineHost.RunSeconds(15.5f);
        Assert.False(Data.PowerUp_StopAICars);
        EngineHost.RunSeconds(2f);   // 40 of its physics steps without a reason to stop release the brake
        Assert.Equal((1f, 0f), (drive.AccelInput, drive.FootbrakeInput));

        var other = Add<BoxCollider>(Go("Obstacle"));
        car.GetComponent<AITraficCarController>().FrontTriger.SendMessage("OnTriggerEnter", other);
        EngineHost.RunFrames(2);
        Assert.Equal((0f, 1f), (drive.AccelInput, drive.FootbrakeInput));

        var zone = Add<AI_EnablerCar>(Go("RemovalZone"));
        End();
        zone.SendMessage("OnTriggerEnter", car.transform.Find("Body").GetComponent<Collider>());
        Assert.False(car.activeSelf);
        EngineHost.RunFrames(2);
        Assert.Equal(0, spawn.intclone);
        EngineHost.RunSeconds(1f);   // the free car is placed on the spawn point again
        Assert.True(car.activeSelf);
        Assert.Equal(1, spawn.intclone);
        Assert.DoesNotContain("[error]", Output.ToString());
    }

    [Fact]
    public void SpawnPointWithSomethingOnItIsSkipped()
    {
        var spawn = TrafficScene();
        var point = spawn.InstantiateWaypoints[0].waypoints[0];
        point.SendMessage("OnTriggerEnter", Add<BoxCollider>(Go("ParkedCar")));
        EngineHost.RunFrames(16);   // 13 physics steps: the pick and its check
        Assert.False(spawn.Clone[0].activeSelf);
        Assert.Equal(0, spawn.intclone);
        Assert.False(point.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void LoopCarFollowsItsCircleRouteFromTheWaypointItStandsOn()
    {
        NewScene();
        var loop = Go("Loop");
        var points = new[] { At("P0", loop, 0, 0), At("P1", loop, 0, 50), At("P2", loop, 50, 50), At("P3", loop, 50, 0) };
        Add<RCCAIWaypointsContainer>(loop, c => c.waypoints.AddRange(Array.ConvertAll(points, p => p.transform)));
        var car = TrafficCar(true);
        car.transform.position = points[3].transform.position;   // on the last one: the route starts again at P0
        End();
        RandomSpawn.GlobalAiWorkTimer = 1;
        EngineHost.RunFrames(10);

        var nav = car.GetComponent<AICircleNavigation>();
        var drive = car.GetComponent<CarControllerPretty>();
        Assert.False(car.GetComponent<AIRandomNavigation>().enabled);
        Assert.Equal(new[] { "P0", "P1", "P2", "P3" }, Array.ConvertAll(nav.waypointsContainerNew, t => t.name));
        Assert.True(drive.SteerInput < -0.3f);   // P0 lies to the left
        foreach (var p in points)
        {
            car.transform.position = p.transform.position;
            EngineHost.RunFrames(3);
        }
        Assert.Equal((1, 4), (nav.lap, nav.totalWaypointPassed));
        Assert.DoesNotContain("[error]", Output.ToString());
    }

    // A walker prefab: sensor, look (random material and model, animator values) and the navigation agent.
    static GameObject Walker(string name)
    {
        var ped = Go(name, null, false);
        ped.tag = "Pedestrian";
        Add<BoxCollider>(ped);
        var mesh = Go("Mesh", ped);
        Add<MeshRenderer>(mesh);
        var joint = At("Root_jnt", ped, 0, 0);
        Add<CharacterRandomTexture>(ped, c =>
        {
            c.mash = mesh;
            c.material = new[] { Asset<Material>("Coat"), Asset<Material>("Dress") };
            c.AllRoot_jnt = new[] { joint.transform };
        });
        return ped;
    }

    static PedestrianRandomSpawn PedestrianScene()
    {
        NewScene();
        var prefab = Walker("Pedestrian");
        Add<NavMeshAgent>(prefab);
        Add<navMove>(prefab);
        Add<PedestrianCityMoveRaycast>(prefab, p => p.TrigerCheck = Add<TrigerCheck>(Go("Sensor", prefab)));
        Add<RandomCharacterChangeForSynty>(prefab, r =>
        {
            r.DefaultModels = Go("Default", prefab);
            r.Models = new[] { Go("ModelA", prefab, false), Go("ModelB", prefab, false) };
        });
        Add<Animator>(prefab);
        Add<MoveAnimation>(prefab, m => m.Animation_int = 3);
        var spawner = Go("Pedestrians");
        var path = Go("Path", spawner);
        var points = new Transform[6];
        for (var i = 0; i < 6; i++)
            points[i] = At("W" + i, path, i * 5, 160).transform;
        Add<PathManager>(path, p => p.waypoints = points);
        var spawn = Add<PedestrianRandomSpawn>(spawner, s =>
        {
            s.prefab = prefab;
            s.maxclone = 2;
            s.distanceAddClone = 200;
            s.distanceDestroy = 250;
        });
        Add<Trigger_Ped>(Go("PlayerCar"), t => t.Pedestrian = Walker("Ragdoll"));
        End();
        return spawn;
    }

    [Fact]
    public void PedestriansWalkTheirPathStopForCarsAndFallWhenHit()
    {
        var spawn = PedestrianScene();
        EngineHost.RunSeconds(0.5f);

        Assert.Equal(2, spawn.clone);
        var ped = spawn.Clone[1];
        Assert.True(ped.activeSelf);
        Assert.Equal(160f, ped.transform.position.z);
        Assert.Contains(ped.GetComponent<CharacterRandomTexture>().Argumentpub, new[] { 0, 1 });
        Assert.False(ped.transform.Find("Default").gameObject.activeSelf);
        Assert.True(ped.transform.Find("ModelA").gameObject.activeSelf ^ ped.transform.Find("ModelB").gameObject.activeSelf);
        Assert.Equal(3, ped.GetComponent<Animator>().GetInteger("Animation_int"));
        var agent = ped.GetComponent<NavMeshAgent>();
        Assert.Equal(2f, agent.speed);

        var car = GameObject.Find("PlayerCar");
        var bot = At("Bot", null, 0, 150, "Car_bot");
        ped.transform.Find("Sensor").SendMessage("OnTriggerEnter", Add<BoxCollider>(bot));
        EngineHost.RunFrames(2);
        Assert.Equal((0f, "StopCollider"), (agent.speed, ped.tag));
        ped.transform.Find("Sensor").SendMessage("OnTriggerExit", bot.GetComponent<Collider>());
        EngineHost.RunFrames(2);
        Assert.Equal((2f, "Pedestrian"), (agent.speed, ped.tag));

        Data.GameOver = false;
        car.SendMessage("OnTriggerEnter", ped.GetComponent<Collider>());
        Assert.False(ped.activeSelf);
        Assert.True(Data.GameOver);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalPedestrianHit"));
        var body = (CharacterRandomTexture)Array.Find(Resources.FindObjectsOfTypeAll(typeof(CharacterRandomTexture)), c => c.name == "Ragdoll(Clone)");
        Assert.True(body.Destroy_ped);
        Assert.Equal(ped.transform.Find("Root_jnt").position, body.transform.position);
        Assert.Equal(ped.GetComponent<CharacterRandomTexture>().material[ped.GetComponent<CharacterRandomTexture>().Argumentpub].name, body.mash.GetComponent<Renderer>().sharedMaterial.name);

        // Far from the camera the other walker goes back to the pool.
        GameObject.FindWithTag("MainCamera").transform.position = new Vector3(0, 0, -400);
        EngineHost.RunFrames(4);
        Assert.False(spawn.Clone[0].activeSelf);
        Assert.Equal(1, spawn.clone);   // 2 - 1: the hit walker was not the spawner's to count
        Assert.DoesNotContain("[error]", Output.ToString());
    }
}
