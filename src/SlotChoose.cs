/*
 * Runs the three-slot save screen. Reset reads each slot through MyDbpass_User, labels it with its
 * player name or an empty-slot text, and enables deletion only for named slots. Delete opens the
 * SaveDelete dialog, which calls back DeleteFromDB. StartGame stores the slot in "Player" and
 * passes Loading "AF" for a named slot or "NewGame" for an empty one. On iOS, the iCloud check
 * coroutines build a notice comparing the local and cloud save dates. They record the slot and
 * direction in icloudID and upload.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SlotChoose : MonoBehaviour
{
    /// <summary>
    /// Holds the last MyDbpass_User created, either by Reset's loop or by StartGame; DeleteFromDB
    /// calls through it.
    /// </summary>
    private MyDbpass_User DB;

    public List<Text> SlotNames;

    public List<Text> ButtonText0;

    public List<Text> ButtonText1;

    public Button[] deleteButtons;

    public List<string> MyDBName;

    public Setting sets;

    public StartControl SC;

    public GameObject Choose;

    public GameObject Loading;
    public GameObject cn_loading;

    public GameObject[] icloudButtons;
    public int icloudID;
    public bool upload;
    public GameObject icloudNoticeBoard;
    public Text icloudNotice;
    public Text icloudConfirm;
    public Text icloudCancel;
    string icloudDate;

    public void Reset()
    {
        int i = PlayerPrefs.GetInt("language0");

        for (int j = 0; j < 3; j++)
        {
            DB = new MyDbpass_User(j);
            // Row 344 is written first, so the slot keeps that text if reading the user throws.
            SlotNames[j].text = SC.DBsys.Language()[344][i];
            try
            {
                // A slot with a name shows it and enables delete. A null or empty name shows row
                // 203 and disables delete.
                if (!string.IsNullOrEmpty(DB.user.playerName) && DB.user.playerName.ToCharArray().Length != 0)
                {
                    SlotNames[j].text = DB.user.playerName;
                    deleteButtons[j].interactable = true;
                }
                else
                {
                    SlotNames[j].text = SC.DBsys.Language()[203][i];
                    deleteButtons[j].interactable = false;
                }
            }
            catch
            {

            }

            ButtonText0[j].text = SC.DBsys.Language()[204][i];
            ButtonText1[j].text = SC.DBsys.Language()[205][i];

        }

        // Index 3 is the fourth entry, which sits outside the per-slot loop and takes row 202.
        ButtonText0[3].text = SC.DBsys.Language()[202][i];

        // These buttons are only switched on here, never off.
        if(PlatFormPointer.pf._platform==PlatFormSwitch.platform.ios)
        {
            for(int k=0;k<icloudButtons.Length;k++)
            {
                icloudButtons[k].SetActive(true);
            }
        }
    }

    public void Delete(int ID)
    {
        Choose.SetActive(true);
        int i = PlayerPrefs.GetInt("language0");
        Choose.GetComponent<SaveDelete>().reset(ID, SC.DBsys.Language()[206][i], SC.DBsys.Language()[207][i], SC.DBsys.Language()[208][i]);
    }

    public void DeleteFromDB(int ID)
    {

        DB.DeleteAll(ID);
        // Calling Reset afterwards relabels all three slots, so the deleted one appears empty.
        Reset();

    }

    public void StartGame(int ID)
    {
        DB = new MyDbpass_User(ID);
        if (!string.IsNullOrEmpty(DB.user.playerName))
        {
            // Both branches store the slot in "Player" and hide cn_loading; only the scene name
            // differs.
            PlayerPrefs.SetInt("Player", ID);
            Loading.SetActive(true);
            cn_loading.SetActive(false);
            Loading.GetComponent<Loading>().Onload("AF");
        }
        else
        {
            PlayerPrefs.SetInt("Player", ID);
            Loading.SetActive(true);
            cn_loading.SetActive(false);
            Loading.GetComponent<Loading>().Onload("NewGame");
        }

    }

    public void Return()
    {
        SC.ButtonCanvas.SetActive(true);
        gameObject.SetActive(false);
    }

    public void IcloudUploadCheck(int ID)
    {
        StartCoroutine(iCloudUploadCheckDisplay(ID));
    }

    IEnumerator iCloudUploadCheckDisplay(int ID)
    {
        icloudID = ID;
        upload = true;
        // The confirm button starts enabled and is disabled only when the local slot has no file
        // date.
        icloudConfirm.transform.parent.GetComponent<Button>().interactable=true;
        

        int langSet = PlayerPrefs.GetInt("language0");

        MyDbpass_User user1 = new MyDbpass_User(ID);
        string localDate = user1.GetFileDate();

        if(localDate==null)
        {
            localDate = SC.DBsys.Language()[203][langSet];
            icloudConfirm.transform.parent.GetComponent<Button>().interactable=false;
        }

        // icloudDate is read one frame later. While it is empty, the row 203 text is shown in its
        // place and icloudDate stays empty for later checks.
        yield return new WaitForEndOfFrame();
        
        string cloudDate = icloudDate;
        if(cloudDate==null)
        {
            cloudDate= SC.DBsys.Language()[203][langSet];
        }

        

        // The notice reads: row 368, row 369 and the local date; then "iCloud", row 369 and the
        // cloud date; then row 366 for upload or row 367 for download.
        icloudNotice.text = SC.DBsys.Language()[368][langSet] + SC.DBsys.Language()[369][langSet] + "  " + localDate + "\n";
        icloudNotice.text += "iCloud" + SC.DBsys.Language()[369][langSet] + " " + cloudDate + "\n";
        icloudNotice.text += SC.DBsys.Language()[366][langSet];

        icloudConfirm.text = SC.DBsys.Language()[328][langSet];
        icloudCancel.text = SC.DBsys.Language()[329][langSet];

        icloudNoticeBoard.SetActive(true);

        

    }

    public void IcloudDownloadCheck(int ID)
    {
        StartCoroutine(iCloudDownloadCheckDisplay(ID));
    }

    /// <summary>
    /// Mirrors the upload check with upload set to false. Here confirm is disabled when the cloud
    /// date is null instead of the local date.
    /// </summary>
    IEnumerator iCloudDownloadCheckDisplay(int ID)
    {
        icloudID = ID;
        upload = false;
        icloudConfirm.transform.parent.GetComponent<Button>().interactable=true;
        

        int langSet = PlayerPrefs.GetInt("language0");

        MyDbpass_User user1 = new MyDbpass_User(ID);
        string localDate = user1.GetFileDate();

        if(localDate==null)
        {
            localDate = SC.DBsys.Language()[203][langSet];
        }

        yield return new WaitForEndOfFrame();

        string cloudDate = icloudDate;
        if(cloudDate==null)
        {
            cloudDate= SC.DBsys.Language()[203][langSet];
            icloudConfirm.transform.parent.GetComponent<Button>().interactable=false;
        }

        

        icloudNotice.text = SC.DBsys.Language()[368][langSet] + SC.DBsys.Language()[369][langSet] + "  " + localDate + "\n";
        icloudNotice.text += "iCloud" + SC.DBsys.Language()[369][langSet] + " " + cloudDate + "\n";
        icloudNotice.text += SC.DBsys.Language()[367][langSet];

        icloudConfirm.text = SC.DBsys.Language()[328][langSet];
        icloudCancel.text = SC.DBsys.Language()[329][langSet];

        icloudNoticeBoard.SetActive(true);

    }

}
