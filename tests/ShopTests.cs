/*
 * Shop scene tests: each builds a fresh shop from a JSON save through Play.Shop, calls the
 * returned controller, edits AF.User.user directly and checks shown objects, texts, prefs and save
 * files. Helpers build storage items, report the shown tutorial pointer, press keys a frame apart
 * and draw 300 random orders to check their shapes and prices; timing is checked through 0.02
 * second frames.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Builds a storage item: id at index 0, attack at 4, material at 5, intelligence at 7 and "0"
    /// elsewhere; Item(151, 2, 12, 2) gives 151,0,0,0,12,2,0,2.
    /// </summary>
    static List<string> Item(int id, int material, int attack, int intelligence)
    {
        return new List<string> { id.ToString(), "0", "0", "0", attack.ToString(), material.ToString(), "0", intelligence.ToString() };
    }

    static int ShownPointer()
    {
        // Index of the first shown object among Pointer0 to Pointer6, or -1 when none is, the
        // value the tutorial state 11 row expects.
        return Enumerable.Range(0, 7).FirstOrDefault(i => Play.Shown("Pointer" + i), -1);
    }

    /// <summary>
    /// A press lasts only until its frame clears the keys, so each key gets its own frame; pressing
    /// all first would put every key down in one frame.
    /// </summary>
    static void Keys(IEnumerable<KeyCode> keys)
    {
        foreach (KeyCode key in keys)
        {
            Engine.Press(key);
            Engine.Frame();
        }
    }

    [Fact]
    public void TheShopDayStartsWithWelcomeMoneyPetTutorialAndOrders()
    {
        MainControl mc = Play.Shop("{\"money\":500,\"PetID\":1}");
        Engine.Frame();
        Assert.Equal("Welcome back to the shop!", Play.Text("Info"));
        Assert.Equal("500", Play.Text("Money"));
        // The pet is an instantiated copy, so its name carries the (Clone) suffix that
        // GameObject.Clone adds.
        Assert.Equal("Dog(Clone)", mc.Pet.name);
        Assert.Equal(-8, AF.UI_s.ShopItemButtons[25].transform.position.y);
        Assert.Equal(0, ShownPointer());
        Assert.Equal("Open the order board to see what customers want.", Play.Text("TutorText"));
        Assert.False(Play.Shown("NPC"));
        Assert.Equal("W351@N1", PlayerPrefs.GetString("RMRequirement"));
        Assert.StartsWith("W351@N", PlayerPrefs.GetString("RMRequirement2"));
        Assert.False(mc.AdvantureAuto);
    }

    [Fact]
    public void TheFirstCustomerComesOnceOnTheFirstDay()
    {
        Play.Shop();
        Assert.Equal("Welcome to your new shop! Let me show you around.", Play.Text("NPCLine"));
        Assert.Equal(2, AF.User.user.Mission[0]);
        Assert.Equal(0, ShownPointer());
        // The array is 2 followed by 307 zeros, 308 entries, so mission 0 starts at 2 as the first
        // shop left it, and no customer is expected.
        Play.Shop("{\"Mission\":[2" + string.Concat(Enumerable.Repeat(",0", 307)) + "]}");
        Assert.False(Play.Shown("NPC"));
    }

    /// <summary>
    /// Each row is a tutorial state, the pointer index expected shown (-1 for none) and the number
    /// of the string expected in the tutor bubble, compared through AF.MC.GetString rather than
    /// fixed text.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 2)]
    [InlineData(2, 1, 3)]
    [InlineData(3, 2, 5)]
    [InlineData(4, 3, 10)]
    [InlineData(5, 0, 12)]
    [InlineData(6, 4, 13)]
    [InlineData(8, 1, 15)]
    [InlineData(9, 5, 23)]
    [InlineData(10, 3, 32)]
    [InlineData(11, -1, 33)]
    public void EachTutorialStateShowsItsStep(int state, int pointer, int bubble)
    {
        Play.Shop("{\"tutorial\":" + state + "}");
        Assert.Equal(pointer, ShownPointer());
        Assert.Equal(AF.MC.GetString(bubble), Play.Text("TutorText"));
    }

    [Fact]
    public void OnIOSEarnedAchievementsAreReportedAgainAndTheDragonTurnsOnAutoAdventure()
    {
        // 123 achievement flags with only 73 and 80 true; the iOS shop is expected to report
        // exactly those, keyed by index, and the desktop shop none.
        string earned = "{\"achievement\":[" + string.Join(",", Enumerable.Range(0, 123).Select(i => i == 73 || i == 80 ? "true" : "false")) + "]}";
        MainControl mc = Play.Shop(earned, PlatFormSwitch.platform.ios);
        Assert.Equal(new[] { "73", "80" }, Social.progress.Keys.OrderBy(k => k));
        Assert.True(mc.AdvantureAuto);
        Play.Shop(earned);
        Assert.Empty(Social.progress);
    }

    [Fact]
    public void TutorialBubblesRunInSequenceAndStopOnceClosed()
    {
        MainControl mc = Play.Shop("{\"tutorial\":99}");
        Assert.False(Play.Shown("Tutor"));
        AF.User.user.tutorial = 11;
        // State 11 with bubbles 33 and 34: 33 shows at once, 34 by 3 seconds (150 frames of 0.02),
        // and 3 seconds later the tutorial is expected at 99.
        mc.ShowTutorial(33, 34);
        Assert.Equal("That's all the basics.", Play.Text("TutorText"));
        Engine.Run(3);
        Assert.Equal("Good luck with your shop!", Play.Text("TutorText"));
        Assert.Equal(11, AF.User.user.tutorial);
        Engine.Run(3);
        Assert.Equal(99, AF.User.user.tutorial);
        mc.ShowTutorial(2, 3);
        // At state 99 the bubble is expected not to change at once: bubble 2 appears after 245
        // frames but within 255, between 4.9 and 5.1 seconds.
        Engine.Run(4.9f);
        Assert.Equal("Good luck with your shop!", Play.Text("TutorText"));
        Engine.Run(0.2f);
        Assert.Equal("Open the order board to see what customers want.", Play.Text("TutorText"));
        Play.Get<TutorUI>("Tutor").CloseButton();
        mc.SetTutorUI(5);
        Assert.False(Play.Shown("Tutor"));
    }

    [Fact]
    public void MoneyClampsAtZeroAndTheInfoLogShowsTheNewestLine()
    {
        MainControl mc = Play.Shop("{\"tutorial\":99,\"money\":30}");
        // From 30 coins the result is expected to clamp at 0 rather than go negative, and the
        // money leaderboard gets that 0.
        mc.setmoney(-20);
        Assert.Equal(0, mc.getmoney());
        Assert.Equal("0", Play.Text("Money"));
        Assert.Equal(0, Social.scores[Achievement.MoneyLeaderboard]);
        for (int i = 0; i < 25; i++)
        {
            mc.RenewInfo("line " + i);
        }
        Engine.Frame();
        Assert.Equal("line 24", Play.Text("Info"));
        mc.RenewInfoColor("alert", new Color(1, 0, 0));
        Engine.Frame();
        Assert.Equal("alert", Play.Text("Info"));
        Assert.Equal(1, Play.Get<Text>("Info").color.r);
    }

    [Fact]
    public void MissionsTakeCostsAndMaterialsAndGiveStaffDecorationsAndSkills()
    {
        MainControl mc = Play.Shop("{\"tutorial\":99,\"money\":100}");
        UserData u = AF.User.user;
        u.Material[1] = 5;
        // Material 1 goes from 5 to 2, so mission 4 is expected to cost 3; it also adds Bruno as
        // staff 2 in shop slot index 6 and unlocks decorations.
        mc.ReceiveMissionReword(4);
        Assert.Equal(2, u.Material[1]);
        Assert.Equal("Bruno", u.Stuff[2][0]);
        Assert.Equal("2", u.ShopItem[0][6]);
        Assert.Equal(1, u.decorationlock);
        Assert.Equal("New decorations for the shop!\n<color=#ff0000ff>New staff have joined! Check the staff list.</color>", Play.Text("OverallMain"));
        // Mission 3 is expected to take 50 of the 100 coins, give 5 of material 2, shown as Wood x
        // 5, and raise Bruno's entry at index 18 to 3.
        mc.ReceiveMissionReword(3);
        Assert.Equal(50, u.money);
        Assert.Equal(5, u.Material[2]);
        Assert.Equal("3", u.Stuff[2][18]);
        Assert.Equal(new[] { 2, 2, 1, 2 }, new[] { 3, 4, 5, 6 }.Select(i => u.Mission[i]));
        Assert.True(Play.Shown("Overall"));
        Assert.Equal(new[] { "Mission complete!", "Wood x 5\nBruno learned a new skill!", "OK" }, new[] { "OverallTitle", "OverallMain", "OverallButton" }.Select(Play.Text));
    }

    [Fact]
    public void ItemMissionsTakeOnlyItemsThatPassTheirFilters()
    {
        MainControl mc = Play.Shop("{\"tutorial\":99}");
        UserData u = AF.User.user;
        // Of four id-151 items, the one with material 2 is expected to stay and two of the three
        // with material 1 to be taken, leaving materials 2 and 1.
        u.Storage.AddRange(new[] { Item(151, 1, 12, 2), Item(151, 2, 12, 2), Item(151, 1, 12, 2), Item(151, 1, 12, 2) });
        mc.ReceiveMissionReword(5);
        Assert.Equal(new[] { "2", "1" }, u.Storage.Select(i => i[5]));
        Assert.Equal("2/20", Play.Text("StorageCount"));
        Assert.Equal("300 coins", Play.Text("OverallMain"));
        u.Storage.Clear();
        // Mission 6 is expected to keep the attack-10 item, take one of the two attack-25 items
        // and unlock adventure 5, all zeros, and adventure 32.
        u.Storage.AddRange(new[] { Item(152, 1, 10, 9), Item(152, 1, 25, 3), Item(152, 1, 25, 6) });
        mc.ReceiveMissionReword(6);
        Assert.Equal(new[] { "10", "25" }, u.Storage.Select(i => i[4]));
        Assert.Equal(new[] { "0" }, u.Advanture[5].Distinct());
        Assert.NotNull(u.Advanture[32]);
        Assert.Equal("New adventure: <color=#00ff00ff>Green Meadow</color><color=#00ff00ff>[Forest]</color>\nNew adventure: <color=#00ff00ff>Dragon's Nest</color><color=#ff0000ff>[Danger]</color>", Play.Text("OverallMain"));
    }

    [Fact]
    public void RandomOrdersUseTheirStoredRequirementAndPrice()
    {
        MainControl mc = Play.Shop("{\"tutorial\":99}");
        UserData u = AF.User.user;
        // Requirement W<id>@N<count> and price C<coins>: the first order takes the one 151 item
        // for 500, the sponsor order both 152 items for 900, so 500 + 900 = 1400.
        u.Storage.AddRange(new[] { Item(151, 1, 12, 2), Item(152, 1, 25, 3), Item(152, 1, 25, 3) });
        PlayerPrefs.SetString("RMRequirement", "W151@N1");
        PlayerPrefs.SetString("RMPrice", "C500");
        PlayerPrefs.SetString("RMRequirement2", "W152@N2");
        PlayerPrefs.SetString("RMPrice2", "C900");
        mc.ReceiveMissionReword(-1);
        Assert.Equal(500, u.money);
        Assert.Equal(2, u.Storage.Count);
        mc.ReceiveMissionReword(-2);
        Assert.Equal(1400, u.money);
        Assert.Empty(u.Storage);
    }

    [Fact]
    public void TutorialMissionsMoveTheTutorialOn()
    {
        MainControl mc = Play.Shop("{\"tutorial\":99}");
        UserData u = AF.User.user;
        u.Mission[0] = 1;
        mc.ReceiveMissionReword(0);
        Assert.Equal(new[] { 1, 1 }, new[] { u.Mission[0], u.Mission[1] });
        Assert.Equal(0, ShownPointer());
        Assert.Equal("Welcome! A customer is at the counter. Tap them to hear the request.", Play.Text("TutorText"));
        u.Storage.Add(Item(151, 1, 12, 2));
        mc.ReceiveMissionReword(1);
        Assert.Single(u.Storage);
        Assert.Equal(5, u.tutorial);
        Assert.Equal("Finished gear goes into the chest.", Play.Text("TutorText"));
        // Mission 2 moves the tutorial to 11, whose 3 + 3 second bubble run ends at 99, hence the
        // 6 second run below.
        mc.ReceiveMissionReword(2);
        Assert.Equal(11, u.tutorial);
        Assert.Equal(6, ShownPointer());
        Assert.True(u.CraftAvailable[152]);
        Assert.Equal("Iron Sword recipe unlocked", Play.Text("OverallMain"));
        Assert.Equal("That's all the basics.", Play.Text("TutorText"));
        Engine.Run(6);
        Assert.Equal(99, u.tutorial);
        // Mission 10 then closes the tutorial at 100, one past the 99 that ends the bubbles.
        mc.ReceiveMissionReword(10);
        Assert.Equal(new[] { "Tutorial complete!", "The shop is yours now. Good luck!" }, new[] { "OverallTitle", "OverallMain" }.Select(Play.Text));
        Assert.Equal(100, u.tutorial);
    }

    [Fact]
    public void AfterARewardAutoRepairRestartsTablesAndAutosaveWrites()
    {
        MainControl mc = Play.Shop("{\"tutorial\":99}");
        UserData u = AF.User.user;
        CraftControl table = Play.Get<CraftControl>("CraftTable0");
        // Auto 151 with 2 of material 1 is expected neither to restart the table nor to save while
        // CraftList[10][12] and the autosave pref are unset; the file still holds what Play.Shop
        // wrote.
        table.Auto = 151;
        u.Material[1] = 2;
        mc.ReceiveMissionReword(0);
        Assert.False(table.crafting);
        Assert.Equal("{\"tutorial\":99}", File.ReadAllText(Play.SavePath(0)));
        u.CraftList[10][12] = "1";
        PlayerPrefs.SetInt("autosave", 1);
        // With both set, the table restarts and uses both units of material 1, the second table
        // stays idle and the Saving marker shows for under 0.2 seconds.
        mc.ReceiveMissionReword(0);
        Assert.True(table.crafting);
        Assert.Equal(0, u.Material[1]);
        Assert.False(Play.Get<CraftControl>("CraftTable1").crafting);
        Assert.True(Play.Shown("Saving"));
        Engine.Run(0.2f);
        Assert.False(Play.Shown("Saving"));
        Assert.Equal(200, new MyDbpass_User(0).user.money);
    }

    [Fact]
    public void NewStaffTakeTheFirstFreeShopSlotAndLeaveIt()
    {
        MainControl mc = Play.Shop("{\"tutorial\":99}");
        UserData u = AF.User.user;
        // Chloe, staff 3, is expected to get her full row and fill the first free shop slot, index
        // 6.
        mc.PutNewStuffIntoGame(3);
        Assert.Equal(new[] { "Chloe", "3", "0", "6", "0", "2", "0", "4", "0", "5", "0", "3", "0", "999", "999", "999", "999", "999", "2" }, u.Stuff[3]);
        Assert.Equal("3", u.ShopItem[0][6]);
        Assert.True(Play.Shown("Chloe"));
        u.Stuff[3][0] = "Kept";
        // Adding staff that already exists keeps the stored row, as the renamed Kept entry shows.
        mc.PutNewStuffIntoGame(3);
        Assert.Equal("Kept", u.Stuff[3][0]);
        mc.PutNewStuffIntoGame(1);
        Assert.Equal("1", u.ShopItem[0][7]);
        u.tutorial = 2;
        // At tutorial 2, new staff is expected to be stored without an object in the scene, moving
        // the tutorial to 3 and closing the staff overview.
        mc.PutNewStuffIntoGame(2);
        Assert.NotNull(u.Stuff[2]);
        Assert.Null(Play.Obj("Bruno"));
        Assert.Equal(3, u.tutorial);
        Assert.False(Play.Shown("StaffOverview"));
        Assert.Equal("Put your new staff member at a craft table.", Play.Text("TutorText"));
        mc.RedrawStuffFromWork(3);
        Assert.Equal("0", u.ShopItem[0][6]);
        Assert.Null(Play.Obj("Kept"));
        for (int i = 0; i < 4; i++)
        {
            mc.UnlockStuffSkill(1);
        }
        Assert.Equal("5", u.Stuff[1][18]);
    }

    [Fact]
    public void RecipesUnlockByTypeAndCraftingTakesMaterialsOnlyWhenAllAreThere()
    {
        MainControl mc = Play.Shop("{\"tutorial\":99}");
        UserData u = AF.User.user;
        // 152 unlocks as gear type 3 and sets entry 1 of that type's codes; 601 rebuilds the
        // nulled entry 10 with entry 0 set, and 688 sets entry 1 of type 11.
        mc.NewReceiptAvailable(152);
        Assert.True(u.CraftAvailable[152]);
        Assert.Equal(new[] { "0", "1", "0", "0" }, u.CraftGearCodeAvailable[3]);
        u.CraftGearCodeAvailable[10] = null;
        mc.NewReceiptAvailable(601);
        Assert.Equal(new[] { "1", "0", "0", "0" }, u.CraftGearCodeAvailable[10]);
        mc.SetGearCraftAvailable(688);
        Assert.True(u.CraftAvailable[688]);
        Assert.Equal("1", u.CraftGearCodeAvailable[11][1]);
        Assert.Equal(new[] { 0, 3, 5, 11, 0 }, new[] { 6, 152, 351, 688, 900 }.Select(mc.GetGearType));
        u.Material[1] = 3;
        // Recipe 152 needs materials 1 and 2: with 3 of material 1 and none of 2 it fails and
        // takes nothing; with one of 2 it succeeds and takes all 3 and the 1, leaving 0 and 0.
        Assert.Equal(new[] { true, false }, mc.CheckCraftAvailable(new List<int> { 151, 152 }));
        Assert.False(mc.CheckCraftAvialableAndReduceTheMaterial(152));
        Assert.Equal(3, u.Material[1]);
        u.Material[2] = 1;
        Assert.True(mc.CheckCraftAvialableAndReduceTheMaterial(152));
        Assert.Equal(new[] { 0, 0 }, new[] { u.Material[1], u.Material[2] });
    }

    /// <summary>
    /// Draws 300 orders of one kind, splitting the stored requirement and price joined by '@' into
    /// parts: id, count, any extra requirements, then price.
    /// </summary>
    static List<string[]> Orders(MainControl mc, bool sponsor)
    {
        List<string[]> orders = new List<string[]>();
        for (int i = 0; i < 300; i++)
        {
            if (sponsor)
            {
                mc.ResetRandomMission2();
            }
            else
            {
                mc.ResetRandomMission();
            }
            string suffix = sponsor ? "2" : "";
            orders.Add((PlayerPrefs.GetString("RMRequirement" + suffix) + "@" + PlayerPrefs.GetString("RMPrice" + suffix)).Split('@'));
        }
        return orders;
    }

    static string Shape(string[] order)
    {
        // Joins the id part with the first letter of each extra requirement, leaving out the count
        // and the price; W152, N1, A40, C800 gives W152A.
        return order[0] + string.Concat(order.Skip(2).Take(order.Length - 3).Select(r => r[0]));
    }

    [Fact]
    public void RandomOrdersDrawEveryUnlockedRecipeInTheirShapesAndPrices()
    {
        MainControl mc = Play.Shop("{\"tutorial\":99}");
        UserData u = AF.User.user;
        u.CraftAvailable[151] = u.CraftAvailable[152] = u.CraftAvailable[601] = u.CraftAvailable[688] = true;
        List<string[]> orders = Orders(mc, false);
        // Recipe 688 is unlocked too, yet is expected never to be drawn.
        Assert.Equal(new[] { "W151", "W152", "W601" }, orders.Select(Shape).Distinct().OrderBy(s => s));
        Assert.All(orders.Where(o => o[0] == "W151"), o => Assert.InRange(int.Parse(o[2].Substring(1)), 220, 319));
        Assert.All(orders.Where(o => o[0] == "W152"), o => Assert.InRange(int.Parse(o[2].Substring(1)), 600, 999));
        u.Mission[4] = 1;
        orders = Orders(mc, false);
        Assert.Equal(new[] { "W151", "W151A", "W151M", "W151MI", "W152", "W152A", "W152M", "W152MI", "W601" }, orders.Select(Shape).Distinct().OrderBy(s => s));
        Assert.All(orders, o => Assert.Equal("N1", o[1]));
        Assert.All(orders.Where(o => o[0] == "W152" && o[2][0] == 'A'), o => Assert.InRange(int.Parse(o[2].Substring(1)), 37, 49));
        Assert.Equal(new[] { 1, 2, 3, 4 }, orders.Where(o => o[2][0] == 'M').Select(o => int.Parse(o[2].Substring(1))).Distinct().OrderBy(m => m));
        u.Mission[5] = 1;
        Assert.Contains(Orders(mc, false), o => o[2] == "M6");
        List<string[]> sponsored = Orders(mc, true);
        Assert.All(sponsored, o => Assert.InRange(int.Parse(o[1].Substring(1)), 5, 19));
        // Sponsored orders ask 5 to 19 items, and a plain 151 price scales by count plus 2: N5
        // allows 220 × 7 = 1540 to 319 × 7 = 2233.
        Assert.All(sponsored.Where(o => o.Length == 3 && o[0] == "W151"), o => Assert.InRange(int.Parse(o[2].Substring(1)), 220 * (int.Parse(o[1].Substring(1)) + 2), 319 * (int.Parse(o[1].Substring(1)) + 2)));
    }

    [Fact]
    public void TheKeyCodeTurnsOnAutoAdventureOnlyWithTheDragon()
    {
        MainControl mc = Play.Shop("{\"tutorial\":99}");
        mc.UnlockAdvanture(5);
        Assert.Equal(Enumerable.Repeat("0", 22), AF.User.user.Advanture[5]);
        Keys(mc.KC);
        Assert.False(mc.AdvantureAuto);
        // The attempts are over 5 seconds apart; a code split by such a wait is expected not to
        // count, while an unbroken one with the achievement turns auto adventure on and plays shop
        // sound 4.
        Engine.Run(5.1f);
        AF.User.user.achievement[Achievement.DragonAchievement] = true;
        Keys(mc.KC.Take(5));
        Engine.Run(5.1f);
        Keys(mc.KC.Skip(5));
        Assert.False(mc.AdvantureAuto);
        Keys(mc.KC);
        Assert.True(mc.AdvantureAuto);
        Assert.True(AF.item.AudioShop[4].GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void MissionAchievementsAndTheFullChest()
    {
        MainControl mc = Play.Shop("{\"tutorial\":99,\"storage\":2}");
        // Of missions 205, 307 and 3, the checks are expected to report achievements 74 and 122
        // and mark 74 earned.
        mc.CheckMissionAchievement(205);
        mc.CheckMissionAchievement(307);
        mc.CheckMissionAchievement(3);
        Assert.Equal(new[] { "122", "74" }, Social.progress.Keys.OrderBy(k => k));
        Assert.True(AF.User.user.achievement[74]);
        AF.User.user.Storage.AddRange(new[] { Item(151, 1, 12, 2), Item(151, 1, 12, 2) });
        // The save sets storage size 2, so two items fill the chest and removing one frees a
        // place.
        mc.CheckChestIsFull();
        Assert.True(Play.Shown("ChestFull"));
        AF.User.user.Storage.RemoveAt(0);
        mc.CheckChestIsFull();
        Assert.False(Play.Shown("ChestFull"));
    }

    [Fact]
    public void QuittingWaitsForTheQuitPanel()
    {
        MainControl mc = Play.Shop("{\"tutorial\":99}");
        Application.Quit();
        Assert.False(Engine.quitted);
        Assert.True(Play.Shown("QuitPanel"));
        mc.ApplicationQuit();
        Assert.True(Engine.quitted);
    }

    [Fact]
    public void CraftTablesShareStatsAndExperienceThroughStaffSkills()
    {
        MainControl mc = Play.Shop("{\"tutorial\":99}");
        UserData u = AF.User.user;
        mc.PutNewStuffIntoGame(1);
        mc.PutNewStuffIntoGame(2);
        u.Stuff[1][13] = "522";
        u.Stuff[2][14] = "523";
        CraftControl[] t = new[] { 0, 1, 2 }.Select(i => Play.Get<CraftControl>("CraftTable" + i)).ToArray();
        t[0].staff = Play.Obj("Anna");
        t[0].StaffID = 1;
        t[1].staff = Play.Obj("Bruno");
        t[1].StaffID = 2;
        mc.ResetCraftTables();
        Assert.Equal(new[] { 12, 5, 7, 7, 7, 5 }, t[0].csi.Stats);
        Assert.Equal(new[] { 7, 2, 3, 5, 1, 4 }, t[1].csi.Stats);
        Assert.Equal(new[] { 5, 3, 4, 2, 6, 1 }, t[2].csi.Stats);
        u.Stuff[1][13] = "524";
        // With Anna's skill changed to 524, table 1 is expected to take the stats table 0 has.
        mc.ResetCraftTables();
        Assert.Equal(new[] { 12, 5, 7, 7, 7, 5 }, t[1].csi.Stats);
        mc.ShareCraftEXP(t[0], 10, new List<int> { 525 });
        mc.ShareCraftEXP(t[0], 20, new List<int> { 526 });
        mc.ShareCraftEXP(t[0], 40, new List<int> { 527 });
        // Table 0, the giver, ends with no EXP; tables 1 and 2 end with 60 and 50 from gifts of
        // 10, 20 and 40 under skills 525 to 527.
        Assert.Equal(new[] { 0, 60, 50 }, t.Select(c => c.EXP));
    }

    [Fact]
    public void ShopSoundsPlayOnlyOnTheirPage()
    {
        MainControl mc = Play.Shop("{\"tutorial\":99}");
        PlayerPrefs.SetFloat("sfx", 0.7f);
        AudioSource[] s = new[] { 0, 1, 2 }.Select(i => Play.Get<AudioSource>("ShopSound" + i)).ToArray();
        // Off the adventure page PlayAudio plays at the sfx pref volume and PlayAudioAdvanture is
        // silent; on it the reverse holds.
        mc.PlayAudioAdvanture(s[0]);
        mc.PlayAudio(s[1]);
        Assert.False(s[0].isPlaying);
        Assert.True(s[1].isPlaying);
        Assert.Equal(0.7f, s[1].volume);
        AF.OnAdvanturePage = true;
        mc.PlayAudio(s[2]);
        mc.PlayAudioAdvanture(s[0]);
        AF.OnAdvanturePage = false;
        Assert.False(s[2].isPlaying);
        Assert.True(s[0].isPlaying);
    }

    [Fact]
    public void ShopSettingsApplyTheLanguageAndMusic()
    {
        Play.Shop("{\"tutorial\":99}");
        Play.Obj("Settings").SetActive(true);
        Setting s = Play.Get<Setting>("Settings");
        Assert.Equal("Achievements", Play.Text("SettingText5"));
        // Language 3 is expected to switch GetString to Japanese, and music 0.3 to set the shop
        // music volume once confirmed.
        s.language.value = 3;
        s.Music.value = 0.3f;
        s.Confirm();
        Assert.Equal(3, AF.LanguageSetting);
        Assert.Equal("お店へおかえりなさい！", AF.MC.GetString(90));
        Assert.Equal(0.3f, Play.Get<AudioSource>("ShopMusic").volume);
        Assert.False(Play.Shown("Settings"));
        Assert.True(Play.Shown("Purse"));
    }
}
