using SWS;
using UnityEngine;
using VLB;
using Xunit;
using static Build;
using static CityTests;

/// <summary>City props and level of detail (jobs 23, 24): the objects a level scene holds for them, run frame by frame.</summary>
public class CityPropsTests : Fresh
{
    // One light head: the three lamps, the cars' stop collider and the pedestrians' collider.
    static TrafficLihgt Head(string name, GameObject parent)
    {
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

    static string Lamps(TrafficLihgt h) =>
        (h.RedLights.activeSelf ? "R" : "") + (h.YellowLights.activeSelf ? "Y" : "") + (h.GreenLights.activeSelf ? "G" : "") + (h.StopColider.enabled ? " stop" : "");

    [Fact]
    public void TrafficLightsCycleAKnockedPoleGoesDarkAndAHydrantSprays()
    {
        NewScene();
        var crossing = Go("Crossing");
        var first = Head("Head1", crossing);
        var second = Head("Head2", crossing);
        var pole = Go("Pole", first.gameObject);
        var lamp = Go("PointLight", pole);
        var pieces = new[] { Go("Pole01", pole), Go("Pole02", pole) };
        var sparks = Add<ParticleSystem>(Go("Sparks", pole));
        Add<Light_onContact>(pole, l =>
        {
            l.Point_light = lamp;
            l.trafic_light_01 = pieces[0];
            l.trafic_light_02 = pieces[1];
            l.lightOn = new[] { Go("Bulb", pole) };
            l.electro = sparks;
        });
        Add<TraficLightControl>(crossing);
        var hydrant = Go("Hydrant");
        var water = Go("Water", hydrant);
        Add<WaterHydrant_onContact>(hydrant, w => w.HydrantWater = water);
        var car = Go("PlayerCar");
        Add<Trigger_Ped>(car);
        End();

        EngineHost.RunSeconds(0.1f);
        Assert.Equal(("R stop", "R stop"), (Lamps(first), Lamps(second)));
        Assert.False(lamp.activeSelf);   // daytime
        EngineHost.RunSeconds(1.1f);     // 50 physics steps
        Assert.Equal("RY stop", Lamps(first));
        EngineHost.RunSeconds(2.1f);     // 150
        Assert.Equal(("G", "G"), (Lamps(first), Lamps(second)));
        EngineHost.RunSeconds(12f);      // 750
        Assert.Equal("Y", Lamps(first));
        EngineHost.RunSeconds(2f);       // 850: red again, the turn passes on
        Assert.Equal("R stop", Lamps(first));

        Assert.False(water.activeSelf);
        car.SendMessage("OnTriggerEnter", Add<BoxCollider>(hydrant));
        Assert.True(water.activeSelf);

        car.SendMessage("OnTriggerEnter", Add<BoxCollider>(pole));
        EngineHost.RunSeconds(0.1f);
        Assert.Equal("", Lamps(first));
        Assert.False(first.PedestrianColider.enabled);
        Assert.NotNull(pieces[0].GetComponent<Rigidbody>());
        Assert.Equal("NoTriggerCheck", pieces[1].tag);
        Assert.NotNull(pole.GetComponent<Trigger_Ped>());
        Assert.True(sparks.gameObject.activeSelf);
        Assert.DoesNotContain("[error]", Output.ToString());
    }

    [Fact]
    public void TrainLowersTheCrossingBarrierWhileItPassesAndComesBackAfterThePathEnd()
    {
        NewScene();
        OnActiveTrain.OnActive = false;
        var path = Go("TrainPath");
        Add<PathManager>(path, p => p.waypoints = new[] { At("Start", path, 0, -300).transform, At("End", path, 0, 300).transform });
        var trains = new GameObject[3];
        for (var i = 0; i < 3; i++)
        {
            trains[i] = At("Train" + i, null, 0, -100 - 20 * i);
            trains[i].SetActive(i == 0);
            Add<splineMove>(trains[i]);
        }
        Add<OnActiveTrain>(Go("Train"), t => { t.trains = trains; t.timeAdd = new[] { 0, 20, 40 }; });
        var barrier = Go("Barrier");
        var arm = Go("Arm", barrier);
        var stop = Add<BoxCollider>(Go("Stop", barrier, false));
        var red = new[] { Go("Red1", barrier), Go("Red2", barrier) };
        Add<Trai_Barrier>(barrier, b =>
        {
            b.Barrier_Pole = new[] { arm };
            b.StopColliders = new Collider[] { stop };
            b.Barrier_CrossingLight = new[] { Go("Light1", barrier), Go("Light2", barrier) };
            b.CrossingLight_red = red;
            b.BarrierTransform = barrier.transform;
        });
        End();

        EngineHost.RunSeconds(1f);
        Assert.True(trains[1].activeSelf && trains[2].activeSelf);   // the cars follow the lead in turn
        Assert.False(stop.gameObject.activeSelf);

        trains[0].transform.position = new Vector3(0, 0, -30);   // within 3 cars x 15 of the crossing
        EngineHost.RunSeconds(2f);
        Assert.True(stop.gameObject.activeSelf);
        Assert.Equal(0f, arm.transform.localEulerAngles.z);
        Assert.True(red[0].activeSelf ^ red[1].activeSelf);

        trains[0].transform.position = new Vector3(0, 0, 100);
        trains[2].transform.position = new Vector3(0, 0, 60);
        EngineHost.RunSeconds(2f);
        Assert.Equal(90f, arm.transform.localEulerAngles.z, 3);
        Assert.False(stop.gameObject.activeSelf || red[0].activeSelf || red[1].activeSelf);

        trains[0].transform.position = new Vector3(0, 0, 298);   // the path's end hides the lead, then the cars in turn
        EngineHost.RunFrames(2);
        Assert.False(trains[0].activeSelf);
        for (var n = 0; n < 60 && !OnActiveTrain.OnActive; n++)
            EngineHost.RunFrames(1);
        Assert.True(trains[0].activeSelf && OnActiveTrain.OnActive);   // the last car gone, the lead starts again
        Assert.False(trains[1].activeSelf || trains[2].activeSelf);
        Assert.DoesNotContain("[error]", Output.ToString());
    }

    [Fact]
    public void TollGateOpensForACarAndParkedCarsSoundTheirAlarmWhenHit()
    {
        var cam = NewScene();
        TrigerCheck sensor = null;
        Ticket_Booth_Open Booth(string name, bool botsOnly) => Add<Ticket_Booth_Open>(Go(name), t =>
        {
            t.TrigerCheck = sensor = Add<TrigerCheck>(Go("Sensor", t.gameObject));
            t.Pole = Go("Gate", t.gameObject);
            t.StopCollider = Add<BoxCollider>(Go("Stop", t.gameObject));
            t.DontWorkForPlayer = botsOnly;
        });
        var booth = Booth("Booth", false);
        var boothSensor = sensor;
        var botsBooth = Booth("BotsBooth", true);
        var parked = At("ParkedCar", null, 0, 20);
        var left = Go("Left", parked);
        var wheel = Add<WheelCollider>(Go("Wheel", parked));
        var alarm = Add<StaticCarAlarm>(parked, a =>
        {
            a.Turn_light_left = left;
            a.Turn_light_right = Go("Right", parked);
            a.AlarmClip = new[] { Asset<AudioClip>("Alarm") };
            a.Camera = cam.transform;
        });
        Add<OnCollisionEnterStaticCar>(parked);
        End();

        var player = Add<BoxCollider>(At("PlayerCar", null, 0, 0, "Player"));
        boothSensor.SendMessage("OnTriggerEnter", player);
        sensor.SendMessage("OnTriggerEnter", player);
        EngineHost.RunSeconds(2.5f);   // 30 steps' wait, then a degree a step
        Assert.Equal(270f, booth.Pole.transform.localEulerAngles.z, 3);
        Assert.False(booth.StopCollider.enabled);
        Assert.Equal(0f, botsBooth.Pole.transform.localEulerAngles.z);   // that one lets only traffic through
        boothSensor.SendMessage("OnTriggerExit", player);
        EngineHost.RunSeconds(2f);
        Assert.Equal(0f, booth.Pole.transform.localEulerAngles.z, 3);
        Assert.True(booth.StopCollider.enabled);

        var sound = parked.GetComponentInChildren<AudioSource>(true);
        Assert.False(sound.enabled || left.activeSelf);
        parked.SendMessage("OnCollisionEnter", new Collision { collider = player });
        EngineHost.RunSeconds(0.25f);
        Assert.True(alarm.Alarm && sound.enabled && left.activeSelf);
        Assert.True(wheel.motorTorque > 0f && wheel.GetComponent<WheelPush>() != null);   // its wheels are freed
        EngineHost.RunSeconds(0.2f);
        Assert.False(left.activeSelf);   // blinking
        Assert.DoesNotContain("[error]", Output.ToString());
    }

    [Fact]
    public void MoversSwingAndSlideAndNightLightsSwitchOn()
    {
        NewScene();
        var slider = Go("Slider");
        var trigger = Add<ST_TriggerCheck>(Go("Trigger"));
        Add<ST_MoveBetween2Point>(slider, m => { m.Point1 = At("A", null, 0, 0).transform; m.Point2 = At("B", null, 10, 0).transform; m.Trigger = trigger; });
        var circler = Go("Circler");
        Add<ST_MoveBetweenPoints>(circler, m =>
        {
            m.MovePoints = new[] { At("P0", null, 0, 0).transform, At("P1", null, 10, 0).transform, At("P2", null, 10, 10).transform };
            m.Triggers = new ST_TriggerCheck[0];
            m.LoopMode = ST_MoveBetweenPoints.Loop.Circle;
            m.MoveTime = 1;
        });
        var spinner = Add<ST_Rotate>(Go("Spinner"), r => r.RotateY = 1).transform;
        var truck = Add<TransformMove>(Go("Truck"), t => t.SpeedX = 1).transform;
        var beams = Go("StreetLamp");
        var beam = Add<VolumetricLightBeam>(Go("Beam", beams));
        Add<Point_light_Controller>(beams);
        var mesh = Add<MeshFilter>(Go("Prop"));
        Add<RandomMesh>(mesh.gameObject, r => r.mesh = new[] { Asset<Mesh>("Crate") });
        End();

        EngineHost.RunSeconds(1f);
        Assert.Equal(Vector3.zero, slider.transform.position);   // waits for its trigger
        Assert.Equal(50f, spinner.eulerAngles.y, 2);               // a degree each physics step
        Assert.Equal(19f, truck.position.x, 2);                     // 0.38 each physics step
        Assert.False(beam.enabled);                                  // daytime
        Assert.Equal("Crate", mesh.mesh.name);

        trigger.SendMessage("OnTriggerEnter", Add<BoxCollider>(Go("Car")));
        EngineHost.RunSeconds(2.5f);
        Assert.Equal(5f, slider.transform.position.x, 1);          // half way in 2.5 of its 5 s
        Assert.True(Vector3.Distance(new Vector3(5, 0, 0), circler.transform.position) < 0.5f, circler.transform.position.ToString());   // 3.5 s: round P0, P1, P2 and half way to P1 again

        Data.IsNight = true;
        EngineHost.RunFrames(2);
        Assert.True(beam.enabled);
        Data.IsNight = false;
        Assert.DoesNotContain("[error]", Output.ToString());
    }

    [Fact]
    public void FarRenderersParkedCarsTrafficLightsAndObjectsHideAndShowAgainWhenNear()
    {
        var cam = NewScene();
        Data.StaticCarSpawnDistance = 150;
        Data.StreetLightsLOD = 200;
        var player = Go("PlayerCar");
        Data.PlayerCarTransormForCamera = player.transform;
        var near = Add<MeshRenderer>(At("House", null, 0, 50));
        var mid = Add<MeshRenderer>(At("Tower", null, 0, 200));
        var far = Add<MeshRenderer>(At("Hill", null, 0, 400));
        Add<LODMeshRenderControllerV3>(Go("LOD"));
        StaticCarAlarm Parked(float z) => Add<StaticCarAlarm>(At("Parked" + z, null, 0, z), a => a.AlarmClip = new[] { Asset<AudioClip>("Alarm") });
        var parkedNear = Parked(100);
        var parkedFar = Parked(300);
        Add<LODForStaticCars>(Go("LODCars"));
        TraficLightControl Lights(float z)
        {
            var go = At("Lights" + z, null, 0, z);
            Head("Head", go);
            return Add<TraficLightControl>(go);
        }
        var lightsNear = Lights(100);
        var lightsFar = Lights(300);
        Add<LOD_traffic_light>(Go("LODLights"));
        var barrel = At("Barrel", null, 0, 300);
        Add<LODMovedObject>(Go("LODMoved"), l => l.Object = new[] { barrel });
        var lonely = Add<TraficLightControl>(Go("NoHeads"));   // without light heads the controller removes itself
        End();

        EngineHost.RunSeconds(0.5f);
        Assert.Equal((true, false, false), (near.enabled, mid.enabled, far.enabled));
        Assert.Equal((true, false), (parkedNear.gameObject.activeSelf, parkedFar.gameObject.activeSelf));
        Assert.Same(cam.transform, parkedFar.Camera);
        Assert.Equal((true, false), (lightsNear.gameObject.activeSelf, lightsFar.gameObject.activeSelf));
        Assert.False(barrel.activeSelf);
        Assert.True(lonely == null);

        player.transform.position = cam.transform.position = new Vector3(0, 0, 380);
        EngineHost.RunSeconds(0.5f);
        Assert.Equal((false, false, true), (near.enabled, mid.enabled, far.enabled));
        Assert.Equal((false, true), (parkedNear.gameObject.activeSelf, parkedFar.gameObject.activeSelf));
        Assert.Equal((false, true), (lightsNear.gameObject.activeSelf, lightsFar.gameObject.activeSelf));
        Assert.True(barrel.activeSelf);
        Assert.DoesNotContain("[error]", Output.ToString());
    }
}
