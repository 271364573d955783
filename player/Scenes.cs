/*
 * Builds the objects of each scene and wires their fields to each other, as the scene files would.
 * Register ties each scene name to a builder for Engine. Obj, Add, Many and Sprites create named
 * objects, optionally parented and inactive, and the builders assign the results to component
 * fields. Title builds "Start" and Shop builds "AF", and both end by copying Platform into a
 * PlatFormSwitch. "NewGame" builds nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects and inspector fields, as the Unity scenes hold them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Set by Program before Register; read only when Switch runs at the end of a Title or Shop
    /// build.
    /// </summary>
    public static PlatFormSwitch.platform Platform;

    public static void Register()
    {
        // The Logo scene is one object named "Logo", with waittime set to 1.5.
        Engine.RegisterScene("Logo", () => Add<LogoMenu>("Logo").waittime = 1.5f);
        Engine.RegisterScene("Start", Title);
        Engine.RegisterScene("NewGame", () => { });
        Engine.RegisterScene("AF", Shop);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        // A null parent gives a null transform through "?.", which leaves the object at the root.
        g.transform.parent = parent?.transform;
        // An object built with active false starts inactive, as one saved disabled in a scene
        // would.
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        // Each call makes a new object carrying exactly one new component.
        return Obj(name, parent, active).AddComponent<T>();
    }

    static List<T> Many<T>(string name, int count, GameObject parent) where T : Component, new()
    {
        List<T> list = new List<T>();
        for (int i = 0; i < count; i++)
        {
            // Names get a suffix counting from 0: Many<Text>("SlotName", 3, sp) gives SlotName0,
            // SlotName1 and SlotName2.
            list.Add(Add<T>(name + i, parent));
        }
        return list;
    }

    static List<Sprite> Sprites(string name, int count)
    {
        List<Sprite> sprites = new List<Sprite>();
        for (int i = 0; i < count; i++)
        {
            // Sprites are named the same way: Sprites("slime", 3) gives slime0, slime1 and slime2.
            sprites.Add(new Sprite(name + i));
        }
        return sprites;
    }

    static void Switch()
    {
        Add<PlatFormSwitch>("PlatFormSwitch")._platform = Platform;
    }

    static Setting SettingPanel(StartControl sc)
    {
        // The panel's root starts inactive; every part below hangs under it.
        Setting s = Add<Setting>("Settings", null, false);
        GameObject p = s.gameObject;
        s.language = Add<Dropdown>("Language", p);
        // One option per AF.Language entry, showing its second column, so option indexes match
        // Language indexes: option 1 shows "简体中文".
        foreach (string[] language in AF.Language)
        {
            s.language.options.Add(new Dropdown.OptionData { text = language[1] });
        }
        // The Resolution dropdown sits one level deeper, under a ResolutionPanel object.
        s.Resolution = Add<Dropdown>("Resolution", Obj("ResolutionPanel", p));
        s.Music = Add<Scrollbar>("Music", p);
        s.SFX = Add<Scrollbar>("SFX", p);
        // Eight texts, SettingText0 to SettingText7.
        s.texts = Many<Text>("SettingText", 8, p);
        s.Credit = Obj("Credits", p, false);
        s.SC = sc;
        s.autosave = Add<Image>("AutosaveOn", p);
        s.rightdrag = Add<Image>("RightDragOn", Obj("RightDrag", p));
        s.stafftalk = Add<Image>("StaffTalkOn", p);
        s.SwitchButtonTexts = Many<Text>("SwitchText", 3, p);
        s.Achievement = Obj("Achievements", p, false);
        return s;
    }

    static Loading LoadingScreen(string name, StartControl sc)
    {
        // The loading screen's root starts inactive; its text, image and notice are children named
        // after it.
        Loading l = Add<Loading>(name, null, false);
        l.LoadText = Add<Text>(name + "Text", l.gameObject);
        l.Slame = Add<Image>(name + "Slime", l.gameObject);
        l.slamesprites = Sprites("slime", 3);
        l.sc = sc;
        l.uni = "Loading";
        l.cn = "加载中";
        Text notice = Add<Text>(name + "Notice", l.gameObject);
        // cnL holds the notice's GameObject, not its Text; Title copies it into slots.cn_loading.
        l.cnL = notice.gameObject;
        notice.text = "抵制不良游戏，拒绝盗版游戏。注意自我保护，谨防受骗上当。适度游戏益脑，沉迷游戏伤身。合理安排时间，享受健康生活。";
        return l;
    }

    static void Title()
    {
        StartControl sc = Add<StartControl>("Start");
        sc.ButtonCanvas = Obj("Buttons", null, false);
        // Three texts, in the order Start, Setting, Exit.
        sc.texts = new List<Text> { Add<Text>("StartText", sc.ButtonCanvas), Add<Text>("SettingText", sc.ButtonCanvas), Add<Text>("ExitText", sc.ButtonCanvas) };

        SlotChoose slots = Add<SlotChoose>("Slots", null, false);
        GameObject sp = slots.gameObject;
        // StartControl and SlotChoose reference each other both ways, and SlotCanvas is the same
        // object as the slots panel.
        sc.SC = slots;
        sc.SlotCanvas = sp;
        slots.SC = sc;
        slots.SlotNames = Many<Text>("SlotName", 3, sp);
        slots.ButtonText0 = Many<Text>("SlotPlay", 3, sp);
        // After the three play texts comes a fourth, "Return", so ButtonText0 has four entries
        // while ButtonText1 has three.
        slots.ButtonText0.Add(Add<Text>("Return", sp));
        slots.ButtonText1 = Many<Text>("SlotDelete", 3, sp);
        slots.deleteButtons = Many<Button>("DeleteButton", 3, sp).ToArray();
        SaveDelete choose = Add<SaveDelete>("DeleteDialog", null, false);
        choose.texts = Many<Text>("DeleteText", 3, choose.gameObject);
        choose.SC = slots;
        slots.Choose = choose.gameObject;
        Loading newGame = LoadingScreen("NewGameLoading", sc);
        // Only the loading screen reached from the slots has newGame set; the one in sc.loading
        // keeps the default.
        newGame.newGame = true;
        slots.Loading = newGame.gameObject;
        slots.cn_loading = newGame.cnL;
        slots.icloudButtons = new GameObject[] { Obj("iCloudUpload", sp, false), Obj("iCloudDownload", sp, false) };
        slots.icloudNoticeBoard = Obj("iCloudNotice", null, false);
        slots.icloudNotice = Add<Text>("iCloudText", slots.icloudNoticeBoard);
        // The confirm text sits on a Button object under the notice board, two levels below it.
        slots.icloudConfirm = Add<Text>("iCloudConfirm", Add<Button>("iCloudConfirmButton", slots.icloudNoticeBoard).gameObject);
        slots.icloudCancel = Add<Text>("iCloudCancel", slots.icloudNoticeBoard);

        // One settings panel serves both the start screen and the slots.
        sc.sets = slots.sets = SettingPanel(sc);
        sc.SettingUI = sc.sets.gameObject;
        sc.title = Obj("Title", null, false);
        sc.title.AddComponent<SpriteRenderer>();
        // The title object carries a SpriteRenderer and a SpriteSwitch holding the sprites "title"
        // and "title_cn".
        SpriteSwitch titleSprite = sc.title.AddComponent<SpriteSwitch>();
        titleSprite.uni = new Sprite("title");
        titleSprite.cn = new Sprite("title_cn");
        sc.house = Add<SpriteRenderer>("House");
        // Four house sprites, house0 to house3.
        sc.sprites = Sprites("house", 4);
        sc.loading = LoadingScreen("Loading", sc).gameObject;
        sc.BGmusic = Add<AudioSource>("BGmusic");
        sc.Button = Add<AudioSource>("ButtonSound");
        sc._message = Add<SaveDelete>("Message", null, false);
        sc._message.texts = Many<Text>("MessageText", 2, sc._message.gameObject);
        Add<SizeControl>("Canvas");
        Switch();
    }

    static void Shop()
    {
        // Every script below sits on this one AF object, so the GetComponent calls in AF.Awake
        // find them all.
        GameObject af = Obj("AF");
        af.AddComponent<AF>();
        MainControl mc = af.AddComponent<MainControl>();
        UI_script ui = af.AddComponent<UI_script>();
        af.AddComponent<EventControl>();
        mc.Achieve = af.AddComponent<Achievement>();
        ItemDB item = af.AddComponent<ItemDB>();
        // The shop music source is a child of AF.
        af.AddComponent<AudioControl>().Music = Add<AudioSource>("ShopMusic", af);

        UI_overall overall = Add<UI_overall>("Overall", null, false);
        overall.title = Add<Text>("OverallTitle", overall.gameObject);
        overall.main = Add<Text>("OverallMain", overall.gameObject);
        overall.button = Add<Text>("OverallButton", overall.gameObject);
        mc.Overall_UI = overall.gameObject;
        mc.Tutor = Add<TutorUI>("Tutor", null, false);
        mc.Tutor.text = Add<Text>("TutorText", mc.Tutor.gameObject);
        mc.NPC = Add<NPCmoveInAndTalk>("NPC", null, false);
        mc.NPC.talk = Add<Text>("NPCLine", mc.NPC.gameObject);
        mc.Quit = Obj("QuitPanel", null, false);
        // Ten keys, in this order, for MainControl.
        mc.KC = new List<KeyCode> { KeyCode.UpArrow, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.B, KeyCode.A };

        ui.Purse_UI = Obj("Purse");
        ui.money = Add<Text>("Money", ui.Purse_UI);
        ui.Info = Add<Text>("Info");
        ui.StorageCount = Add<Text>("StorageCount");
        ui.Tutor_UI = mc.Tutor.gameObject;
        ui.Stuff_Overview = Obj("StaffOverview");
        ui.Save = Obj("Saving", null, false);
        ui.ShopItemButtons = new List<GameObject>();
        // Twenty-six active objects, ShopItem0 to ShopItem25.
        for (int i = 0; i < 26; i++)
        {
            ui.ShopItemButtons.Add(Obj("ShopItem" + i));
        }
        ui.TutorialPointers = new List<GameObject>();
        // Seven pointers, all inactive until UI_script.tutorial enables one.
        for (int i = 0; i < 7; i++)
        {
            ui.TutorialPointers.Add(Obj("Pointer" + i, null, false));
        }
        ui.ShopItemGenerator = Add<ShopItemGenerator>("ShopItemGenerator").gameObject;

        // The prefabs' parent is inactive, so the pets below it are inactive in the hierarchy:
        // Show and Report skip them, and Find ranks them after active objects.
        GameObject prefabs = Obj("Prefabs", null, false);
        item.Pets_prefab = new List<GameObject>();
        // Pets_prefab index 0 is Cat, 1 is Dog and 2 is Slime, each with a sprite of the same
        // name.
        foreach (string pet in new string[] { "Cat", "Dog", "Slime" })
        {
            SpriteRenderer prefab = Add<SpriteRenderer>(pet, prefabs);
            prefab.sprite = new Sprite(pet);
            item.Pets_prefab.Add(prefab.gameObject);
        }
        item.AudioShop = new List<GameObject>();
        // Five sound objects, ShopSound0 to ShopSound4, as children of AF.
        foreach (AudioSource sound in Many<AudioSource>("ShopSound", 5, af))
        {
            item.AudioShop.Add(sound.gameObject);
        }

        // The shop gets a settings panel too, with no StartControl behind it; the panel is not
        // kept in any field.
        SettingPanel(null);
        // Each row is an ItemCode and ItemID pair: CraftTable0 gets (0, 0), CraftTable1 gets (1,
        // 0) and CraftTable2 gets (0, 1).
        int[,] tables = new int[,] { { 0, 0 }, { 1, 0 }, { 0, 1 } };
        for (int i = 0; i < 3; i++)
        {
            CraftControl table = Add<CraftControl>("CraftTable" + i);
            table.gameObject.tag = "CraftItem";
            table.ItemCode = tables[i, 0];
            table.ItemID = tables[i, 1];
        }
        ChestOnclick chest = Add<ChestOnclick>("Chest");
        chest.gameObject.tag = "Chest";
        // ChestFull starts inactive under the chest.
        chest.Full = Obj("ChestFull", chest.gameObject, false);
        Switch();
    }
}
