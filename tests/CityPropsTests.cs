/*
 * Tests that start the level and step it frame by frame through EngineHost, then find objects by
 * name to check how the city props behave. The traffic light's lamps must cycle in order, and a
 * hit pole, hydrant, train crossing, parked car and toll gate must each react. The menu's page
 * slider must keep the page the menu left. Props must swap to their far versions once the car
 * drives away.
 */
using System;
using UnityEngine;
using Xunit;
using static LevelTests;

/// <summary>The level's city props and level of detail (jobs 23, 24), entered from the menu.</summary>
public class CityPropsTests : Fresh
{
    /// <summary>
    /// Builds a key from the head's state: R, Y and G for each lamp object that is active, plus "
    /// stop" while the stop collider is enabled, so a dark pole gives "".
    /// </summary>
    static string Lamps(TrafficLihgt h) =>
        (h.RedLights.activeSelf ? "R" : "") + (h.YellowLights.activeSelf ? "Y" : "") + (h.GreenLights.activeSelf ? "G" : "") + (h.StopColider.enabled ? " stop" : "");

    [Fact]
    public void LightsCycleAHitPoleGoesDarkTheBarrierLowersForTheTrainAndHitCarsSoundTheirAlarm()
    {
        Play();
        var head = Go("TrafficLights").transform.Find("Head_1").GetComponent<TrafficLihgt>();
        // Holds each new lamp state once, each with a leading bar: a state is added only when it
        // differs from the last one added, so repeats across frames collapse.
        var seen = "";
        for (var n = 0; n < 18 * 60; n++)
        {
            EngineHost.RunFrames(1);
            if (!seen.EndsWith("|" + Lamps(head)))
                seen += "|" + Lamps(head);
        }
        // The four states must appear consecutively: red with yellow while stopping, then green,
        // yellow, and red while stopping again.
        Assert.Contains("|RY stop|G|Y|R stop", seen);
        // Log captures the output of two more seconds, which must hold no stack trace through
        // ST_MoveBetweenPoints.
        Assert.DoesNotContain("at ST_MoveBetweenPoints", Log(() => EngineHost.RunSeconds(2)));
        Assert.Equal(Go("Lift_Up").transform.position, Go("Lift").transform.position);   // the one-way lift rests at its top
        Assert.Null(Go("PointLight"));   // daytime

        Enter("PlayerCar", "Pole");
        Assert.Equal("", Lamps(head));
        Assert.NotNull(Go("Sparks"));
        Enter("PlayerCar", "Hydrant");
        Assert.NotNull(Go("HydrantWater"));

        Go("Train_1").transform.position = new Vector3(-30, 0, 250);   // within 3 cars x 15 of the crossing
        EngineHost.RunSeconds(2);
        Assert.NotNull(Go("Barrier_Stop"));
        Assert.Equal(0f, Go("Arm").transform.localEulerAngles.z);

        var car = Go("PlayerCar").GetComponent<Collider>();
        Go("ParkedCar").SendMessage("OnCollisionEnter", new Collision { collider = car });
        Go("TollSensor").SendMessage("OnTriggerEnter", car);
        EngineHost.RunSeconds(2.5f);   // the gate waits 30 steps, then rises a degree a step
        Assert.True(Go("ParkedCar").GetComponent<StaticCarAlarm>().Alarm && Go("ParkedCar").GetComponentInChildren<WheelCollider>().motorTorque > 0);
        Assert.Equal("SedanWheel", Go("ParkedCar/Wheel").GetComponent<MeshFilter>().sharedMesh.name);
        // The third argument is the precision, so the angle must match to three decimal places.
        Assert.Equal(270f, Go("TollGate").transform.localEulerAngles.z, 3);
    }

    [Fact]
    public void ThePageSliderSettlesOnThePageTheMenuLeft()
    {
        UI_MainMenuCanvasController.GroupSelectisOpened = UI_MainMenuCanvasController.MissionSelectisOpened = false;
        Game.Start();
        Game.Tap("GroupSelectButton");
        Game.Tap("OpenLevels_Page");
        Game.Tap("NextPage");
        Game.Tap("MissionSelectButton");
        // Steps through the seasons until SEASON 1 is shown, whichever season the menu opened on.
        while (Txt("SeasonsName") != "SEASON 1")
            Game.Tap("Next_Season", 0.1f);
        Game.Tap("Play", 10);
        // A z of 20 is expected once Play has run for its given time.
        Assert.Equal(20f, Go("Pages").transform.localPosition.z);
    }

    /// <summary>
    /// Names, in this array's fixed order, each object that exists and either has no Renderer or
    /// has an enabled one.
    /// </summary>
    static string Shown() => string.Join(" ", Array.FindAll(new[] { "House", "Hill", "Tree_LOD0", "Tree_LOD1", "ParkedCar", "ParkedCar_Far", "TrafficLights", "TrafficLights_Far", "Barrel" },
        n => Go(n) is GameObject go && (go.GetComponent<Renderer>() == null || go.GetComponent<Renderer>().enabled)));

    [Fact]
    public void RenderersModelsParkedCarsLightsAndObjectsFollowTheCarsDistance()
    {
        Play();
        Assert.Equal("House Tree_LOD0 ParkedCar TrafficLights", Shown());
        LODForStaticCars.LOD_Restart_StaticCars = LOD_traffic_light.LOD_Restart_TraficLightControl = true;   // as after more are placed
        EngineHost.RunFrames(3);
        Go("PlayerCar").transform.position = new Vector3(0, 0, 380);
        EngineHost.RunSeconds(0.5f);
        // At z 380 each near version is hidden, its far version is shown, and the barrel appears.
        Assert.Equal("Hill Tree_LOD1 ParkedCar_Far TrafficLights_Far Barrel", Shown());
    }
}
