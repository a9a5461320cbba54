// Part of the start, not of the game: the main menu's car showroom: car group tabs and icons, the preview car on the
// menu's car platform, the crate window, and the upgrade screen with the driving mode switch.
using UnityEngine;
using UnityEngine.UI;
using VLB;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// Builds the showroom that the main menu opens. It places a preview car stand on the menu cars
    /// object and adds lights over it. It then fills the car shop canvas with two tabs, pages of
    /// car group scrolls, an ad unlock button and page buttons. The crate window and the upgrade
    /// canvas sit under the shop canvas and are passed false. The car data and the season list come
    /// from resources and set the array sizes, and the helpers below make tabs, icons, page
    /// buttons, numbered images and upgrade columns. MainMenu's menu cars and the controller's
    /// CarsShop canvas must exist before this runs.
    /// </summary>
    static void Showroom(UI_MainMenuCanvasController menu)
    {
        // The group count decides how many pages and scrolls follow; Resources.Load returns null
        // for a missing asset, which would make the next line throw.
        var cars = (Cars_Parameters_MeshAndIcon)Resources.Load("Cars_Parameters_MeshAndIcon", typeof(Cars_Parameters_MeshAndIcon));
        var groups = cars.AllGroup.Count;

        // The preview car rides on the main menu's car platform, which also takes the swipes that turn it.
        var platform = ((ST_MoveMenuCarsForPoints)Resources.FindObjectsOfTypeAll(typeof(ST_MoveMenuCarsForPoints))[0]).gameObject;
        Add<SwipeControl>(platform);
        var stand = Go("ShowroomCar", platform);
        var car = Go("Car", stand);
        Add<ChangeModelForCarsShop>(car, m =>
        {
            m.PlayerBodyMesh = Add<MeshFilter>(Go("Body", car));
            // Four wheel meshes, Wheel_0 to Wheel_3.
            m.PlayerWheels = new MeshFilter[4];
            for (var i = 0; i < 4; i++)
                m.PlayerWheels[i] = Add<MeshFilter>(Go("Wheel_" + i, car));
            // One exhaust set and one set of lights per showroom page.
            m.AllGasSystem = new ChangeModelForCarsShop.GasSystem[2];
            m.AllLightsForBody = new GameObject[2];
            // The loop gives Exhaust_0_0, Exhaust_0_1, Exhaust_1_0 and Exhaust_1_1: two exhausts
            // for each of the two sets, each with its own controller and particle system.
            for (var i = 0; i < 2; i++)
            {
                m.AllGasSystem[i] = new ChangeModelForCarsShop.GasSystem();
                for (var j = 0; j < 2; j++)
                {
                    var gas = Go("Exhaust_" + i + "_" + j, car);
                    Add<ExhaustFxController>(gas);
                    m.AllGasSystem[i].Gas[j] = Add<ParticleSystem>(gas);
                }
                m.AllLightsForBody[i] = Go("BodyLights_" + i, car);
            }
            m.AlarmMision = new AlarmMision[0];
            // The up point is one unit above the stand; MovePoints lists it first and the rest
            // point second.
            var up = Go("CarPoint_Up", stand);
            up.transform.localPosition = new Vector3(0, 1, 0);
            m.MovePoints = new[] { up.transform, Go("CarPoint_Rest", stand).transform };
        });
        Add<RotationCarsForShopMenu>(stand, r =>
        {
            // The rotator gets the car object, with the locked car and a single unlock effect
            // beside it under the stand.
            r.car = car;
            r.LockedCar = Go("LockedCar", stand);
            r.particleSystem = new[] { Add<ParticleSystem>(Go("UnlockFx", stand)) };
        });
        Add<ST_ChangeLightForCarShop>(Go("ShowroomLights"), l =>
            l.Lights = new[] { Add<VolumetricLightBeam>(Go("Beam_0", l.gameObject)), Add<VolumetricLightBeam>(Go("Beam_1", l.gameObject)) });

        // The showroom canvas: two car groups per page, one tab each; a tab with no cars is "Coming Soon".
        var canvas = menu.CarsShop_CanvasMenu;
        var shop = Add<UI_CarsShop_Menu>(canvas);
        // Only the left tab starts on.
        shop.BodyPaint_Toggle = Tab("LeftTab", canvas, true);
        shop.Stikers_Toggle = Tab("RightTab", canvas, false);
        // The two tabs form a toggle group (one stays on); the tab turned on shows its group.
        TabGroup(shop.BodyPaint_Toggle, shop.Stikers_Toggle, shop);
        TabGroup(shop.Stikers_Toggle, shop.BodyPaint_Toggle, shop);
        shop.BodyPaint_Warning_Image = Image("Warning", shop.BodyPaint_Toggle.gameObject);
        shop.Stikers_Warning_Image = Image("Warning", shop.Stikers_Toggle.gameObject);
        // One frame color per group, all yellow; every icon receives this same array.
        var frameColors = new Color[groups];
        for (var g = 0; g < groups; g++)
            frameColors[g] = Color.yellow;
        // Two groups per page, rounded up: five groups give three pages, and slot g = 5 has no
        // group, so its scroll gets no icons.
        shop.AllScrolls_Object = new UI_CarsShop_Menu.Scrolls_ObjectClass[(groups + 1) / 2];
        for (var p = 0; p < shop.AllScrolls_Object.Length; p++)
        {
            shop.AllScrolls_Object[p] = new UI_CarsShop_Menu.Scrolls_ObjectClass { Scrolls_Object = new GameObject[2] };
            for (var t = 0; t < 2; t++)
            {
                var g = p * 2 + t;
                var tab = Go("CarsGroup_" + g, canvas);
                var scroll = Add<ShopCars_Scroll>(tab, s => s.GroupNum = g);
                shop.AllScrolls_Object[p].Scrolls_Object[t] = tab;
                // The bound check keeps the spare slot of an odd group count from reading past
                // AllGroup.
                var count = g < groups ? cars.AllGroup[g].Cars.Count : 0;
                scroll.IconButtons = new GameObject[count];
                for (var c = 0; c < count; c++)
                    scroll.IconButtons[c] = CarIcon("Icon_" + cars.AllGroup[g].Cars[c].Background_IconsName, tab, g, c, frameColors);
            }
        }
        var ads = Button("AdsUnlockCarButton", canvas, shop.AdsUnlokedCar);
        shop.AdsButtonUnloked = ads.gameObject;
        shop.ShowNumAdsButtonUnloked_text = Text("AdsCount_Text", ads.gameObject);
        shop.Panel_Image = Go("CarsCount_Panel", canvas);
        Add<Animator>(shop.Panel_Image);
        shop.countScroll_Object_Text = Text("CarsCount_Text", shop.Panel_Image);
        // NEXT and PREV label the page buttons, and each gets a warning image of its own.
        shop.NextButton = PageButton("NextPageButton", canvas, "NEXT", shop.PageNext);
        shop.PrevButton = PageButton("PrevPageButton", canvas, "PREV", shop.PagePrev);
        shop.NextButton_Warning_Image = Image("Warning", shop.NextButton.gameObject);
        shop.PrevButton_Warning_Image = Image("Warning", shop.PrevButton.gameObject);

        // The crate window opens over the showroom when a locked car is picked.
        var box = Go("LootBox_Window", canvas, false);
        var loot = Add<UI_LootBox_Windows>(box);
        loot.Info_LootBox = Go("LootBox_Info", box, false);
        loot.LootBoxButton = Button("OpenLootBoxButton", box, loot.OpenLootBox);
        loot.AdsButton = Button("OpenLootBoxForAdsButton", box, loot.OpenLootBoxForAds);
        Button("CloseLootBoxButton", box, loot.CloseWindow);
        loot.ToggleInfoMenu = Add<Toggle>(Go("LootBoxInfoToggle", box));
        // The info panel's active state follows the toggle's value directly.
        loot.ToggleInfoMenu.onValueChanged.AddListener(loot.Info_LootBox.SetActive);
        loot.AllCars_LootBox_Object_Text = Text("Slots_Text", box);
        loot.LootBox_1 = Image("LootBox_1", box);
        loot.LootBox_2 = Image("LootBox_2", box);
        loot.LootBox_3 = Image("LootBox_3", box);
        shop.LootBox_Windows = box;

        // The upgrade screen opens from the showroom: the season's car, its upgrade levels and the driving mode.
        var upgrade = Canvas("CarUpgrade_Canvas", canvas, false);
        Button("UpgradeButton", canvas, () => upgrade.SetActive(true));
        Button("UpgradeCloseButton", upgrade, () => upgrade.SetActive(false));
        // One upgrade car object per season, named UpgradeCar_ plus the GroupName.
        var seasons = (LM_ModeLevelGroups)Resources.Load("LM_ModeLevelGroups", typeof(LM_ModeLevelGroups));
        Add<SelectUpgradeCars>(upgrade, s =>
        {
            s.Cars = new GameObject[seasons.ModeObject_.Count];
            for (var i = 0; i < s.Cars.Length; i++)
                s.Cars[i] = Go("UpgradeCar_" + seasons.ModeObject_[i].GroupName, upgrade);
        });
        var board = Add<UpgradeBoard_Canvas>(upgrade, b =>
        {
            b.BottonEnableColor = Color.green;
            b.TopEnableColor = Color.red;
            b.DisableColor = Color.gray;
            // Each stat has ten bar images, for example EngineBar_0 to EngineBar_9.
            b.AccelerationUpgradeImages = Images("EngineBar_", upgrade, 10);
            b.GripUpgradeImages = Images("GripBar_", upgrade, 10);
            b.BrakeUpgradeImages = Images("BrakeBar_", upgrade, 10);
            b.FuelTankUpgradeImages = Images("TankBar_", upgrade, 10);
        });
        Add<CarUpgrade>(upgrade, u =>
        {
            u._UpgradeBoard_Canvas = board;
            u.DisableColor = Color.gray;
            // Four touch columns: engine, grip, brake, tank; a long press opens the column's info panel.
            u.AccUpImage = UpgradeColumn("Engine", upgrade, out u.AccUpButtonName, out u.InfoAccUpAnimator);
            u.GripUpImage = UpgradeColumn("Grip", upgrade, out u.GripUpButtonName, out u.InfoGripUpAnimator);
            u.BrakeUpImage = UpgradeColumn("Brake", upgrade, out u.BrakeUpButtonName, out u.InfoBrakeUpAnimator);
            u.FuelUpImage = UpgradeColumn("Tank", upgrade, out u.FuelUpButtonName, out u.InfoFuelUpAnimator);
        });
        var mode = Add<Driving_modeSwitch>(Go("DrivingMode", upgrade), d => d.text = Text("DrivingMode_Text", d.gameObject));
        Button("DrivingModeNext", upgrade, mode.Next);
        Button("DrivingModePrev", upgrade, mode.Prev);
    }

    /// <summary>
    /// Makes a toggle in its starting state; its checkmark image becomes the toggle's graphic and
    /// holds the label text.
    /// </summary>
    static Toggle Tab(string name, GameObject parent, bool on)
    {
        var tab = Add<Toggle>(Go(name, parent), t => t.isOn = on);
        tab.graphic = Image("Checkmark", tab.gameObject);
        Text("Label", tab.graphic.gameObject);
        return tab;
    }

    /// <summary>
    /// Wires one direction only, so it is called once per tab, with other as the tab to turn off.
    /// </summary>
    static void TabGroup(Toggle tab, Toggle other, UI_CarsShop_Menu shop)
    {
        tab.onValueChanged.AddListener(on =>
        {
            if (on)
            {
                other.isOn = false;
                shop.ToggleActive();
            }
            else if (!other.isOn)
                tab.isOn = true;
        });
    }

    /// <summary>
    /// Builds one car icon button; frameColors is the shared array, and group and index give the
    /// icon's place in the car data.
    /// </summary>
    static GameObject CarIcon(string name, GameObject tab, int group, int index, Color[] frameColors)
    {
        var button = Button(name, tab);
        var icon = Add<IconCarsButton>(button.gameObject, i =>
        {
            i.BackgroundIcon = button.GetComponent<Image>();
            i.SelectionFrame = Image("SelectionFrame", button.gameObject, false);
            i.AnimationFrame = Image("NewCarFrame", button.gameObject, false);
            i.adsIcon = Image("AdsIcon", button.gameObject);
            i.Warning = Image("Warning", button.gameObject);
            i.AnimationFrameColor = frameColors;
            i.CarsGroupNum = group;
            i.CarsIconNum = index;
        });
        button.onClick.AddListener(icon.SelectButton);
        return button.gameObject;
    }

    /// <summary>
    /// A button with its own animator and a Label text holding its caption.
    /// </summary>
    static Button PageButton(string name, GameObject parent, string label, UnityEngine.Events.UnityAction onClick)
    {
        var button = Button(name, parent, onClick);
        Add<Animator>(button.gameObject);
        Text("Label", button.gameObject, label);
        return button;
    }

    /// <summary>count images named name + first, name + (first + 1)...</summary>
    static Image[] Images(string name, GameObject parent, int count, int first = 0)
    {
        var images = new Image[count];
        // With first 1 and count 4 the names run from name1 to name4; first defaults to 0.
        for (var i = 0; i < count; i++)
            images[i] = Image(name + (first + i), parent);
        return images;
    }

    /// <summary>
    /// Makes one upgrade column: an image with its own animator and name text, plus a sibling info
    /// object whose animator is returned through info. Engine gives EngineUpgrade,
    /// EngineUpgrade_Name and EngineUpgrade_Info.
    /// </summary>
    static Image UpgradeColumn(string name, GameObject parent, out Text buttonName, out Animator info)
    {
        var image = Image(name + "Upgrade", parent);
        Add<Animator>(image.gameObject);
        buttonName = Text(name + "Upgrade_Name", image.gameObject);
        info = Add<Animator>(Go(name + "Upgrade_Info", parent));
        return image;
    }
}
