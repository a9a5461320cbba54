// Part of the start, not of the game: the city a level scene holds along its road (+z, the car at the origin):
// traffic, walkers, props, level of detail, the game mode objects and the low-quality detail.
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using VLB;
using static Build;

public static partial class Scenes
{
    static void City(GameObject car, GameObject hud)
    {
        // Traffic (job 21): the pool's prefab, a random route copied by the spawner, a loop car, a removal zone.
        // The route: W0 spawns, W1..W10 lead up the road (W1 limit 2, W10 limit 3), W11 is a parking place.
        Add<AICarContainer>(Go("AICarContainer"), c => c.TestcarsContainer = new[] { TrafficCar("TrafficCar", false) });
        // The route root is created with active false, so End leaves it inactive. Its waypoints
        // and both containers stay asleep, and the spawner reaches them only through the container
        // reference handed to it below.
        var route = Go("TrafficWaypoints", null, false);
        var points = new Transform[12];
        for (var i = 0; i < points.Length; i++)
            points[i] = At("W" + i, route, i == 0 ? 10 : 20, i == 0 ? 160 : 172.5f + 2.5f * i).transform;
        var w0 = points[0].gameObject;
        var w11 = points[11].gameObject;
        w0.tag = "SpawnWaypoint";
        Add<BoxCollider>(w0, b => b.enabled = false);
        Add<TrigerCheck>(w0);
        // Each waypoint from W0 to W10 links only to the next one, so the random route is one
        // chain ending at W11. The lambda reads the shared loop variable i, which is correct only
        // because Add runs init at once, before i moves on.
        for (var i = 0; i < 11; i++)
            Add<RandomWaypoints>(points[i].gameObject, w => { w.way = new[] { points[i + 1] }; w.MaxSpeedInWay = i == 1 ? 2 : i == 10 ? 3 : 1; });
        // W11 ends the chain with an empty way array and marks a parking place. thisTransform is
        // set by hand here, and the earlier waypoints do not set it.
        Add<RandomFinishWaypoint>(w11, w => { w.thisTransform = w11.transform; w.way = new Transform[0]; w.parkingPlace = true; });
        // Both containers get the same twelve points in the same order. Only the random container
        // is handed to the spawner.
        Add<AITraficWaypointsContainer>(route, c => c.waypoints.AddRange(points));
        var container = Add<AIRandomTraficWaypointsContainer>(route, c => c.waypoints.AddRange(points));
        Add<RandomSpawn>(Go("RandomSpawn"), s =>
        {
            // The spawner uses only this one container. With maxclone 1, at most one clone is
            // asked for at a time, using the 200 distance that distanceAddClone sets.
            s.WaypointsContainers = new[] { container };
            s.Testcars = true;
            s.maxclone = 1;
            s.distanceAddClone = 200;
        });
        var loop = Go("LoopRoute");
        // The loop is a 50 by 50 square with corners at (40,20), (40,70), (90,70) and (90,20),
        // listed in driving order.
        var loopPoints = new[] { At("P0", loop, 40, 20), At("P1", loop, 40, 70), At("P2", loop, 90, 70), At("P3", loop, 90, 20) };
        Add<RCCAIWaypointsContainer>(loop, c => c.waypoints.AddRange(System.Array.ConvertAll(loopPoints, p => p.transform)));
        // The loop car is an active root, so End wakes it. It is placed on P3, the last corner, so
        // its next point wraps round to P0.
        TrafficCar("LoopCar", true).transform.position = loopPoints[3].transform.position;
        // The removal zone at z 210 lies just past W11 at z 200, where the random route ends.
        var zone = At("TrafficRemovalZone", null, 20, 210);
        Add<BoxCollider>(zone);
        Add<AI_EnablerCar>(zone);

        // The train and its crossing at 250 (job 23); its path is the first one the train finds.
        var path = Go("TrainPath");
        // The train path crosses the road at z 250, running from x -300 to x 300.
        Add<PathManager>(path, p => p.waypoints = new[] { At("TrainPath_Start", path, -300, 250).transform, At("TrainPath_End", path, 300, 250).transform });
        var trains = new GameObject[3];
        for (var i = 0; i < 3; i++)
        {
            // Only Train_1 is an active root. Train_2 and Train_3 stay asleep after End, placed 20
            // and 40 units behind it at x -120 and x -140.
            trains[i] = Go("Train_" + (i + 1), null, i == 0);
            trains[i].transform.position = new Vector3(-100 - 20 * i, 0, 250);
            Add<splineMove>(trains[i]);
        }
        // The two models are children of Train_1, so only the first train carries model choices.
        Add<RandomTrain_model>(trains[0], t => t.trains = new[] { Go("Model_A", trains[0]), Go("Model_B", trains[0]) });
        // timeAdd lines up with trains by index: Train_1 gets 0, Train_2 gets 20 and Train_3 gets
        // 40.
        Add<OnActiveTrain>(Go("Train"), t => { t.trains = trains; t.timeAdd = new[] { 0, 20, 40 }; t.TrainClip = Asset<AudioClip>("Train"); });
        var barrier = At("Barrier", null, 8, 250);
        // The barrier stands at x 8 beside the crossing. Its arm, stop collider, two crossing
        // lights and two red lamps are all children, so they move with it.
        Add<Trai_Barrier>(barrier, b =>
        {
            b.Barrier_Pole = new[] { Go("Arm", barrier) };
            b.StopColliders = new Collider[] { Add<BoxCollider>(Go("Barrier_Stop", barrier)) };
            b.Barrier_CrossingLight = new[] { Go("CrossingLight_1", barrier), Go("CrossingLight_2", barrier) };
            b.CrossingLight_red = new[] { Go("Red_1", barrier), Go("Red_2", barrier) };
            b.BarrierTransform = barrier.transform;
            b.Trai_BarrierClip = Asset<AudioClip>("Crossing");
        });
        var station = Go("StationTrains");
        // Both station trains start inactive under an active root. activeRun is set so the script
        // itself decides when they show.
        Add<TrainSetActive>(station, t => { t.trains = new[] { Go("StationTrain_1", station, false), Go("StationTrain_2", station, false) }; t.activeRun = true; });

        // Walkers (job 22): the pool's prefab (sensor, random look, animator values, agent), their path at 170 and a bus stop.
        var walker = Go("Pedestrian", null, false);
        walker.tag = "Pedestrian";
        Add<BoxCollider>(walker);
        Add<NavMeshAgent>(walker);
        Add<navMove>(walker);
        // The sensor is a child object with its own TrigerCheck. That component is assigned to the
        // walker's raycast mover, not found at run time.
        Add<PedestrianCityMoveRaycast>(walker, p => p.TrigerCheck = Add<TrigerCheck>(Go("Sensor", walker)));
        Add<CharacterRandomTexture>(walker, c =>
        {
            c.mash = Renderer("Mesh", walker).gameObject;
            c.material = new[] { Asset<Material>("Walker") };
            c.AllRoot_jnt = new[] { Go("Root_jnt", walker).transform };
        });
        Add<RandomCharacterChangeForSynty>(walker, r =>
        {
            r.DefaultModels = Go("Default", walker);
            r.Models = new[] { Go("Model_A", walker, false), Go("Model_B", walker, false) };
        });
        Add<Animator>(walker);
        // The walker's animator state is handed over as the integer 3.
        Add<MoveAnimation>(walker, m => m.Animation_int = 3);
        var walkers = Go("Pedestrians");
        var walkPath = Go("Path", walkers);
        var walkPoints = new Transform[6];
        for (var i = 0; i < 6; i++)
            walkPoints[i] = At("WalkPoint_" + i, walkPath, -10 + 5 * i, 170).transform;
        Add<PathManager>(walkPath, p => p.waypoints = walkPoints);
        Add<PedestrianRandomSpawn>(walkers, s =>
        {
            // The spawner clones the asleep walker template. It destroys clones beyond 250, a
            // farther limit than its 200 add distance, which sets a band between adding and
            // removing.
            s.prefab = walker;
            s.maxclone = 2;
            s.distanceAddClone = 200;
            s.distanceDestroy = 250;
        });
        At("BusStop", null, -20, 120).transform.eulerAngles = new Vector3(0, 330, 0);   // where a bus lets walkers out

        // Props (job 23): a crossing at 50 with a pole that can be knocked down, a hydrant, a lamp, parked cars, a toll gate.
        var crossing = At("TrafficLights", null, 0, 50);
        // Two light heads share the crossing at z 50. The knock-down pole hangs only under Head_1.
        var head = Head("Head_1", crossing);
        Head("Head_2", crossing);
        var pole = Go("Pole", head.gameObject);
        Add<BoxCollider>(pole);
        Add<Light_onContact>(pole, l =>
        {
            // The point light, the two pole models, the bulb and the sparks are all children of
            // the pole. Whatever hides or moves the pole takes them along.
            l.Point_light = Go("PointLight", pole);
            l.trafic_light_01 = Go("Pole_01", pole);
            l.trafic_light_02 = Go("Pole_02", pole);
            l.lightOn = new[] { Go("Bulb", pole) };
            l.electro = Add<ParticleSystem>(Go("Sparks", pole));
        });
        Add<TraficLightControl>(crossing);
        var hydrant = At("Hydrant", null, -8, 60);
        Add<BoxCollider>(hydrant);
        Add<WaterHydrant_onContact>(hydrant, w => w.HydrantWater = Go("HydrantWater", hydrant));
        var lamp = At("StreetLamp", null, 6, 30);
        // The beam is a child of the lamp root. The lamp's controller sits on the root, not on the
        // beam.
        Add<VolumetricLightBeam>(Go("Beam", lamp));
        Add<Point_light_Controller>(lamp);
        // Both parked cars sit at x 8, one near at z 40 and one far at z 280. The far one gives
        // the level-of-detail scripts a distant car.
        ParkedCar("ParkedCar", 40);
        ParkedCar("ParkedCar_Far", 280);
        var booth = At("TollBooth", null, 0, 130);
        Add<Ticket_Booth_Open>(booth, t =>
        {
            // The toll sensor, the gate pole and the stop collider are children of the booth at z
            // 130.
            t.TrigerCheck = Add<TrigerCheck>(Go("TollSensor", booth));
            t.Pole = Go("TollGate", booth);
            t.StopCollider = Add<BoxCollider>(Go("TollStop", booth));
        });
        var alarm = At("MissionCar", null, -8, 90);
        Add<AlarmMision>(alarm, a => { a.LeftAlarm = Go("LeftAlarm", alarm); a.RightAlarm = Go("RightAlarm", alarm); });

        // Movers and triggers beside the road.
        var slide = At("SlideTrigger", null, -20, 80);
        Add<BoxCollider>(slide);
        // This trigger is both where the trigger component lives and what the sliding gate reads,
        // so the gate moves when this collider is entered.
        var trigger = Add<ST_TriggerCheck>(slide);
        Add<ST_MoveBetween2Point>(At("SlidingGate", null, -25, 80), m =>
        {
            // Gate_A sits on the gate's own start spot at x -25. Gate_B is 10 units further out at
            // x -35, so the gate slides along x.
            m.Point1 = At("Gate_A", null, -25, 80).transform;
            m.Point2 = At("Gate_B", null, -35, 80).transform;
            m.Trigger = trigger;
        });
        Add<ST_MoveBetweenPoints>(At("Platform", null, -25, 100), m =>
        {
            // The platform has three stops forming an L: 10 along x, then 10 along z. With Circle,
            // it goes from the last stop back to the first.
            m.MovePoints = new[] { At("Stop_A", null, -25, 100).transform, At("Stop_B", null, -35, 100).transform, At("Stop_C", null, -35, 110).transform };
            // An empty trigger array means no trigger is wired to the platform.
            m.Triggers = new ST_TriggerCheck[0];
            m.LoopMode = ST_MoveBetweenPoints.Loop.Circle;
        });
        Add<ST_MoveBetweenPoints>(At("Lift", null, -30, 120), m =>   // one way: no loop
        {
            // The lift's two points differ only in z, by 5 units, covered in the 2-second
            // MoveTime.
            m.MovePoints = new[] { At("Lift_Down", null, -30, 120).transform, At("Lift_Up", null, -30, 125).transform };
            m.Triggers = new ST_TriggerCheck[0];
            m.MoveTime = 2;
        });
        // The sign swings about its forward z axis through a 30-degree angle at speed 2.
        Add<ST_QuaternionRotate>(At("SwingingSign", null, -12, 70), q => { q.setDirectionRotation = ST_QuaternionRotate.directionRotation.fwdZ; q.angle = 30; q.speed = 2; });
        Add<ST_Rotate>(At("Windmill", null, -40, 60), r => r.RotateY = 1);
        var sparks = At("Transformer", null, -12, 110);
        Add<ST_PlayFXParticle>(sparks, p => { p.FX_particleSystem = Add<ParticleSystem>(Go("TransformerFX", sparks)); p.setDirectionWay = ST_PlayFXParticle.directionWay.fwdX; });
        // The collider is added first, and its own GameObject then gets ST_AddRigIfTriggered, so
        // the loose box has a collider to be triggered through.
        Add<ST_AddRigIfTriggered>(Add<BoxCollider>(At("LooseBox", null, 6, 140)).gameObject);
        var scaffold = At("Scaffold", null, -6, 140);
        Add<BoxCollider>(scaffold);
        // The two planks are children of the scaffold and are listed in the array that
        // ST_AddRigForGameObjects acts on.
        Add<ST_AddRigForGameObjects>(scaffold, s => s.objects = new[] { Go("Plank_1", scaffold), Go("Plank_2", scaffold) });
        Add<TransformMove>(At("Cloud", null, 0, 150), t => t.SpeedX = 0.1f);
        var cargo = At("CargoTruck", null, 12, 100);
        Add<CargoContainer>(cargo, c => c.Cargo = new[] { Go("Cargo_Boxes", cargo), Go("Cargo_Logs", cargo) });
        // The MeshFilter is added before RandomMesh on the same object, and the two mesh assets
        // are the choices held in its mesh array.
        Add<RandomMesh>(Add<MeshFilter>(At("Prop", null, -6, 20)).gameObject, r => r.mesh = new[] { Asset<Mesh>("Bin"), Asset<Mesh>("Bench") });
        var pages = Go("PageSlider");
        Add<moveTransform>(pages, m => m.gg = Go("Pages", pages));
        var fire = At("Fire", null, -15, 180);
        Add<OnTriggerEnterFire>(fire, f => f.Exclaimation = Go("Exclaimation", fire));
        // CarRotateInAir goes onto the player car passed in from Level, not onto a city object.
        Add<LowFinalDriveRatioEnableForParkingMode>(Go("ParkingMode"));
        Add<CarRotateInAir>(car);
        // The two coins are only tagged points on the road at z 60 and z 180. They get no
        // component here.
        At("Coin_1", null, 0, 60).tag = "PickUpCoin";
        At("Coin_2", null, 0, 180).tag = "PickUpCoin";
        var coins = Text("Coins_Text", hud);
        // The coin text lives on the HUD canvas passed in, and the display script is given that
        // same Text.
        Add<DisplayCoinText>(coins.gameObject, d => d.CargoText = coins);

        // Level of detail (job 24): renderers, a two-model tree, parked cars, lights and a barrel near and far.
        Renderer("House", At("Houses", null, 15, 40));
        Renderer("Hill", At("Hills", null, 15, 400));
        var tree = At("Tree", null, -12, 10);
        // The tree's two level-of-detail models are children, in order LOD0 then LOD1.
        Add<LODGameobjectContainer>(tree, t => t.LOD = new[] { Go("Tree_LOD0", tree), Go("Tree_LOD1", tree) });
        // This second crossing at z 400 has one head, giving the traffic-light level-of-detail
        // script a far light.
        var farCrossing = At("TrafficLights_Far", null, 0, 400);
        Head("Head_1", farCrossing);
        Add<TraficLightControl>(farCrossing);
        var lod = Go("LOD");
        // All the level-of-detail controllers share one object. The first two switch at a distance
        // of 150.
        Add<LODMeshRenderController>(lod, l => l.SwitchDistance = 150);
        Add<LODMeshRenderControllerV2>(lod, l => l.SwitchDistance = 150);
        Add<LODMeshRenderControllerV3>(lod);
        Add<LODMeshRenderControllerV3forCamera>(lod);
        Add<LODGameobjectChanger>(lod);
        Add<LODForStaticCars>(lod);
        Add<LOD_traffic_light>(lod);
        // The barrel is placed far out at z 400 and listed as the object that LODMovedObject acts
        // on.
        Add<LODMovedObject>(lod, l => l.Object = new[] { At("Barrel", null, -10, 400) });
        Add<LODCOlider>(Add<BoxCollider>(Go("LODZone")).gameObject);

        // The objects of each game mode the options offer, and detail hidden on the lowest quality.
        var modes = Go("GameModes");
        // The five game-mode objects start as inactive children. GameModes[0] is GameMode_1.
        Add<GameModeSwitcher>(modes, s =>
        {
            s.GameModes = new GameObject[5];
            for (var i = 0; i < 5; i++)
                s.GameModes[i] = Go("GameMode_" + (i + 1), modes, false);
        });
        Add<DisableObjectOnLowQuality>(Go("Details_HighQuality"));
    }

