using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Assembles the scene in code as the engine would load it: one GameObject per script, and every
/// public field that the scripts read wired as the inspector sets it.
/// </summary>
public class Scene
{
    public GameDataManager data;
    public LevelLoadManager levels;
    public UIFunctions ui;
    public GameObject plume;
    public CreateOnDelay spawner;
    public DestroyonHUDoff hudObject;
    public FireManager fireAbove;
    public FireManager fireBelow;
    public WakeManager wake;
    public Windmeter gauge;
    public Windmeter needle;

    public static Scene Build()
    {
        Engine.Clear();
        Scene scene = new Scene();
        scene.data = Add<GameDataManager>("GameDataManager");
        scene.levels = Add<LevelLoadManager>("LevelLoadManager");
        scene.levels.gamedatamanager = scene.data;
        scene.levels.backgroundCamera = Add<Camera>("Background Camera");
        scene.levels.levelList = new GameObject("Level List").transform;
        scene.levels.spacing = 40f;

        // Each label, button, sprite, bar and object that the shipyard reads gets its own object.
        UIFunctions ui = scene.ui = Add<UIFunctions>("UIFunctions");
        ui.gamedatamanager = scene.data;
        ui.levelloadmanager = scene.levels;
        foreach (FieldInfo field in typeof(UIFunctions).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (field.GetValue(ui) == null)
            {
                field.SetValue(ui, Make(field.FieldType, field.Name, ui));
            }
        }
        ui.escort1Sprite.transform.parent = new GameObject("Escort 1").transform;
        ui.escort2Sprite.transform.parent = new GameObject("Escort 2").transform;
        ui.MainCamera.AddComponent<Camera>();
        ui.MainCamera.AddComponent<ManualCameraZoom>().speed = 2f;

        scene.plume = new GameObject("PlumeVerticle");
        scene.plume.AddComponent<DestroyTimer>().timer = 2f;
        scene.plume.SetActive(false);
        scene.spawner = Add<CreateOnDelay>("Shell Splash");
        scene.spawner.transform.position = new Vector3(10f, 1000f, 20f);
        scene.spawner.PlumeVerticle = scene.plume;
        scene.spawner.pausetime = 1f;
        scene.hudObject = Add<DestroyonHUDoff>("HUD Marker");
        scene.fireAbove = Fire("Fire Above", 1000f);
        scene.fireBelow = Fire("Fire Below", 999f);

        WakeManager wake = scene.wake = Add<WakeManager>("Wake");
        wake.sprite = wake.gameObject.AddComponent<PackedSprite>();
        wake.spriterenderer = wake.gameObject.AddComponent<MeshRenderer>();
        wake.startwidth = 4f;
        wake.startheight = 2f;
        wake.growthrate = 0.01f;
        wake.movementrate = 0.01f;
        wake.startingalpha = 0.7f;
        wake.startmodifier = 1f;
        wake.timer = 3f;

        scene.gauge = Add<Windmeter>("Windmeter");
        scene.gauge.yrotation = true;
        scene.gauge.windmeter = scene.gauge.gameObject.AddComponent<UIButton>();
        scene.needle = Add<Windmeter>("Windmeter Needle");
        scene.needle.transform.parent = scene.gauge.transform;
        scene.needle.xrotation = true;
        scene.needle.windmeter = scene.gauge.windmeter;
        return scene;
    }

    static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    static FireManager Fire(string name, float height)
    {
        FireManager fire = Add<FireManager>(name);
        fire.transform.position = new Vector3(0f, height, 0f);
        fire.smokeEmitter = fire.gameObject.AddComponent<ParticleEmitter>();
        return fire;
    }

    // A component or object for a field; arrays get one per upgrade slot, stat bar or bearing.
    static object Make(Type type, string name, UIFunctions ui)
    {
        if (type == typeof(GameObject))
        {
            return new GameObject(name);
        }
        if (type.IsArray)
        {
            int count = type == typeof(PackedSprite[]) ? ui.upgradeorder.Length
                : type == typeof(UIProgressBar[]) ? Enum.GetValues(typeof(StatBarType)).Length : 2;
            Array items = Array.CreateInstance(type.GetElementType(), count);
            for (int i = 0; i < count; i++)
            {
                items.SetValue(Make(type.GetElementType(), name + i, ui), i);
            }
            return items;
        }
        return new GameObject(name).AddComponent(type);
    }

