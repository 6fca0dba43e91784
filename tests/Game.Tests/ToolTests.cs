/*
 * Exercises the project's test and helper components one at a time, each on a freshly built object
 * or UI piece: level-test buttons, list filling, star and tween animations, mesh drawing, panel
 * toggles, a sample UI's lifecycle hooks, localization picks, the screen and file debug log, and
 * the JSON array type. Components are added through console commands or directly, driven through
 * GUI clicks at fixed coordinates, direct calls or waits on the game clock, and then their visible
 * state is asserted. Several setups keep the object inactive while adding components, so that
 * fields are set before the components' enable and start hooks run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Assets.Script.Common;
using BRARIRA.Tweens;
using com.adjust.sdk;
using Fight;
using Localization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolTests : GameTest
{
    /// <summary>
    /// Path of the settlement prefab once it is instantiated, with the "(Clone)" suffix Unity adds
    /// to instantiated objects.
    /// </summary>
    const string Star = "/UIRoot/Top/StageSettlementUI(Clone)/Canvas1/Star";
    static readonly Color Red = new Color(1, 0, 0, 1), Blue = new Color(0, 0, 1, 1);

    static bool[] Shown(Image[] images)
    {
        // Enabled flags in array order, so a star reveal can be compared step by step.
        return images.Select(i => i.enabled).ToArray();
    }

    [Fact]
    public void LevelTestButtonsEnterSingleAndTwoPlayerFights()
    {
        Run("add /Main LevelTest");
        Run("set /Main LevelTest.LevelID 101");
        // The two GUI points hit the level-test buttons: the upper one starts a single-player
        // fight with the AI component enabled, the lower one a two-player fight with it disabled.
        Run("gui 50 30");
        Assert.Equal(EGameType.Single, FightManager.Instance.GameType);
        Assert.True(Field<Behaviour>(FightManager.Instance, "_ai").enabled);
        Run("gui 50 220");
        Assert.Equal(EGameType.Multi, FightManager.Instance.GameType);
        Assert.False(Field<Behaviour>(FightManager.Instance, "_ai").enabled);
        // Both buttons load the LevelID set earlier, 101.
        Assert.Equal(101u, FightManager.Instance.CurLevelData.ID);
        Assert.True(UIManager.Instance.IsTheUIShowing("FightUI"));
        Wait(1);
        Assert.Empty(Errors);
    }

    [Fact]
    public void DestorySelfTestFillsCountRowsAndReusesThem()
    {
        Run("call CommonFunction.InstantiateGameObject UI/DestorySelfTest &/UIRoot/Middle");
        Transform list = Find("/UIRoot/Middle/DestorySelfTest(Clone)").transform;
        Run("set /UIRoot/Middle/DestorySelfTest(Clone) DestorySelfTest.Count 3");
        // With Count 3 the list fills three rows whose texts are their indexes 0 to 2.
        Run("gui 150 150");
        Assert.Equal(new[] { "0", "1", "2" }, list.GetComponentsInChildren<Text>().Select(t => t.text));
        list.GetComponent<DestorySelfTest>().Count = 1;
        Run("gui 150 150");
        // Setting Count to 1 keeps all four children, the template and three rows, and deactivates
        // the rows it no longer needs, so only child 1 stays active.
        Assert.Equal(4, list.childCount);
        Assert.Equal(new[] { false, true, false, false }, Enumerable.Range(0, 4).Select(i => list.GetChild(i).gameObject.activeSelf));
        Assert.Empty(Errors);
    }

    [Fact]
    public void StarAnimTestRevealsTheStarsOneAfterAnother()
    {
        Run("call CommonFunction.InstantiateGameObject UI/StageSettlementUI &/UIRoot/Top");
        Run("add " + Star + " StarAnimTest");
        // The star field is set by reference to the prefab's three star images.
        Run("set " + Star + " StarAnimTest.Stars [&Star1,&Star2,&Star3]");
        Image[] stars = Find(Star).GetComponent<StarAnimTest>().Stars;
        Run("gui 50 50");
        // The first star appears at once, fully transparent and at three times its size; the next
        // one follows after a quarter second.
        Assert.Equal(new[] { true, false, false }, Shown(stars));
        Assert.Equal(0f, stars[0].color.a);
        Assert.Equal(3f, stars[0].transform.localScale.x);
        Wait(0.25f);
        Assert.Equal(new[] { true, true, false }, Shown(stars));
        Wait(0.5f);
        // Three quarters of a second after the start, the last star has reached full alpha, unit
        // scale and its resting position.
        Assert.True(stars[2].enabled);
        Assert.Equal(1f, stars[2].color.a);
        Assert.Equal(Vector3.one, stars[2].transform.localScale);
        Assert.Equal(new Vector2(117, 261), stars[2].rectTransform.anchoredPosition);
        Assert.Empty(Errors);
    }

    [Fact]
    public void TestDrawLineBuildsItsTexturedFanOnStartAndThePyramidOnCall()
    {
        GameObject go = new GameObject("Drawer");
        // The object stays inactive until the texture is set, so the first frame step builds the
        // mesh with it.
        go.SetActive(false);
        go.AddComponent<TestDrawLine>().texture2D = Resources.Load<Texture2D>("Sprites/table1");
        go.SetActive(true);
        EngineLoop.Step();
        GameObject fan = Find("/cc");
        // Nine indices give three triangles that all share vertex 0, a fan over vertices 1 to 4.
        Assert.Equal(new[] { 0, 1, 2, 0, 2, 3, 0, 3, 4 }, fan.GetComponent<MeshFilter>().sharedMesh.triangles);
        Assert.Equal("table1", fan.GetComponent<MeshRenderer>().sharedMaterial.mainTexture.name);
        Run("call /Drawer TestDrawLine.DrawShape2");
        // The second shape is the only mesh in the scene with four vertices; its 12 indices make
        // four triangles, with one UV per vertex.
        Mesh pyramid = UnityEngine.Object.FindObjectsOfType<MeshFilter>().Select(f => f.sharedMesh).Single(m => m.vertices.Length == 4);
        Assert.Equal(12, pyramid.triangles.Length);
        Assert.Equal(4, pyramid.uv.Length);
        Assert.Empty(Errors);
    }

    [Fact]
    public void GMToolShowsAndHidesItsPanels()
    {
        Run("add /UIRoot GMTool");
        Run("set /UIRoot GMTool.up &Top");
        Run("set /UIRoot GMTool.down &Bottom");
        Run("call /UIRoot GMTool.CloseUp");
        Run("call /UIRoot GMTool.CloseDown");
        // Once closed, neither panel resolves by path.
        Assert.Null(Find("/UIRoot/Top") ?? Find("/UIRoot/Bottom"));
        Run("call /UIRoot GMTool.OpenDown");
        // Opening the lower panel brings back the welcome screen under it while the upper panel
        // stays closed.
        Assert.NotNull(Find("/UIRoot/Bottom/WelcomeUI"));
        Assert.Null(Find("/UIRoot/Top"));
        Run("call /UIRoot GMTool.OpenUp");
        Assert.NotNull(Find("/UIRoot/Top"));
    }

    [Fact]
    public void TestUILogsItsHooksTakesClicksAndClosesAfterItsMove()
    {
        List<string> log = new List<string>();
        // Every Unity log message goes into a list, so the order of the UI's lifecycle hooks can
        // be checked at the end.
        Application.LogCallback hook = (m, s, t) => log.Add(m);
        Application.logMessageReceived += hook;
        bool closed = false;
        Run("call UIManager.ShowGameUI TestUI a b");
        Text title = Find("/UIRoot/Bottom/TestUI/Title").GetComponent<Text>();
        Run("click /UIRoot/Bottom/TestUI/Click1");
        // Each button writes its own name into the title.
        Assert.Equal("click1", title.text);
        Run("click /UIRoot/Bottom/TestUI/Click2");
        Assert.Equal("click2", title.text);
        UIManager.Instance.CloseGameUI("TestUI", () => closed = true);
        // At 0.9 seconds the close animation is still running and the UI is still visible. By 1.1
        // seconds the callback has run and the object is gone.
        Wait(0.9f);
        Assert.False(closed);
        Assert.True(title.gameObject.activeInHierarchy);
        Wait(0.2f);
        // The hook comes off before the asserts, so a failed assertion cannot leave it attached
        // for later tests.
        Application.logMessageReceived -= hook;
        Assert.True(closed);
        Assert.Null(Find("/UIRoot/Bottom/TestUI"));
        Assert.Equal(new[] { "TestUI OnInitialize", "TestUI OnShow a b", "TestUI DoShowAnimation", "BtnEvnt_Click1", "BtnEvnt_Click2",
            "TestUI OnClose", "TestUI DoCloseAnimation", "TestUI DoCloseAnimation Callback" }, log);
    }

    [Fact]
    public void FpsDisplayShowsSixtyFps()
    {
        Run("add /Main UnityCommon.FpsDisplay");
        Wait(1.1f);
        // One wait of a little more than a second lets the counter finish a full sample before it
        // reports.
        Assert.Equal("60 FPS", Find("/Main").GetComponent<Text>().text);
    }

    [Fact]
    public void TweenPositionPlaysAfterItsDelayLoopsBackAndStops()
    {
        TweenPosition tween = new GameObject("T").AddComponent<TweenPosition>();
        tween.End = new Vector3(0, 60, 0);
        tween.Delay = 0.5f;
        tween.IsLoop = true;
        tween.Play();
        Wait(0.5f);
        // Nothing moves during the half-second delay. After that y rises 15 per quarter second, a
        // one-second run to 60.
        Assert.Equal(0f, tween.transform.localPosition.y, 1);
        Wait(0.25f);
        Assert.Equal(15f, tween.transform.localPosition.y, 1);
        Wait(1f);
        // At 1.25 seconds into the run, y has reached 60 and then moved back down a quarter
        // second's worth to 45, so the loop goes back and forth instead of jumping to the start.
        Assert.Equal(45f, tween.transform.localPosition.y, 1);
        tween.Stop();
        Wait(0.5f);
        // After Stop, y stays where it was.
        Assert.Equal(45f, tween.transform.localPosition.y, 1);
    }

    [Fact]
    public void TweensPlayOnStartOnEnableOrOnlyWhenCalled()
    {
        GameObject go = new GameObject("T");
        go.SetActive(false);
        Image image = go.AddComponent<Image>();
        TweenColor color = go.AddComponent<TweenColor>();
        color.TweenWhen = EPlayWhen.OnEnable;
        color.Original = Red;
        color.End = Blue;
        int colored = 0;
        color.OnCompleted = () => colored++;
        TweenGroupAlpha alpha = go.AddComponent<TweenGroupAlpha>();
        alpha.TweenWhen = EPlayWhen.Start;
        int done = 0;
        alpha.OnCompleted = () => done++;
        go.AddComponent<TweenPosition>().End = Vector3.one;
        go.SetActive(true);
        // The OnEnable colour tween sets its start colour as soon as the object is activated.
        Assert.Equal(Red, image.color);
        Wait(1.1f);
        Assert.Equal(Blue, image.color);
        Assert.Equal(1f, go.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(1, done);
        // The position tween has no play trigger set, so it never starts and the position stays at
        // zero.
        Assert.Equal(Vector3.zero, go.transform.localPosition);
        go.GetComponent<CanvasGroup>().alpha = 0.5f;
        go.SetActive(false);
        // Deactivating the object puts the colour back to the original.
        Assert.Equal(Red, image.color);
        go.SetActive(true);
        Wait(0.5f);
        go.SetActive(false);
        // A restart halfway through does not call the completion callback for the cut-short run,
        // so the count reaches 2 only after the next full run.
        go.SetActive(true);
        Wait(1.1f);
        Assert.Equal(Blue, image.color);
        Assert.Equal(2, colored);
        // The Start-triggered alpha tween does not play again on re-enable, so the alpha of 0.5
        // set by hand stays.
        Assert.Equal(0.5f, go.GetComponent<CanvasGroup>().alpha);
        Assert.Empty(Errors);
    }

    [Fact]
    public void LocalizationTakesTheAppLanguageEntryElseTheFirst()
    {
        Sprite cn = Resources.Load<Sprite>("Sprites/star_gray"), en = Resources.Load<Sprite>("Sprites/star_light");
        GameObject go = new GameObject("L");
        go.SetActive(false);
        LocalizationBtn btn = go.AddComponent<LocalizationBtn>();
        go.AddComponent<UIButton>();
        // The button has only a Chinese entry, and that first entry is the fallback whose pressed
        // sprite the test expects.
        btn.Datas = new[] { new LocalizationBtn.LBData { language = EAppLanguage.SimpleChinese, normal = cn, pressed = en } };
        LocalizationImage image = go.AddComponent<LocalizationImage>();
        image.Datas = new[] { new LocalizationImage.LIData { language = EAppLanguage.SimpleChinese, sprite = cn },
            new LocalizationImage.LIData { language = EAppLanguage.English, sprite = en } };
        LocalizationSprite sprite = go.AddComponent<LocalizationSprite>();
        sprite.Datas = new[] { new LocalizationSprite.LIData { language = EAppLanguage.English, sprite = en } };
        go.SetActive(true);
        EngineLoop.Step();
        Assert.Same(en, go.GetComponent<UIButton>().spriteState.pressedSprite);
        Assert.Same(en, go.GetComponent<Image>().sprite);
        // The sprite component has only an English entry and ends up on a SpriteRenderer the test
        // never adds itself.
        Assert.Same(en, go.GetComponent<SpriteRenderer>().sprite);
        // Russian has no entry, so the image falls back to its first entry, the Chinese sprite.
        image.ChangeLanguage(EAppLanguage.Russia);
        Assert.Same(cn, go.GetComponent<Image>().sprite);
        Assert.Empty(Errors);
    }

    [Fact]
    public void ErrorsReachTheScreenAndAfterSetWriteLogTheDayFile()
    {
        string file = Path.Combine(DataPath, "log", "log_" + DateTime.Today.ToString("yyyyMMdd") + ".txt");
        try
        {
            Run("call MDebug.Warning quiet");
            Run("call MDebug.Error boom");
            // With the default screen level, only the error reaches the screen label and the
            // warning stays off it.
            Assert.Equal("Error: boom\n", string.Join("|", GUI.LastLabels));
            MDebug.CurrentScreenLevels = LogLevel.Warning;
            Run("call MDebug.Log hidden");
            Run("call MDebug.Error alsohidden");
            Run("call MDebug.Warning kept");
            // At Warning level the screen shows only the warning: the later log and error are both
            // left off.
            Assert.Equal("Error: boom\n\nWarning: kept\n", string.Join("|", GUI.LastLabels));
            // No day file is written before SetWriteLog.
            Assert.False(File.Exists(file));
            MDebug.CurrentScreenLevels = LogLevel.All;
            Run("call MDebug.SetWriteLog true");
            Run("call MDebug.Warning seen");
            Debug.LogException(new InvalidOperationException("bad"));
            EngineLoop.Step();
            // An exception logged through Unity reaches the screen too, after the earlier text.
            Assert.EndsWith("Warning: seen\n\nException: InvalidOperationException: bad\n", GUI.LastLabels[0]);
            string text = "";
            // The day file is polled every 20 ms, about two seconds at most, instead of being read
            // once.
            for (int i = 0; i < 100 && !text.Contains("bad"); i++, Thread.Sleep(20))
                text = File.Exists(file) ? File.ReadAllText(file) : "";
            Assert.Contains(" [SYS_Error]: InvalidOperationException: bad\n", text);
            // The warning reaches the screen but the file only gets the error.
            Assert.DoesNotContain("seen", text);
        }
        finally
        {
            // The finally block turns the file writing and the screen log back off and resets the
            // screen level, even when an assertion above has failed.
            MDebug.SetWriteLog(false);
            MDebug.CurrentScreenLevels = LogLevel.Error;
            MDebug.Release();
            // MDebug stays hooked to the log: keep the screen log out of the later tests.
            MDebug.SetScreenDebug(false);
        }
    }

    [Fact]
    public void JSONArrayAppendsPastTheEndRemovesAndPrintsBothForms()
    {
        JSONArray a = new JSONArray();
        JSONNode x = "x";
        a.Add(x);
        // An index past the end, a negative index and a string key all append, giving x, y, z, x.
        a[10] = "y";
        a[-1] = "z";
        a["key"] = x;
        Assert.Equal(4, a.Count);
        Assert.Equal("y", (string)a[1]);
        // Reading past the end or by key returns a lazy creator instead of throwing.
        Assert.IsType<JSONLazyCreator>(a[4]);
        Assert.IsType<JSONLazyCreator>(a["y"]);
        // Removing by an index past the end returns null. Removing by node takes out the first
        // match each time, and a node that is not in the array comes back unchanged.
        Assert.Null(a.Remove(4));
        Assert.Equal("z", (string)a.Remove(2));
        Assert.Same(x, a.Remove(x));
        Assert.Same(x, a.Remove(x));
        JSONNode absent = "w";
        Assert.Same(absent, a.Remove(absent));
        Assert.Equal("[ \"y\" ]", a.ToString());
        a[0] = "v";
        // Writing through the lazy creator at index 7 appends a new array that holds "n".
        a[7][0] = "n";
        Assert.Equal("[ \"v\", [ \"n\" ] ]", a.ToString());
        // The indented form puts the given prefix at the start of each new line, and an empty
        // array prints as "[  ]".
        Assert.Equal("[ \n-   \"v\", \n-   [ \n-      \"n\"\n-   ]\n-]", a.ToString("-"));
        Assert.Equal("[  ]", new JSONArray().ToString());
        MemoryStream bytes = new MemoryStream();
        a.Serialize(new BinaryWriter(bytes));
        // The binary form is compared byte by byte, nested array included.
        Assert.Equal(new byte[] { 1, 2, 0, 0, 0, 3, 1, (byte)'v', 1, 1, 0, 0, 0, 3, 1, (byte)'n' }, bytes.ToArray());
    }
}