    /// <summary>
    /// At places an object at world (x, 0, z). Go parents without keeping world position, and the
    /// position is then set in world space, so the coordinates hold whatever the parent is.
    /// </summary>
    static GameObject At(string name, GameObject parent, float x, float z)
    {
        var go = Go(name, parent);
        go.transform.position = new Vector3(x, 0, z);
        return go;
    }

    // A traffic car: controller, its navigator (the loop car has both and drives the loop route), front and rear sensors.
    static GameObject TrafficCar(string name, bool loop)
    {
        // The car root is active only for the loop car. The pool's template, built with loop
        // false, stays asleep through End.
        var car = Go(name, null, loop);
        Add<Rigidbody>(car);
        var body = Go("Body", car);
        // Only the Body child carries the Car_bot tag and the box collider, not the car root.
        body.tag = "Car_bot";
        Add<BoxCollider>(body);
        Add<CarControllerPretty>(car, c =>
        {
            // The single wheel collider is assigned to the left-wheel field, and the body's
            // MeshFilter is the only mesh to deform.
            c.m_WheelCollidersLeft = Add<WheelCollider>(Go("Wheel", car));
            c.deformableMeshFilters = new[] { Add<MeshFilter>(body) };
            c.Turn_light_left = Go("TurnLeft", car);
            c.Turn_light_right = Go("TurnRight", car);
        });
        Add<AITraficCarController>(car, a =>
        {
            a.FrontTriger = Add<TrigerCheck>(Go("Front", car));
            a.RearTriger = Add<TrigerCheck>(Go("Rear", car));
            // Both trigger sensors are children of the car. The start speed is 10 and the group
            // number is 1.
            a.maximumSpeedInStart = 10;
            a.AiGroupNum = 1;
        });
        // Every traffic car gets AIRandomNavigation, but it is turned off on the loop car. Only
        // the loop car gets AICircleNavigation.
        Add<AIRandomNavigation>(car, n => n.enabled = !loop);
        if (loop)
            Add<AICircleNavigation>(car);
        return car;
    }

