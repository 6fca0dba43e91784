/*
 * Exercises the main menu and the screens it opens: navigation, sound, particle and shake toggles,
 * ball skins, the quit dialog and the achievement list. Tests click UI paths and read the result
 * back from managers, PlayerPrefs and UI components. Open is the shared entry: it moves from the
 * welcome screen to the menu when needed and then presses one menu button. Row and Text locate an
 * achievement's row and its labels. Several tests call Application.Quit and then Reboot to show
 * that a choice survives a restart.
 */
using System;
using Achievement;
using Fight;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    const string Menu = "/UIRoot/Middle/MenuUI/Center/";
    const string Set = "/UIRoot/Middle/SettingUI/";
    const string Rows = "/UIRoot/Middle/AchievementUI/Content";

    /// <summary>
    /// With no button, it only makes sure the menu is showing; the first wait lets an earlier
    /// screen change finish.
    /// </summary>
    static void Open(string button = null)
    {
        Wait(1);
        if (!Showing("MenuUI"))
        {
            Run("click /UIRoot/Bottom/WelcomeUI/PlayFree");
            Wait(1);
        }
        if (button != null)
        {
            Run("click " + Menu + button);
            Wait(1);
        }
    }

    static string Text(Transform row, string path)
    {
        return row.Find(path).GetComponent<Text>().text;
    }

    static Transform Row(EAchievementType type)
    {
        int i = AchieveManager.Instance.AchieveList.FindIndex(a => a.Data.mType == type);
        // Child 0 of the list is not an achievement row, so list index i is child i + 1, as the
        // count check in the list test shows.
        return Find(Rows).transform.GetChild(i + 1);
    }

    [Fact]
    public void MenuButtonsOpenTheirScreensAndBackLeadsHome()
    {
        Open();
        Assert.NotNull(Find("/UIRoot/Middle/MenuUI/Line"));
        const string bgBack = "/UIRoot/Bottom/BGUI/Back";
        // Each entry holds a menu button, the screen it opens and the back button tried; Setting
        // is tried with both its own Back and the shared BG back.
        foreach (string[] s in new[] { new[] { "SinglePlay", "DifficultyUI", bgBack }, new[] { "Setting", "SettingUI", Set + "Back" }, new[] { "Setting", "SettingUI", bgBack }, new[] { "Stage", "LevelUI", bgBack }, new[] { "Achievement", "AchievementUI", bgBack } })
        {
            Open(s[0]);
            Assert.True(Showing(s[1]));
            Assert.False(Showing("MenuUI"));
            Run("click " + s[2]);
            Wait(1);
            Assert.True(Showing("MenuUI"));
            Assert.False(Showing(s[1]) || Showing("WelcomeUI"));
            // The Line object is there on first arrival and after leaving a fight, but not after
            // coming back from a sub-screen.
            Assert.Null(Find("/UIRoot/Middle/MenuUI/Line"));
        }
        // Back from the menu itself returns to the welcome screen.
        Run("click /UIRoot/Bottom/BGUI/Back");
        Wait(1);
        Assert.True(Showing("WelcomeUI"));
        Assert.False(Showing("MenuUI"));
        // MultiPlay starts a fight at once, with no difficulty screen.
        Open("MultiPlay");
        Assert.Equal(EGameType.Multi, FightManager.Instance.GameType);
        Assert.Equal(101u, FightManager.Instance.CurLevelID);
        Assert.True(Showing("FightUI"));
        FightManager.Instance.ExitFight();
        Wait(1);
        Assert.NotNull(Find("/UIRoot/Middle/MenuUI/Line"));
        Assert.Empty(Errors);
    }

    [Fact]
    public void MenuTogglesFlipSoundAndParticlesSaveThemAndSlidersFollow()
    {
        // One press each mutes sound and turns particles off, and the mute is stored as MusicMute
        // 1.
        Open("Volume");
        Open("Effect");
        Assert.True(SoundManager.Instance.IsMute());
        Assert.Equal(1, PlayerPrefs.GetInt("MusicMute"));
        Assert.False(ShakePhone.Instance.NeedParticle);
        Application.Quit();
        Reboot();
        Open();
        Assert.True(SoundManager.Instance.IsMute());
        Assert.False(ShakePhone.Instance.NeedParticle);
        Slider volume = Find(Menu + "sVolume").GetComponent<Slider>(), effect = Find(Menu + "sEffect").GetComponent<Slider>();
        // After the reboot the sliders show 0 for off; pressing again turns both back on, sets
        // both mute keys and the particle key back, and moves the sliders to 1.
        Assert.Equal(0f, volume.value);
        Assert.Equal(0f, effect.value);
        Open("Volume");
        Open("Effect");
        Assert.False(SoundManager.Instance.IsMute());
        Assert.Equal(0, PlayerPrefs.GetInt("MusicMute") + PlayerPrefs.GetInt("SoundMute"));
        Assert.Equal(1, PlayerPrefs.GetInt(ShakePhone.NeedParticleKey));
        Assert.Equal(1f, volume.value);
        Assert.Equal(1f, effect.value);
    }

    [Fact]
    public void SettingStepsBallSkinsAroundBothEndsKeepsThemAndTheBallUsesIt()
    {
        Open("Setting");
        Image map = Find(Set + "Map").GetComponent<Image>();
        // The list wraps at both ends: Left from qiu1 gives qiu3, then Right gives qiu1 and then
        // qiu2.
        Assert.Equal("qiu1", map.sprite.name);
        string said = Output(() => Run("click " + Set + "Left"));
        Assert.Equal("qiu3", map.sprite.name);
        Assert.Contains("ChangePuck qiu3", said);
        Run("click " + Set + "Right");
        Assert.Equal("qiu1", map.sprite.name);
        Run("click " + Set + "Right");
        // The chosen skin is saved at once, so it is still selected after the reboot and on the
        // fight's ball.
        Assert.Equal("qiu2", SkinManager.Instance.BallSpriteName);
        Application.Quit();
        Reboot();
        Open("Setting");
        Assert.Equal("qiu2", Find(Set + "Map").GetComponent<Image>().sprite.name);
        Run("click " + Set + "Back");
        Open("MultiPlay");
        Assert.Equal("qiu2", Find("/FightRoot/ball").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Empty(Errors);
    }

    [Fact]
    public void SettingTogglesFlipTheirOverlayAndSaveEachOption()
    {
        Open("Setting");
        // Each entry holds a button, its overlay image, its PlayerPrefs key and the value stored
        // after the first click; Sound stores 1 when muted, while Shake and Particle store 0 when
        // off.
        foreach (string[] t in new[] { new[] { "Sound", "NoSound", "SoundMute", "1" }, new[] { "Shake", "NoShake", ShakePhone.ShakePhoneKey, "0" }, new[] { "Particle", "NoParticle", ShakePhone.NeedParticleKey, "0" } })
        {
            Image no = Find(Set + t[0] + "/" + t[1]).GetComponent<Image>();
            Assert.False(no.enabled);
            Run("click " + Set + t[0]);
            Assert.True(no.enabled);
            Assert.Equal(int.Parse(t[3]), PlayerPrefs.GetInt(t[2]));
            Run("click " + Set + t[0]);
            Assert.False(no.enabled);
            // A second click hides the overlay and stores the opposite value.
            Assert.Equal(1 - int.Parse(t[3]), PlayerPrefs.GetInt(t[2]));
        }
        // A third click on Sound mutes again and also sets MusicMute, so one button covers music
        // as well.
        Run("click " + Set + "Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("MusicMute"));
    }

    [Fact]
    public void EscapeOpensQuitDialogContinueClosesItQuitSavesAndEnds()
    {
        // Escape on the welcome screen opens the quit dialog, and Continue closes it without
        // leaving that screen.
        Run("key Escape");
        Wait(0.5f);
        Assert.True(Showing("QuitGameUI"));
        Run("click /UIRoot/Top/QuitGameUI/Page/Continue");
        Wait(0.5f);
        Assert.False(Showing("QuitGameUI"));
        Assert.True(Showing("WelcomeUI"));
        // Sound is muted just before quitting, and the mute is still on after the reboot, so it
        // was kept when the quit went through the dialog.
        Open("Volume");
        Run("key Escape");
        Wait(0.5f);
        Run("click /UIRoot/Top/QuitGameUI/Page/Quit");
        Assert.True(Application.QuitRequested);
        Reboot();
        Assert.True(SoundManager.Instance.IsMute());
        Assert.Empty(Errors);
    }

    [Fact]
    public void AchievementScreenListsEveryAchievementRefreshedOnEachShow()
    {
        Open("Achievement");
        var list = AchieveManager.Instance.AchieveList;
        // One row per achievement plus the first child.
        Assert.Equal(list.Count + 1, Find(Rows).transform.childCount);
        for (int i = 0; i < list.Count; i++)
        {
            Transform row = Find(Rows).transform.GetChild(i + 1);
            Assert.Equal(list[i].Data.Name_EN, Text(row, "Name"));
            Assert.Equal(list[i].Data.Desc_EN, Text(row, "Desc"));
            Assert.Equal(list[i].Data.Icon, row.Find("Icon").GetComponent<Image>().sprite.name);
        }
        // DefeatAI1 starts at 0/1 with the uncompleted mark.
        Transform easy = Row(EAchievementType.DefeatAI1);
        Assert.Equal("0/1", Text(easy, "layout/Progress"));
        Assert.True(easy.Find("UnCompleted").GetComponent<Image>().enabled);
        Run("click /UIRoot/Bottom/BGUI/Back");
        // A fight start and fight over are fed straight to AchieveManager; reopening the screen
        // then updates the same row objects, so the held easy row shows 1/1 and the completed
        // mark.
        AchieveManager.Instance.TriggerEnter(EAchievementTrigger.FightStart, EGameType.Single);
        AchieveManager.Instance.TriggerEnter(EAchievementTrigger.FightOver, 101u, 7, 2);
        Open("Achievement");
        Assert.Equal(list.Count + 1, Find(Rows).transform.childCount);
        Assert.Equal("1/1", Text(easy, "layout/Progress"));
        Assert.True(easy.Find("Completed").GetComponent<Image>().enabled);
        Assert.False(easy.Find("UnCompleted").GetComponent<Image>().enabled);
        Assert.Equal("1/5", Text(Row(EAchievementType.WinCount), "layout/Progress"));
        Assert.Empty(Errors);
    }

    [Fact]
    public void AchievementRowCapsProgressAtTheTargetAndShowsStagesAsLevelNumbers()
    {
        // Progress keys are written before the reboot so AchieveManager loads them on start.
        PlayerPrefs.SetInt("AchievementProgress_4_0", 9);
        PlayerPrefs.SetInt("AchievementProgress_1_0", 1003);
        PlayerPrefs.Save();
        Reboot();
        Open("Achievement");
        Transform wins = Row(EAchievementType.WinCount), stages = Row(EAchievementType.StagePass);
        // A stored progress of 9 against a target of 5 is shown as 5/5.
        Assert.Equal("5/5", Text(wins, "layout/Progress"));
        Assert.True(wins.Find("Completed").GetComponent<Image>().enabled);
        // A stored 1003 is shown as its level number, 3, out of 5.
        Assert.Equal("3/5", Text(stages, "layout/Progress"));
        Assert.True(stages.Find("UnCompleted").GetComponent<Image>().enabled);
    }

    [Fact]
    public void SettlementRowShowsCompletedAtTheTargetElseProgress()
    {
        // The settlement prefab is created on its own, outside any fight, to test one achievement
        // row.
        var row = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/StageSettlementUI")).transform
            .Find("Canvas1/AchieveObj/AchieveItem1").GetComponent<SettlementUI_AchieveItem>();
        AchievementData data = AchieveManager.Instance.AchieveList.Find(a => a.Data.mType == EAchievementType.WinCount).Data;
        var stat = new AchStatistic(EAchievementType.WinCount, 0);
        stat.SetProgress(4);
        row.InitItem(new AchievementInfo(data, stat));
        // Below the target the row shows progress as "4/5"; at the target it shows "Completed".
        Assert.Equal("4/5", row.Txt_Progress.text);
        Assert.Equal("Winner", row.Txt_Desc.text);
        stat.SetProgress(5);
        row.InitItem(new AchievementInfo(data, stat));
        Assert.Equal("Completed", row.Txt_Progress.text);
    }

    [Fact]
    public void SoundPlaysUnlessMutedAndShakeVibratesOnlyWhileOnAcrossRuns()
    {
        // One call plays the goal sound and one shakes, so each run prints one line of each while
        // both are on.
        Action play = () =>
        {
            SoundManager.Instance.PlayerSound("goal", 1f, SoundManager.ESourcePointType.None);
            ShakePhone.Instance.Shake();
        };
        string said = Output(play);
        Assert.Contains("AudioSource: play goal", said);
        Assert.Contains("Handheld: vibrate", said);
        Open("Setting");
        Run("click " + Set + "Sound");
        Run("click " + Set + "Shake");
        // With sound muted and shake off nothing is printed, and the same holds after the reboot.
        Assert.Equal("", Output(play));
        Application.Quit();
        Reboot();
        Assert.Equal("", Output(play));
    }
}
