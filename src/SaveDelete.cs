/*
 * Backs a confirm dialog. The four-argument reset fills a message and two button labels and
 * remembers a slot. Yes deletes that slot through SC and hides the dialog; No and Confirm only
 * hide it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SaveDelete : MonoBehaviour
{
    public List<Text> texts;
    int slotID;
    public SlotChoose SC;

    public void reset(int SlotID,string Main,string button0, string button1)
    {
        texts[0].text = Main;
        texts[1].text = button0;
        texts[2].text = button1;
        slotID = SlotID;
    }

    public void reset(string Main,string Button0)
    {
        texts[0].text = Main;
        texts[1].text = Button0;
    }

    public void Yes()
    {
        SC.DeleteFromDB(slotID);
        gameObject.SetActive(false);
    }

    public void No()
    {
        gameObject.SetActive(false);
    }

    public void Confirm()
    {
        gameObject.SetActive(false);
    }
}
