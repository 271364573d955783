using UnityEngine;

public class AF : MonoBehaviour
{
    public static MainControl MC;
    public static UI_script UI_s;
    public static MyDbpass_User User;
    public static MyDbpass_Sys Sys;
    public static EventControl EC;
    public static Achievement ach;
    public static ItemDB item;
    public static StaffDB StaffDB;
    public static AudioControl AC;
    public static int LanguageSetting;
    public static bool OnAdvanturePage;

    /// <summary>
    /// One entry for each language code: its locale and its name in that language.
    /// </summary>
    public static string[][] Language = new string[][] {
        new string[] { "en", "English" },
        new string[] { "zh-CN", "简体中文" },
        new string[] { "zh-TW", "繁體中文" },
        new string[] { "ja", "日本語" }
    };

    /// <summary>
    /// The first gear id of each gear type, ascending; the last entry ends the last type.
    /// </summary>
    public static int[] GearCode = new int[] { 0, 50, 100, 150, 250, 350, 400, 450, 500, 550, 600, 650, 700 };

    void Awake()
    {
        MC = GetComponent<MainControl>();
        UI_s = GetComponent<UI_script>();
        EC = GetComponent<EventControl>();
        ach = GetComponent<Achievement>();
        item = GetComponent<ItemDB>();
        AC = GetComponent<AudioControl>();
        StaffDB = new StaffDB();
        User = new MyDbpass_User(PlayerPrefs.GetInt("Player"));
        Sys = MyDbpass_Sys.instance;
        LanguageSetting = PlayerPrefs.GetInt("language0");
    }
}