    // One light head: the three lamps, the cars' stop collider and the walkers' collider.
    static TrafficLihgt Head(string name, GameObject parent)
    {
        // A head is its own child under the crossing, and its red, yellow and green lamps and two
        // colliders are children of the head.
        var go = Go(name, parent);
        return Add<TrafficLihgt>(go, h =>
        {
            h.RedLights = Go("Red", go);
            h.YellowLights = Go("Yellow", go);
            h.GreenLights = Go("Green", go);
            h.StopColider = Add<BoxCollider>(Go("Stop", go));
            h.PedestrianColider = Add<BoxCollider>(Go("Crossing", go));
        });
    }

    // A parked car with its alarm and wheels; the level of detail gives it the camera.
    static void ParkedCar(string name, float z)
    {
        // Parked cars stand at x 8 beside the road, and z is chosen by the caller.
        var parked = At(name, null, 8, z);
        Add<BoxCollider>(parked);
        var wheel = Go("Wheel", parked);
        Add<WheelCollider>(wheel);
        Add<StaticCarAlarm>(parked, a =>
        {
            a.Turn_light_left = Go("TurnLeft", parked);
            a.Turn_light_right = Go("TurnRight", parked);
            // The alarm has one clip, and its two turn lights are children of the parked car.
            a.AlarmClip = new[] { Asset<AudioClip>("Alarm") };
        });
        // OnCollisionEnterStaticCar is on the root, where the car's box collider is.
        Add<OnCollisionEnterStaticCar>(parked);
        Add<PlayerCarMeshChange>(parked, p =>
        {
            p.PlayerBodyMesh = Add<MeshFilter>(Go("Body", parked));
            p.PlayerWheels = new[] { Add<MeshFilter>(wheel) };
            // There is one mesh set: a sedan body with one wheel mesh, to match the single Wheel
            // child.
            p.AllCarsMesh = new[] { new PlayerCarMeshChange.CarsMesh { CarMesh = Asset<Mesh>("Sedan"), wheelMesh = new[] { Asset<Mesh>("SedanWheel") } } };
        });
    }
}