    /// <summary>
    /// What a player would see, one short line each.
    /// </summary>
    public IEnumerable<string> Describe()
    {
        UIFunctions ui = this.ui;
        Camera camera = ui.MainCamera.camera;
        GameObject plumeCopy = GameObject.Find("PlumeVerticle(Clone)");
        List<int> icons = new List<int>();
        for (int i = 0; i < ui.upgradeIcons.Length; i++)
        {
            if (ui.upgradeIcons[i].transform.localPosition.x != -500f)
            {
                icons.Add(i);
            }
        }
        yield return Line("{0} | ship {1} | guns {2} | armour {3} | {4}", ui.renownDisplay2.Text,
            ui.shipname.Text, ui.shipguns.Text, ui.shiparmor.Text, ui.shiptonspeed.Text);
        yield return Line("bars: ask {0:0.###} bonus {1:0.###} speed {2:0.##} armour {3:0.##} tonnage {4:0.##}",
            ui.shipStatBars[0].Value, ui.shipStatBars[1].Value, ui.shipStatBars[2].Value,
            ui.shipStatBars[3].Value, ui.shipStatBars[4].Value);
        yield return Line("buy ship: \"{0}\" {1} | rank {2} | escorts {3}", ui.shipBuyButton.Text,
            Shown(ui.shipBuyButton.transform.localPosition.x > -400f), Shown(ui.rankDisplay.transform.localPosition.x == 0f),
            Shown(ui.escort1Sprite.transform.parent.gameObject.activeSelf));
        yield return Line("upgrade {0}: {1} | {2} | {3} | installed icons [{4}]", ui.upgradeIndex, ui.upgradeName.Text,
            ui.upgradeCost.Text, ui.upgradeBuyText.Text, string.Join(",", icons));
        yield return Line("error \"{0}\" | panel {1} | confirm \"{2}\" \"{3}\"", ui.shipyardError.Text,
            ui.panelManager.current ?? "none", ui.buyUpgradeConfirm.Text, ui.buyShipConfirm.Text);
        yield return Line("level {0} (list x {1}) | map {2} | background {3}", data.currentLevel,
            levels.levelList.localPosition.x, Shown(ui.pacificmap.activeSelf), Shown(levels.backgroundCamera.enabled));
        yield return Line("main camera: depth {0} rect ({1}, {2}, {3}, {4}) fov {5} | x {6} y {7}", camera.depth,
            camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height, camera.fieldOfView,
            ManualCameraZoom.x, ManualCameraZoom.y);
        yield return Line("plume {0} | hud marker {1} | fire above emit {2} | fire below emit {3}",
            plumeCopy == null ? "none" : "active at " + plumeCopy.transform.position, Active(hudObject),
            fireAbove.smokeEmitter.emit, fireBelow.smokeEmitter.emit);
        yield return Line("wake {0} at {1} size {2:0.##} x {3:0.##} colour ({4:0.##}, {5:0.##}, {6:0.##}, {7:0.###})",
            Active(wake), wake.transform.localPosition, wake.sprite.width, wake.sprite.height,
            wake.currentcolor.r, wake.currentcolor.g, wake.currentcolor.b, wake.currentcolor.a);
        yield return Line("windmeter {0} angle {1:0.##} | needle {2:0.##}", Active(gauge),
            gauge.transform.rotation.eulerAngles.x, needle.transform.localRotation.eulerAngles.y);
    }

    static string Line(string format, params object[] values)
    {
        return string.Format(CultureInfo.InvariantCulture, format, values).Replace("\n", " ");
    }

    static string Shown(bool shown)
    {
        return shown ? "shown" : "hidden";
    }

    static string Active(Component component)
    {
        return component.gameObject.activeInHierarchy ? "active" : "inactive";
    }
}
