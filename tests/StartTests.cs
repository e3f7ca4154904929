/*
 * Runs GameMain.Start on a fresh temporary data folder that holds game.cfg and Levels/one.xml,
 * with console output captured in m_Log. The tests then check where the camera was placed, which
 * file paths were logged, and that Update polls input and advances the engine. Dispose restores
 * the console and deletes the folder.
 */
using System;
using System.IO;
using Engine;
using MainObj;
using UnityEngine;
using Xunit;

public class StartTests : IDisposable
{
    private string m_strDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    private StringWriter m_Log = new StringWriter();
    private TextWriter m_Out = Console.Out;
    private GameMain m_Main = new GameMain();

    public StartTests()
    {
        Directory.CreateDirectory(Path.Combine(m_strDataPath, "Levels"));
        File.WriteAllText(Path.Combine(m_strDataPath, "game.cfg"), "");
        File.WriteAllText(Path.Combine(m_strDataPath, "Levels", "one.xml"), "");
        Application.platform = RuntimePlatform.WindowsPlayer;
        Application.dataPath = m_strDataPath;
        Camera.main = new Camera();
        Console.SetOut(m_Log);
        m_Main.Start();
    }

    public void Dispose()
    {
        Console.SetOut(m_Out);
        Directory.Delete(m_strDataPath, true);
    }

    [Fact]
    public void StartPlacesTheCameraAndLogsTheDataFiles()
    {
        Transform camera = Camera.main.transform;
        Assert.Equal((0f, 0f, 3f), (camera.position.x, camera.position.y, camera.position.z));
        Assert.Equal((0f, 0f, -1f), (camera.forward.x, camera.forward.y, camera.forward.z));
        Assert.Contains(Path.Combine(m_strDataPath, "game.cfg"), m_Log.ToString());
        Assert.Contains(Path.Combine(m_strDataPath, "Levels", "one.xml"), m_Log.ToString());
    }

    [Fact]
    public void UpdatePollsInputAndAdvancesTheEngine()
    {
        // EngineX is a singleton shared by every test, so its time is compared against the value
        // before these frames: 0.25 + 0.25 = 0.5.
        float fEngineTime = EngineX.Instance().m_fTime;
        Time.deltaTime = 0.25f;
        Input.SetFrame(true, 100, 200, new Touch[0]);
        m_Main.Update();
        Input.SetFrame(false, 100, 200, new Touch[0]);
        m_Main.Update();

        // The logged line has no space between the code and the position.
        Assert.Contains("MSG_TOUCHBEGIN100:200" + Environment.NewLine, m_Log.ToString());
        Assert.Contains("MSG_TOUCHEND100:200" + Environment.NewLine, m_Log.ToString());
        Assert.Equal(fEngineTime + 0.5f, EngineX.Instance().m_fTime);
    }
}
