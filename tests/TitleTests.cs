/*
 * Drives the title flow through the Play and Engine helpers: first-launch language and volume
 * setup in the Logo scene, the Start scene's loading screen, save slots, save deletion, iCloud
 * checks, settings, sounds, the title sprite and canvas scaling. Each test sets PlayerPrefs,
 * environment variables or save files, loads a scene or opens a screen, and advances time with
 * Engine.Run or Engine.Frame. It then asserts on prefs, shown objects, texts and the list of
 * loaded scenes. Settings such as LC_ALL and the prefs are written before the scene or screen that
 * reads them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test builds its state through Play.Begin, optionally with a platform, so platform-specific
/// screens can be checked case by case.
/// </summary>
public class TitleTests
{
    [Fact]
    public void FirstLaunchSetsTheLanguageAndFullVolumesThenLoadsStart()
    {
        // LC_ALL is set after Begin and before Load, so the Logo scene reads this locale on its
        // first launch.
        Play.Begin();
        Environment.SetEnvironmentVariable("LC_ALL", "ja_JP.UTF-8");
        Play.Load("Logo");
        Assert.Equal(3, PlayerPrefs.GetInt("language0"));
        Assert.Equal(1, PlayerPrefs.GetFloat("music"));
        Assert.Equal(1, PlayerPrefs.GetFloat("sfx"));
        // With 1.5 seconds of engine time, Logo has handed over to Start, and loadedScenes records
        // both in order.
        Engine.Run(1.5f);
        Assert.Equal(new[] { "Logo", "Start" }, Engine.loadedScenes);
    }

    /// <summary>
    /// Both zh_CN and a bare zh map to 1, zh_TW maps to 2, and any other locale, such as English or
    /// French, falls back to 0.
    /// </summary>
    [Theory]
    [InlineData("zh_CN.UTF-8", 1)]
    [InlineData("zh.UTF-8", 1)]
    [InlineData("zh_TW.UTF-8", 2)]
    [InlineData("en_GB.UTF-8", 0)]
    [InlineData("fr_FR.UTF-8", 0)]
    public void FirstLaunchMapsEachSystemLanguage(string locale, int language)
    {
        Play.Begin();
        Environment.SetEnvironmentVariable("LC_ALL", locale);
        Play.Load("Logo");
        Assert.Equal(language, PlayerPrefs.GetInt("language0"));
    }

    [Fact]
    public void LaterLaunchKeepsTheSettingsAndResetsFirstTimeOpen()
    {
        // With the three prefs already present, the launch counts as a later one: language and
        // music keep their values and only FirstTimeOpen is set back to 0.
        Play.Begin();
        PlayerPrefs.SetInt("language0", 2);
        PlayerPrefs.SetFloat("music", 0.4f);
        PlayerPrefs.SetInt("FirstTimeOpen", 1);
        Play.Load("Logo");
        Assert.Equal(2, PlayerPrefs.GetInt("language0"));
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("music"));
        Assert.Equal(0, PlayerPrefs.GetInt("FirstTimeOpen"));
    }

    [Fact]
    public void SimplifiedChineseFirstOpenHoldsTheLoadingScreenThenShowsTheTitle()
    {
        Play.Begin();
        PlayerPrefs.SetInt("language0", 1);
        PlayerPrefs.SetInt("FirstTimeOpen", 0);
        // Slot 0 holds a save with decorationlock 7; the house sprite asserted later is chosen
        // from it.
        Play.Save(0, "{\"decorationlock\":7}");
        Play.Load("Start");
        Engine.Frame();
        Assert.Equal("加载中", Play.Text("LoadingText"));
        Assert.StartsWith("slime", Play.Get<Image>("LoadingSlime").sprite.name);
        Assert.True(Play.Shown("LoadingNotice"));
        // Timing worked through: 0.5 s adds one dot to the loading text; at 4.9 s the title is
        // still hidden; at 5.1 s it is shown; 2 s later the buttons appear.
        Engine.Run(0.5f);
        Assert.Equal("加载中.", Play.Text("LoadingText"));
        Engine.Run(4.4f);
        Assert.False(Play.Shown("Title"));
        Engine.Run(0.2f);
        Assert.True(Play.Shown("Title"));
        Assert.False(Play.Shown("Loading"));
        Assert.Equal("house3", Play.Get<SpriteRenderer>("House").sprite.name);
        Assert.Equal(new[] { "开始游戏", "设置", "退出" }, new[] { "StartText", "SettingText", "ExitText" }.Select(Play.Text));
        Assert.False(Play.Shown("Buttons"));
        Engine.Run(2);
        Assert.True(Play.Shown("Buttons"));
        // Finishing the first open marks FirstTimeOpen as 1, so the next open skips the loading
        // hold.
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTimeOpen"));
    }

    [Fact]
    public void LaterOpenShowsTheTitleAtOnceAndGivesMissingPrefsDefaults()
    {
        Play.Begin();
        PlayerPrefs.SetInt("language0", 1);
        PlayerPrefs.SetInt("FirstTimeOpen", 1);
        PlayerPrefs.SetInt("autosave", 0);
        Play.Load("Start");
        Engine.Frame();
        Assert.False(Play.Shown("LoadingNotice"));
        // On a later open no loading notice is shown, and the title is up by the second frame.
        Engine.Frame();
        Assert.True(Play.Shown("Title"));
        // No slot 0 save is written here, so the house shows house0.
        Assert.Equal("house0", Play.Get<SpriteRenderer>("House").sprite.name);
        Assert.Equal(0, PlayerPrefs.GetInt("autosave"));
        // A fallback of 9 proves these keys were written rather than missing: rightdrag and
        // stafftalk default to 1 and Player to 0, while the explicit autosave of 0 is kept.
        Assert.Equal(new[] { 1, 1, 0 }, new[] { "rightdrag", "stafftalk", "Player" }.Select(k => PlayerPrefs.GetInt(k, 9)));
        Assert.Equal(1, PlayerPrefs.GetFloat("music"));
        Assert.Equal(1, PlayerPrefs.GetFloat("sfx"));
    }

    [Fact]
    public void WeGameShowsTheMinorsNoticeOnlyToListedPlayers()
    {
        // IDS.txt in streaming assets lists the user IDs that get the minors notice; only 1001 is
        // listed.
        string ids = Path.Combine(Application.streamingAssetsPath, "IDS.txt");
        File.WriteAllText(ids, "1001\n");
        try
        {
            // Cases: wegame with a listed ID shows the notice, wegame with an unlisted ID hides
            // it, and desktop hides it even for a listed ID.
            foreach (var (platform, id, shown) in new[] { (PlatFormSwitch.platform.wegame, "1001", true), (PlatFormSwitch.platform.wegame, "2002", false), (PlatFormSwitch.platform.desktop, "1001", false) })
            {
                Environment.SetEnvironmentVariable("SOCIAL_USER_ID", id);
                Play.Begin(platform);
                Play.Title();
                Assert.Equal(shown, Play.Shown("Message"));
                Assert.Equal(shown, Play.Text("MessageText0").Contains("未成年"));
            }
        }
        finally
        {
            // Emptying the ID file and clearing SOCIAL_USER_ID keeps this test's setup from
            // reaching other tests.
            File.WriteAllText(ids, "");
            Environment.SetEnvironmentVariable("SOCIAL_USER_ID", null);
        }
    }

    [Fact]
    public void SlotsShowSavedNamesAndEnableDeleteOnlyForThem()
    {
        Play.Begin();
        Play.Save(1, "{\"playerName\":\"Mia\"}");
        // Slot 2 holds text that is not a save, so its name reads "Reading..." rather than a
        // player name or "Empty".
        Play.Save(2, "not a save");
        Play.Slots();
        Assert.Equal(new[] { "Empty", "Mia", "Reading..." }, new[] { 0, 1, 2 }.Select(i => Play.Text("SlotName" + i)));
        // Delete is disabled for the empty slot 0 and enabled for slot 1, which has a name.
        Assert.False(Play.Get<Button>("DeleteButton0").interactable);
        Assert.True(Play.Get<Button>("DeleteButton1").interactable);
        Assert.Equal(new[] { "Play", "Delete", "Exit" }, new[] { "SlotPlay0", "SlotDelete0", "Return" }.Select(Play.Text));
        // Return hides the slot list and brings the title buttons back.
        Play.Get<SlotChoose>("Slots").Return();
        Assert.True(Play.Shown("Buttons"));
        Assert.False(Play.Shown("Slots"));
    }

    [Fact]
    public void DeletingAsksFirstAndRemovesOnlyThatSlot()
    {
        Play.Begin();
        Play.Save(1, "{\"playerName\":\"Mia\"}");
        Play.Save(2, "{\"playerName\":\"Ren\"}");
        SlotChoose slots = Play.Slots();
        SaveDelete dialog = Play.Get<SaveDelete>("DeleteDialog");
        slots.Delete(1);
        Assert.Equal(new[] { "Delete this save?", "Yes", "No" }, new[] { 0, 1, 2 }.Select(i => Play.Text("DeleteText" + i)));
        // Declining closes the dialog and leaves the slot 1 file in place.
        dialog.No();
        Assert.False(Play.Shown("DeleteDialog"));
        Assert.True(File.Exists(Play.SavePath(1)));
        slots.Delete(1);
        // Confirming removes only slot 1's file; slot 2 survives, and slot 1 then shows as Empty
        // with its delete button disabled.
        dialog.Yes();
        Assert.False(Play.Shown("DeleteDialog"));
        Assert.False(File.Exists(Play.SavePath(1)));
        Assert.True(File.Exists(Play.SavePath(2)));
        Assert.Equal("Empty", Play.Text("SlotName1"));
        Assert.False(Play.Get<Button>("DeleteButton1").interactable);
    }

    [Fact]
    public void StartingANamedSlotLoadsTheShopAndAnEmptyOneNewGame()
    {
        Play.Begin();
        Play.Save(1, "{\"playerName\":\"Mia\"}");
        Play.Slots().StartGame(1);
        // StartGame stores the chosen slot index in the Player pref before anything loads.
        Assert.Equal(1, PlayerPrefs.GetInt("Player"));
        Assert.False(Play.Shown("NewGameLoadingNotice"));
        // After 0.06 s the loading text shows a percentage, and by 0.16 s the shop scene "AF" is
        // loaded, because slot 1 has a named save.
        Engine.Run(0.06f);
        Assert.Matches("^Loading [0-9]+%$", Play.Text("NewGameLoadingText"));
        Engine.Run(0.1f);
        Assert.Equal("AF", Engine.loadedScenes.Last());

        Play.Begin();
        // Slot 2 has no save, so starting it loads NewGame within 0.2 s.
        Play.Slots().StartGame(2);
        Engine.Run(0.2f);
        Assert.Equal(2, PlayerPrefs.GetInt("Player"));
        Assert.Equal("NewGame", Engine.loadedScenes.Last());
    }

    [Fact]
    public void ICloudChecksOnIOSShowTheLocalDateAndHoldAnEmptyUpload()
    {
        // On the default platform the iCloud buttons stay hidden; they appear only once the
        // platform is ios.
        Play.Begin();
        Play.Slots();
        Assert.False(Play.Shown("iCloudUpload"));

        Play.Begin(PlatFormSwitch.platform.ios);
        Play.Save(0, "{\"playerName\":\"Mia\"}");
        SlotChoose slots = Play.Slots();
        Assert.True(Play.Shown("iCloudUpload"));
        Assert.True(Play.Shown("iCloudDownload"));
        slots.IcloudUploadCheck(0);
        Engine.Frame();
        Assert.True(Play.Shown("iCloudNotice"));
        // The upload prompt puts the local file's last write time next to "Empty" for the missing
        // iCloud save; confirm stays enabled because a local save exists.
        Assert.Equal("Local save date:  " + File.GetLastWriteTime(Play.SavePath(0)) + "\niCloud save date: Empty\n" + "Upload this save to iCloud? The iCloud save will be replaced.", Play.Text("iCloudText"));
        Assert.True(Play.Get<Button>("iCloudConfirmButton").interactable);
        // Slot 2 has no local save, so uploading it keeps confirm disabled.
        slots.IcloudUploadCheck(2);
        Engine.Frame();
        Assert.False(Play.Get<Button>("iCloudConfirmButton").interactable);
        Assert.Equal("Confirm", Play.Text("iCloudConfirm"));
    }

    [Fact]
    public void DownloadWithNoICloudSaveHoldsConfirm()
    {
        Play.Begin(PlatFormSwitch.platform.ios);
        Play.Save(0, "{\"playerName\":\"Mia\"}");
        SlotChoose slots = Play.Slots();
        // With no iCloud save to download, confirm stays disabled, and a second check of the same
        // slot leaves it disabled.
        slots.IcloudDownloadCheck(0);
        Engine.Frame();
        Assert.EndsWith("This device's save will be replaced.", Play.Text("iCloudText"));
        Assert.False(Play.Get<Button>("iCloudConfirmButton").interactable);
        slots.IcloudDownloadCheck(0);
        Engine.Frame();
        Assert.False(Play.Get<Button>("iCloudConfirmButton").interactable);
    }

    [Fact]
    public void SettingsOpenWithTheStoredValuesAndTexts()
    {
        Play.Begin();
        PlayerPrefs.SetInt("language0", 2);
        PlayerPrefs.SetFloat("music", 0.4f);
        PlayerPrefs.SetFloat("sfx", 0.6f);
        // The fullScreen pref is used as the resolution dropdown index: 3 selects the 1280x720
        // entry and 6 the full-screen one.
        PlayerPrefs.SetInt("fullScreen", 3);
        PlayerPrefs.SetInt("autosave", 0);
        Play.Title().Setting();
        Setting s = Play.Get<Setting>("Settings");
        Assert.Equal(2, s.language.value);
        Assert.Equal(0.4f, s.Music.value);
        Assert.Equal(0.6f, s.SFX.value);
        // Language 2 gives the traditional Chinese labels, the same language that zh_TW maps to.
        Assert.Equal(new[] { "語言", "製作人員", "關閉" }, new[] { 0, 5, 7 }.Select(i => Play.Text("SettingText" + i)));
        Assert.Equal(new[] { "自動存檔", "右鍵拖動", "員工對話" }, new[] { 0, 1, 2 }.Select(i => Play.Text("SwitchText" + i)));
        Assert.Equal(new[] { "1280x720", "全螢幕" }, new[] { 3, 6 }.Select(i => s.Resolution.options[i].text));
        Assert.Equal(3, s.Resolution.value);
        Assert.False(Play.Shown("ResolutionPanel"));
        Assert.False(Play.Shown("AutosaveOn"));
        Assert.True(Play.Shown("StaffTalkOn"));
        s.CreditButton();
        s.AchievementOpen();
        Assert.True(Play.Shown("Credits"));
        Assert.True(Play.Shown("Achievements"));
    }

    [Fact]
    public void SettingsStoreTheChosenLanguageVolumesAndSwitches()
    {
        Play.Begin();
        StartControl title = Play.Title();
        title.Setting();
        Setting s = Play.Get<Setting>("Settings");
        // ChangeLanguage stores the dropdown value at once and relabels the settings screen to
        // language 3.
        s.language.value = 3;
        s.ChangeLanguage();
        Assert.Equal(3, PlayerPrefs.GetInt("language0"));
        Assert.Equal("言語", Play.Text("SettingText0"));
        // From the defaults, each toggle writes 0 and hides its on marker; calling the autosave
        // toggle again turns it back on.
        s.setprefabAutosave();
        s.setprefabStafftalk();
        s.setprefabRightDrag();
        Assert.Equal(new[] { 0, 0, 0 }, new[] { "autosave", "stafftalk", "rightdrag" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.False(Play.Shown("AutosaveOn"));
        Assert.False(Play.Obj("StaffTalkOn").activeSelf);
        Assert.False(Play.Obj("RightDragOn").activeSelf);
        s.setprefabAutosave();
        Assert.True(Play.Shown("AutosaveOn"));
        s.language.value = 2;
        s.Music.value = 0.25f;
        s.SFX.value = 0.5f;
        // Confirm stores language and both volumes, applies the music volume to BGmusic, relabels
        // the title and hides Settings.
        s.Confirm();
        Assert.Equal(2, PlayerPrefs.GetInt("language0"));
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("music"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("sfx"));
        Assert.Equal(0.25f, title.BGmusic.volume);
        Assert.Equal("開始遊戲", Play.Text("StartText"));
        Assert.False(Play.Shown("Settings"));
        Engine.Frame();
        // Start appears only once after a frame, so confirming does not reload the scene, unlike a
        // resolution change.
        Assert.Single(Engine.loadedScenes, "Start");
    }

    [Fact]
    public void DefaultFollowsTheSystemLanguageAndFullVolumes()
    {
        Play.Begin();
        PlayerPrefs.SetFloat("music", 0.2f);
        Play.Title().Setting();
        // The locale is set after Settings is opened, so Default reads the system language at the
        // time it is called.
        Environment.SetEnvironmentVariable("LC_ALL", "ja_JP.UTF-8");
        Play.Get<Setting>("Settings").Default();
        Assert.Equal(3, PlayerPrefs.GetInt("language0"));
        Assert.Equal(1, PlayerPrefs.GetFloat("music"));
        Assert.Equal("言語", Play.Text("SettingText0"));
    }

    [Theory]
    [InlineData(3, 1280, 720, false)]
    [InlineData(6, 1920, 1080, true)]
    public void ANewResolutionReloadsTheTitle(int index, int width, int height, bool fullScreen)
    {
        Play.Begin();
        Play.Title().Setting();
        Setting s = Play.Get<Setting>("Settings");
        // Index 3 gives 1280x720 windowed, and index 6 gives 1920x1080 full screen.
        s.Resolution.value = index;
        s.ChangeResolution();
        s.Close();
        Assert.Equal(new object[] { width, height, fullScreen }, new object[] { Screen.width, Screen.height, Screen.fullScreen });
        Engine.Frame();
        // After Close and one frame, Start is loaded a second time.
        Assert.Equal(new[] { "Start", "Start" }, Engine.loadedScenes);
    }

    [Fact]
    public void ExitLeaderboardAndTitleSounds()
    {
        // The money is written through the shop before Begin, and persistentDataPath is put back
        // afterwards, so the leaderboard reports the same 700.
        Play.Shop().setmoney(700);
        string kept = Application.persistentDataPath;
        Play.Begin();
        Application.persistentDataPath = kept;
        PlayerPrefs.SetFloat("music", 0.6f);
        PlayerPrefs.SetFloat("sfx", 0.3f);
        StartControl title = Play.Title();
        Assert.Equal(0.6f, title.BGmusic.volume);
        title.ButtonClick();
        Assert.True(title.Button.isPlaying);
        Assert.Equal(0.3f, title.Button.volume);
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured only while the leaderboard is shown and restored before the
        // assertion.
        Console.SetOut(output);
        title.ShowLeaderBoard();
        Console.SetOut(console);
        Assert.Contains("money: 700", output.ToString());
        title.ExitButton();
        Assert.True(Engine.quitted);
    }

    [Theory]
    [InlineData(null, "title_cn")]
    [InlineData(1, "title_cn")]
    [InlineData(3, "title")]
    public void TitleSpriteFollowsTheLanguage(int? language, string sprite)
    {
        Play.Begin();
        if (language != null)
        {
            PlayerPrefs.SetInt("language0", language.Value);
        }
        PlayerPrefs.SetInt("FirstTimeOpen", 1);
        Play.Title();
        Assert.Equal(sprite, Play.Get<SpriteRenderer>("Title").sprite.name);
    }

    [Fact]
    public void WideScreensScaleTheCanvas()
    {
        Play.Begin();
        Screen.currentResolution = new Resolution { width = 2560, height = 1080 };
        try
        {
            Play.Load("Start");
            Engine.Frame();
            // Worked numbers: 2560/1080 ≈ 2.370, 16/9 ≈ 1.778, so the expected x scale is about
            // 1.333, checked to 4 decimals.
            Assert.Equal(2560f / 1080f / (16f / 9f), Play.Obj("Canvas").transform.localScale.x, 4);
        }
        finally
        {
            // The resolution is set back to 1920x1080 even if an assertion fails.
            Screen.currentResolution = new Resolution { width = 1920, height = 1080 };
        }
    }
}
