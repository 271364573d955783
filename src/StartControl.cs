/*
 * Runs the start screen. On enable it fills in missing prefs with defaults, applies the music
 * volume, switches to the native resolution in full screen and shows the loading object. Reset is
 * the step Loading.Act calls through sc once its wait ends. It hides loading, shows the title and
 * a house sprite chosen from the current slot's decorationlock, and reveals the buttons after 2 s.
 * The buttons lead to the slot list, the settings, a leaderboard or exit. Their labels come from
 * DBsys.Language() rows, using the language0 column.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartControl : MonoBehaviour
{
    public bool vedioCap;
    public GameObject ButtonCanvas;
    public GameObject SlotCanvas;
    public GameObject SettingUI;
    public List<Text> texts;

    private int[,] resolutions = new int[,] {
        { 640, 480 },
        { 800, 600 },
        { 1024, 768 },
        { 1280, 720 },
        { 1280, 960 },
        { 1920, 1080 }
    };

    public Setting sets;

    public SlotChoose SC;

    public SpriteRenderer house;

    public List<Sprite> sprites;

    public GameObject loading;

    public AudioSource BGmusic;

    public AudioSource Button;

    public GameObject title;

    public Text version;

    /// <summary>
    /// instance is overwritten on each enable, so it points to the most recently enabled
    /// StartControl.
    /// </summary>
    public static StartControl instance;

    public SaveDelete _message;

    /// <summary>
    /// Reads MyDbpass_Sys.instance on every access instead of caching it.
    /// </summary>
    public MyDbpass_Sys DBsys { get { return MyDbpass_Sys.instance; } }

    public void showMessage(string message)
    {
        _message.gameObject.SetActive(true);
        _message.reset(message, "确定");
    }

    private void OnEnable()
    {
        instance = this;
        Time.timeScale = 1;
        // music and sfx are filled in together, but only the music key is checked.
        if (!PlayerPrefs.HasKey("music"))
        {
            PlayerPrefs.SetFloat("music", 1);
            PlayerPrefs.SetFloat("sfx", 1);
        }
        if (!PlayerPrefs.HasKey("autosave"))
        {
            PlayerPrefs.SetInt("autosave", 1);
        }
        if (!PlayerPrefs.HasKey("rightdrag"))
        {
            PlayerPrefs.SetInt("rightdrag", 1);
        }
        if (!PlayerPrefs.HasKey("stafftalk"))
        {
            PlayerPrefs.SetInt("stafftalk", 1);
        }
        if (!PlayerPrefs.HasKey("Player"))
        {
            // Defaults to slot 0 so that Reset has a slot to read before one is chosen.
            PlayerPrefs.SetInt("Player", 0);
        }
        ResetAudio();
        Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        loading.SetActive(true);
    }

    public void Reset()
    {
        loading.SetActive(false);
        title.SetActive(true);

        MyDbpass_User DB = new MyDbpass_User(PlayerPrefs.GetInt("Player"));
        int i = 0;
        try
        {
            // decorationlock is capped at 3 so it indexes sprites 0 to 3; a value of 5 picks
            // sprites[3]. If reading it throws, i stays 0.
            i = DB.user.decorationlock;
            if (i>3)
            {
                i = 3;
            }
        }
        catch
        {

        }
        house.sprite = sprites[i];
        StartCoroutine(ShowButton());
        ChangeButtonText();
        // On the wegame platform, the player ID is looked up in IDS.txt under streaming assets. A
        // match shows the notice through _message.
        if(PlatFormSwitch.instance._platform == PlatFormSwitch.platform.wegame)
        {
            string playerID= PlatFormSwitch.instance.getPlayerID();
            if (TxtHelper.Contains(Application.streamingAssetsPath + "/IDS.txt", playerID))
            {
                showMessage("温馨提示：\n根据健康系统限制，由于您是未成年玩家，\n非节假日仅能游玩1.5小时，\n节假日仅有游玩3小时,\n每天22：00-次日8：00无法登陆游戏，\n请留意游玩时间");
            }
        }
    }

    IEnumerator ShowButton()
    {
        yield return new WaitForSeconds(2);
        // When vedioCap is set, the buttons stay hidden after the wait.
        if(vedioCap) yield break;
        ButtonCanvas.SetActive(true);
    }

    public void StartButton()
    {
        ButtonCanvas.SetActive(false);
        SlotCanvas.SetActive(true);
        SlotCanvas.GetComponent<SlotChoose>().Reset();
    }

    public void ExitButton()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android, exit calls ExitGame on the current Android activity.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("ExitGame");
                }
            }
        }
        else
        {
            Application.Quit();
        }
    }

    public void Setting()
    {
        SettingUI.SetActive(true);
    }

    public void ChangeButtonText()
    {
        int i = PlayerPrefs.GetInt("language0");
        texts[0].text = DBsys.Language()[200][i];
        texts[1].text = DBsys.Language()[201][i];
        if (isMobile())
        {
            texts[2].text = DBsys.Language()[202][i];
        }
        else
        {
            texts[2].text = DBsys.Language()[202][i];
        }
    }

    public void PlayMusic(AudioSource ac)
    {
        // The volume is read from prefs on every play, so a settings change applies to the next
        // play.
        ac.volume = PlayerPrefs.GetFloat("music");
        ac.Play();
    }

    public void ResetAudio()
    {
        BGmusic.volume = PlayerPrefs.GetFloat("music");
    }

    public void ButtonClick()
    {
        // The click sound takes the sfx volume, read again on each click.
        Button.volume = PlayerPrefs.GetFloat("sfx");
        Button.Play();
    }

    public void ShowLeaderBoard()
    {
        PlatFormPointer.pf.ShowLeaderboard();
    }

    /// <summary>
    /// 确认当前平台是安卓或者IOS
    /// </summary>
    public bool isMobile()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return true;
        }
        return false;
    }

}
