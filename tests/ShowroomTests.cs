using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VLB;
using Xunit;
using static Build;

/// <summary>The car showroom: groups and pages, selecting, ad unlock, the crate window, upgrades and the car that applies them.</summary>
public class ShowroomTests : Fresh
{
    static GameObject Find(string name) => GameObject.Find(name);

    static string Txt(string name) => Find(name).GetComponent<Text>().text;

    static string Unlock(int group, int car) => Cars_Parameters_MeshAndIcon.GetUnlokedCars_forPlayerPrefs(group, car);

    /// <summary>From the start into the showroom, with the Taxi (group 0, car 0) as the saved car.</summary>
    static void OpenShowroom()
    {
        Data.SelectedCarsGroupNum = Data.SelectedCarIconNum = Data.SelectedUnlocedCarsForAds = 0;
        Data.OpenLootBoxWinodwsForCarsShop = Data.OpenComingSoonForCarsShop = Data.NoOpenCrasInGroup = Data.OpenLockSeasonForCarsShop = false;
        UI_MainMenuCanvasController.CarsShopisOpened = false;
        IronSource.Agent.RewardedVideoReady = false;
        Game.Start();
        Game.Tap("CarsShopButton");
    }

    [Fact]
    public void ShowroomSelectsANewCarAndSavesTheChoice()
    {
        OpenShowroom();
        Assert.Equal("2/4", Txt("CarsCount_Text"));
        // The Bus is new: its icon and its tab wear the warning until it is picked.
        Assert.Equal("*", Unlock(0, 1));
        Assert.True(Find("Icon_Bus/Warning").GetComponent<Image>().enabled);
        Assert.True(Find("LeftTab/Warning").GetComponent<Image>().enabled);

        Game.Tap("Icon_Bus");
        Assert.Equal("1", Unlock(0, 1));
        Assert.False(Find("Icon_Bus/Warning").GetComponent<Image>().enabled);
        Assert.Equal("CarMesh_Bus", Find("Car/Body").GetComponent<MeshFilter>().sharedMesh.name);

        // A drag on the preview turns the car with the finger.
        Game.Tap("CarsShop_Canvas:RotationActive_MoveUP", 0);
        Input.SetTouches(new Touch { position = new Vector2(500, 300), phase = TouchPhase.Began });
        EngineHost.RunFrames(1);
        Input.SetTouches(new Touch { position = new Vector2(590, 300), phase = TouchPhase.Moved });
        EngineHost.RunSeconds(1);
        Input.SetTouches();
        Assert.Equal(270f, Find("ShowroomCar").transform.eulerAngles.y, 0);

        // A locked car is not chosen: the crate window opens instead and the saved car stays.
        Game.Tap("Icon_Fire_Truck");
        Assert.NotNull(Find("LootBox_Window"));
        Game.Tap("CloseLootBoxButton");
        Game.Tap("BackButton");
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedCarsGroupNum"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCarIcon"));
    }

    [Fact]
    public void PagesShowLockedGroupsAndComingSoon()
    {
        OpenShowroom();
        var preview = Object.FindObjectOfType<RotationCarsForShopMenu>();
        Assert.False(Find("PrevPageButton").GetComponent<Button>().interactable);

        Game.Tap("NextPageButton");
        Assert.Equal(1, Object.FindObjectOfType<ST_MoveMenuCarsForPoints>().TargetPointNum);
        Assert.False(Find("NextPageButton").GetComponent<Button>().interactable);
        // The Trucks have no open car: the locked model shows; the new cars behind are flagged on Prev.
        Assert.Equal("0/1", Txt("CarsCount_Text"));
        Assert.True(preview.LockedCar.activeSelf);
        Assert.False(preview.car.activeSelf);
        Assert.True(Find("PrevPageButton/Warning").GetComponent<Image>().enabled);

        Game.Tap("RightTab");
        Assert.Equal("Coming Soon", Txt("CarsCount_Text"));
        Assert.NotNull(Find("CarsGroup_3"));
        Assert.Null(Find("CarsGroup_2"));
        // Back from Coming Soon to the Trucks: still no open car, so the locked model shows again.
        Game.Tap("LeftTab");
        Assert.True(preview.LockedCar.activeSelf);
        Game.Tap("RightTab");

        Game.Tap("PrevPageButton");
        Assert.Equal("1/4", Txt("CarsCount_Text"));
        Assert.True(preview.car.activeSelf);
    }

    [Fact]
    public void RewardedVideosCountDownThenUnlockAndSelectTheCar()
    {
        OpenShowroom();
        Assert.Null(Find("AdsUnlockCarButton"));
        // The Ambulance needs 3 videos: its icon shows the ads mark and picking it shows the count.
        Assert.True(Find("Icon_Ambulance/AdsIcon").GetComponent<Image>().enabled);
        Game.Tap("Icon_Ambulance");
        Assert.Equal("3", Txt("AdsCount_Text"));
        Assert.False(Game.Tap("AdsUnlockCarButton"));

        for (var left = 2; left >= 0; left--)
        {
            IronSource.Agent.RewardedVideoReady = true;
            EngineHost.RunFrames(2);
            Assert.True(Game.Tap("AdsUnlockCarButton"));
            IronSourceEvents.RaiseRewardedVideoAdRewarded(new IronSourcePlacement("DefaultRewardedVideo", "Car", 1));
            IronSourceEvents.RaiseRewardedVideoAdClosed();
            EngineHost.RunFrames(2);
            Assert.Equal(left == 0 ? "1" : left.ToString(), Unlock(0, 2));
        }
        Assert.Null(Find("AdsUnlockCarButton"));
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedCarIcon"));
        Assert.Equal("3/4", Txt("CarsCount_Text"));
    }

    [Fact]
    public void CrateWindowOffersThreeLockedCarsAndUnlocksOne()
    {
        OpenShowroom();
        Game.Tap("Icon_Fire_Truck");
        Assert.Equal("Slots 6/9", Txt("Slots_Text"));
        Assert.Equal(0.1f, Find("Beam_0").GetComponent<VolumetricLightBeam>().alphaInside);
        var locked = new[] { "CarIcon_Fire_Truck", "CarIcon_Cargo_Truck", "CarIcon_FreeRide", "CarIcon_Truck" };
        var offered = new[] { "LootBox_1", "LootBox_2", "LootBox_3" }.Select(n => Find(n).GetComponent<Image>().sprite.name).ToArray();
        Assert.All(offered, name => Assert.Contains(name, locked));

        // Without an ad the ad button cannot be tapped.
        Assert.False(Game.Tap("OpenLootBoxForAdsButton"));
        Assert.Equal(3, Cars_Parameters_MeshAndIcon.GetSumAllUnlokedCars_forPlayerPrefs());

        Game.Tap("OpenLootBoxButton");
        Assert.Null(Find("LootBox_Window"));
        Assert.Equal(0.45f, Find("Beam_0").GetComponent<VolumetricLightBeam>().alphaInside);
        Assert.Equal(4, Cars_Parameters_MeshAndIcon.GetSumAllUnlokedCars_forPlayerPrefs());
        var won = Data.SelectedCarsGroupNum;
        Assert.Contains(Cars_Parameters_MeshAndIcon.AllCarsIcon_Container.AllGroup[won].Cars[Data.SelectedCarIconNum].UI_Background_Icon.name, offered);
        // The won car is previewed with its unlock effect, which marks it as seen.
        Assert.True(Find("UnlockFx").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("1", Unlock(won, Data.SelectedCarIconNum));
    }

    [Fact]
    public void CrateWindowOffersOtherCarsOnOtherLaunches()
    {
        var offers = new HashSet<string>();
        for (var i = 0; i < 6; i++)
        {
            OpenShowroom();
            Game.Tap("Icon_Fire_Truck");
            offers.Add(string.Join(",", new[] { "LootBox_1", "LootBox_2", "LootBox_3" }.Select(n => Find(n).GetComponent<Image>().sprite.name)));
        }
        Assert.True(offers.Count > 1);
    }

    [Fact]
    public void UpgradeScreenShowsTheSeasonsSavedLevelsAndSwitchesDrivingMode()
    {
        OpenShowroom();
        LevelManager_Data.SelectedGroups = "Season2";
        LevelManager_Data.MissionGroupNum = 1;
        PlayerPrefs.SetString("CarConfig_Season2", "03x10");
        Input.touchPressureSupported = false;
        Game.Tap("UpgradeButton");
        Assert.Contains("[CarUpgrade_Canvas]", Game.Screen());
        Assert.Equal("ENGINE", Txt("EngineUpgrade_Name"));
        Assert.True(Find("UpgradeCar_Season2").activeSelf);
        Color Bar(string name) => Find(name).GetComponent<Image>().color;
        Assert.NotEqual(Color.gray, Bar("EngineBar_2"));
        Assert.Equal(Color.gray, Bar("EngineBar_3"));
        Assert.Equal(Color.red, Bar("GripBar_9"));
        Assert.Equal(Color.green, Bar("BrakeBar_0"));
        Assert.Equal(Color.gray, Bar("BrakeBar_1"));
        Assert.Equal(Color.gray, Bar("TankBar_0"));
        Assert.Equal(1.3f, Object.FindObjectOfType<CarUpgrade>().GetUpgradeStageFactor(3));

        // Holding a finger on the engine column, across the top of the screen, opens its info panel
        // (a phone without pressure touch: a hold of 0.3 s).
        Input.SetTouches(new Touch { position = new Vector2(200, 1000), phase = TouchPhase.Began });
        EngineHost.RunFrames(1);
        Input.SetTouches(new Touch { position = new Vector2(200, 1000), phase = TouchPhase.Stationary });
        EngineHost.RunSeconds(0.5f);
        Assert.True(Find("EngineUpgrade_Info").GetComponent<Animator>().GetBool("Open"));
        Input.SetTouches(new Touch { position = new Vector2(200, 1000), phase = TouchPhase.Ended });
        EngineHost.RunFrames(1);
        Input.SetTouches();

        Assert.Equal("Simulator", Txt("DrivingMode_Text"));
        Game.Tap("DrivingModeNext");
        Assert.Equal("Arcade", Txt("DrivingMode_Text"));
        Assert.Equal(1, PlayerPrefs.GetInt("Arcader"));
        Game.Tap("DrivingModeNext");
        Assert.Equal("Simulator", Txt("DrivingMode_Text"));
        Assert.Equal(0, PlayerPrefs.GetInt("Arcader"));
    }

    /// <summary>The player car as a level holds it: drivetrain, axles, the arcade assist off, the upgrade applyer.</summary>
    static GameObject PlayerCar(CarUpgradeApplyer._TargetCarID target)
    {
        var car = Go("PlayerCar");
        Add<Drivetrain>(car);
        Add<Axles>(car, a => a.otherAxles = new[] { new Axle() });
        Add<Arcader>(car, a => a.enabled = false);
        Add<CarUpgradeApplyer>(car, u => u.TargetCar = target);
        End();
        EngineHost.RunSeconds(1.1f);
        return car;
    }

    [Fact]
    public void CarAppliesTheSavedUpgradesAndDrivingMode()
    {
        EngineHost.Reset();
        // The Pizza car shares the Taxi's upgrades. Simulator mode keeps the arcade assist off.
        PlayerPrefs.SetString("CarConfig_Taxi", "05x20");
        PlayerPrefs.SetInt("Arcader", 0);
        var car = PlayerCar(CarUpgradeApplyer._TargetCarID.Pizza);
        Assert.Equal("Taxi", Data.CarName);
        Assert.Equal(150f, car.GetComponent<Drivetrain>().maxPower, 3);
        Assert.Equal(200f + 200f * 0.5f / 7f, car.GetComponent<Drivetrain>().maxTorque, 3);
        var axles = car.GetComponent<Axles>();
        Assert.Equal(2f, axles.rearAxle.sidewaysGripFactor, 3);
        Assert.Equal(2f, axles.otherAxles[0].sidewaysGripFactor, 3);
        Assert.Equal(1200f, axles.frontAxle.brakeFrictionTorque, 3);
        Assert.False(car.GetComponent<Arcader>().enabled);

        // First run: no mode saved, so arcade is saved and switched on after a second; no upgrades saved.
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        car = PlayerCar(CarUpgradeApplyer._TargetCarID.Bus);
        Assert.Equal(1, PlayerPrefs.GetInt("Arcader"));
        Assert.True(car.GetComponent<Arcader>().enabled);
        Assert.Equal(100f, car.GetComponent<Drivetrain>().maxPower, 3);
    }
}
