/*
 * Runs a settings panel that loads stored preferences into its controls and writes choices back to
 * PlayerPrefs. Labels come from sys.Language() rows, with the column given by language0. Reset
 * fills everything on enable, and ChangeLanguage relabels at once. Confirm stores the language,
 * resolution index and volumes, then Close applies them. The resolution dropdown has one entry per
 * row of resolutions plus a last main-screen entry, so its index runs 0 to 6. Toggles for
 * autosave, rightdrag and stafftalk flip a 0/1 pref and show or hide a matching image.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Setting : MonoBehaviour
{
    public Dropdown language;
    public Dropdown Resolution;
    MyDbpass_Sys sys;

    public Scrollbar Music;

    public Scrollbar SFX;

    public List<Text> texts;

    public GameObject Credit;

    public StartControl SC;

    public Image autosave;

    public Image rightdrag;

    public Image stafftalk;

    public List<Text> SwitchButtonTexts;

    int OldResolution;

    /// <summary>
    /// There are six width/height rows. Length is 12, so Length / 2 gives 6, which is both the row
    /// count and the index of the extra main-screen entry.
    /// </summary>
    int[,] resolutions = new int[,]{ 
        { 640, 480 }, 
        { 800, 600 },
        { 1024, 768 },
        { 1280, 720 },
        { 1280, 960 },
        { 1920, 1080 }};

    public GameObject Achievement;

    private void OnEnable() {
        Resolution.transform.parent.gameObject.SetActive(false);
        // An exception from the AF.MC check is swallowed so that Reset still runs.
        try
        {
            if(AF.MC)
            {
                Resolution.transform.parent.gameObject.SetActive(false);
            }
        }
        catch
        {
            
        }
        Reset();
    }

    public void Reset()
    {
        try {
        Resolution.transform.parent.gameObject.SetActive(false);
        }catch{
        }

        try{
            rightdrag.transform.parent.gameObject.SetActive(false);
        }catch{

        }
        
        // "fullScreen" holds the dropdown index, not a flag. OldResolution keeps the value seen
        // when the panel opens so that Close can tell whether it changed. Keys that are missing
        // read as 0.
        int lang = PlayerPrefs.GetInt("language0");
        OldResolution = PlayerPrefs.GetInt("fullScreen");
        float music = PlayerPrefs.GetFloat("music");
        float sfx = PlayerPrefs.GetFloat("sfx");
        Music.value = music;
        SFX.value = sfx;
        language.value = lang;

        // sys is cached on first use, taken from SC.DBsys when SC is assigned and from AF.Sys
        // otherwise.
        if(sys==null){
            if (SC != null)
            {
                sys = SC.DBsys;
            }
            else
            {
                sys = AF.Sys;
            }
        }

        // Each label is row N, column lang. For example, with language0 at 3, texts[0] shows row
        // 190, column 3.
        texts[0].text = sys.Language()[190][lang];
        texts[1].text = sys.Language()[191][lang];
        texts[2].text = sys.Language()[192][lang];
        texts[3].text = sys.Language()[193][lang];
        texts[4].text = sys.Language()[194][lang];
        // texts[5] uses row 353 when AF.MC is true, and row 195 when it is false or the check
        // throws.
        try{
            if(AF.MC)
            {
                texts[5].text = sys.Language()[353][lang];
            }else{
                texts[5].text = sys.Language()[195][lang];
            }
        }catch{
            texts[5].text = sys.Language()[195][lang];
        }
        texts[6].text = sys.Language()[196][lang];
        texts[7].text = sys.Language()[197][lang];

        // An exception here, such as from fewer than three SwitchButtonTexts, is swallowed so the
        // resolution list is still built.
        try{
            SwitchButtonTexts[0].text = sys.Language()[332][lang];
            SwitchButtonTexts[1].text = sys.Language()[333][lang];
            SwitchButtonTexts[2].text = sys.Language()[345][lang];
        }
        catch{

        }

        // The list is rebuilt on every call so the last entry follows the current language. Row 0
        // becomes "640x480", and index 6 shows row 199.
        Resolution.options.Clear();
        for (int i = 0; i < resolutions.Length / 2; i++)
        {
            Resolution.options.Add(new Dropdown.OptionData() { text = resolutions[i, 0].ToString() + "x" + resolutions[i, 1].ToString() });
        }
        Resolution.options.Add(new Dropdown.OptionData() { text = sys.Language()[199][lang] });
        // The options list was changed directly, so RefreshShownValue is needed to update the
        // caption for the restored index.
        Resolution.value = OldResolution;
        Resolution.RefreshShownValue();
        
        try
        {
            SetRightDrag();
            SetAutoSave();
            SetStaffTalk();
            
        }
        catch
        {
            
        }
    }

    /// <summary>
    /// Stores the dropdown choice at once and relabels everything. Unlike Reset, this always uses
    /// row 195 for texts[5], and it reads the resolution index back from "fullScreen".
    /// </summary>
    public void ChangeLanguage()
    {
        if(sys==null){
            if (SC != null)
            {
                sys = SC.DBsys;
            }
            else
            {
                sys = AF.Sys;
            }
        }
        PlayerPrefs.SetInt("language0", language.value);
        int lang = PlayerPrefs.GetInt("language0");

        texts[0].text = sys.Language()[190][lang];
        texts[1].text = sys.Language()[191][lang];
        texts[2].text = sys.Language()[192][lang];
        texts[3].text = sys.Language()[193][lang];
        texts[4].text = sys.Language()[194][lang];
        texts[5].text = sys.Language()[195][lang];
        texts[6].text = sys.Language()[196][lang];
        texts[7].text = sys.Language()[197][lang];

        try{
            SwitchButtonTexts[0].text = sys.Language()[332][lang];
            SwitchButtonTexts[1].text = sys.Language()[333][lang];
            SwitchButtonTexts[2].text = sys.Language()[345][lang];
        }
        catch{

        }

        Resolution.options.Clear();
        for (int i = 0; i < resolutions.Length / 2; i++)
        {
            Resolution.options.Add(new Dropdown.OptionData() { text = resolutions[i, 0].ToString() + "x" + resolutions[i, 1].ToString() });
        }
        Resolution.options.Add(new Dropdown.OptionData() { text = sys.Language()[199][lang] });
        Resolution.value = PlayerPrefs.GetInt("fullScreen");
        Resolution.RefreshShownValue();
    }

    /// <summary>
    /// As on first run, the language follows the system. Music and sfx return to 1, other prefs keep
    /// their values, and everything is written immediately.
    /// </summary>
    public void Default()
    {
        string s = Application.systemLanguage.ToString();
        switch (s)
        {
            case "Chinese":
            PlayerPrefs.SetInt("language0",1);
            break;
            case "ChineseSimplified":
            PlayerPrefs.SetInt("language0",1);
            break;
            case "ChineseTraditional":
            PlayerPrefs.SetInt("language0",2);
            break;
            case "English":
            PlayerPrefs.SetInt("language0",0);
            break;
            case "Japanese":
            PlayerPrefs.SetInt("language0",3);
            break;
            default:
            PlayerPrefs.SetInt("language0",0);
            break;
        }
        PlayerPrefs.SetFloat("music",1);
        PlayerPrefs.SetFloat("sfx",1);
        Reset();
    }

    /// <summary>
    /// Close can also be called on its own. In that case it applies only values already written by
    /// ChangeLanguage or ChangeResolution.
    /// </summary>
    public void Confirm()
    {
        
        PlayerPrefs.SetInt("language0", language.value);

        PlayerPrefs.SetInt("fullScreen", Resolution.value);

        PlayerPrefs.SetFloat("music", Music.value);
        PlayerPrefs.SetFloat("sfx", SFX.value);
        Close();

    }

    public void Close()
    {
        // This block updates the start-screen labels and music through SC. If SC is unset or any
        // step throws, the rest of the block is skipped. When the stored resolution index differs
        // from the one read in Reset, the block applies the new index and reloads "Start".
        try
        {
            SC.ChangeButtonText();
            
            SC.ResetAudio();

            if (PlayerPrefs.GetInt("fullScreen") != OldResolution)
            {
                int index = PlayerPrefs.GetInt("fullScreen");
                // Index 6 (12 / 2) uses the current display size in full screen. Any lower index,
                // for example 3, sets that row's size windowed, giving 1280x720.
                if (index == resolutions.Length / 2) // 主屏分辨率选项
                {
                    // 使用全屏模式
                    Screen.fullScreen = false;
                    Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
                }
                else // 非主屏分辨率选项
                {
                    Screen.fullScreen = false;
                    Screen.SetResolution(resolutions[index, 0], resolutions[index, 1], false);
                }
                SceneManager.LoadScene("Start");
            }
        }
        catch
        {

        }
        
        // This second block refreshes objects reached through AF. If any of them throw, the try
        // still lets the panel close.
        try
        {
            AF.LanguageSetting = PlayerPrefs.GetInt("language0");
            // Turning Purse_UI off and back on makes its components' OnDisable and OnEnable run
            // again.
            AF.UI_s.Purse_UI.SetActive(false);
            AF.UI_s.Purse_UI.SetActive(true);
            AF.AC.ResetAudio();
        }
        catch
        {

        }


        gameObject.SetActive(false);
    }

    public void CreditButton()
    {
        Credit.SetActive(true);
    }

    public void ChangeResolution()
    {
        // The index is stored at once but takes effect only in Close, through the comparison with
        // OldResolution.
        PlayerPrefs.SetInt("fullScreen", Resolution.value);
    }

    public void SetRightDrag()
    {
        // The image follows the pref: 0 hides it and any other value shows it. SetAutoSave and
        // SetStaffTalk work the same way.
        if(PlayerPrefs.GetInt("rightdrag")==0)
        {
            rightdrag.gameObject.SetActive(false);
        }
        else{
            rightdrag.gameObject.SetActive(true);
        }
    }

    public void SetAutoSave()
    {
        if(PlayerPrefs.GetInt("autosave")==0)
        {
            autosave.gameObject.SetActive(false);
        }
        else{
            autosave.gameObject.SetActive(true);
        }
    }

    public void SetStaffTalk()
    {
        if(PlayerPrefs.GetInt("stafftalk")==0)
        {
            stafftalk.gameObject.SetActive(false);
        }
        else{
            stafftalk.gameObject.SetActive(true);
        }
    }

    public void setprefabAutosave()
    {
        // Turns 0 into 1 and any nonzero value into 0, then refreshes the image. The other two
        // setprefab methods do the same for their own keys.
        if(PlayerPrefs.GetInt("autosave")==0)
        {
            PlayerPrefs.SetInt("autosave",1);
        }
        else{
            PlayerPrefs.SetInt("autosave",0);
        }
        SetAutoSave();
    }

    public void setprefabRightDrag()
    {
        if(PlayerPrefs.GetInt("rightdrag")==0)
        {
            PlayerPrefs.SetInt("rightdrag",1);
        }
        else{
            PlayerPrefs.SetInt("rightdrag",0);
        }
        SetRightDrag();
    }

    public void setprefabStafftalk()
    {
        if(PlayerPrefs.GetInt("stafftalk")==0)
        {
            PlayerPrefs.SetInt("stafftalk",1);
        }
        else{
            PlayerPrefs.SetInt("stafftalk",0);
        }
        SetStaffTalk();
    }

    public void AchievementOpen()
    {
        Achievement.SetActive(true);
    }
}
