using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's statics and frame loop are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene with a save folder of its own, and puts back the statics that the
/// tests set.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly Scene scene;
    protected readonly string saveFile;

    protected SceneTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
        saveFile = Path.Combine(Application.persistentDataPath, "savegame.txt");
        scene = Scene.Build();
    }

    protected void Send(string message)
    {
        scene.ui.gameObject.SendMessage(message);
    }

    public void Dispose()
    {
        GameDataManager.ActiveShip = 0;
        GameDataManager.playerNavy = 0;
        GameDataManager.skirmish = false;
        GameDataManager.startRender = true;
        GameDataManager.HUDActive = true;
        GameDataManager.isNight = false;
        GameDataManager.CurrentGameOptions[(int)PanelGameOptions.AftDeckhouse] = 0;
        Windmeter.windmeterenabled = false;
        Windmeter.winddirection = 0f;
        ManualCameraZoom.x = 0f;
        ManualCameraZoom.y = 0f;
        if (Directory.Exists(Application.persistentDataPath))
        {
            Directory.Delete(Application.persistentDataPath, true);
        }
    }
}
