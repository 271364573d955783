/*
 * SetTutor shows MainControl's text for an id; CloseButton hides the panel and sets ManualClose.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorUI : MonoBehaviour
{
    public bool ManualClose;
    public Text text;

    public void SetTutor(int id)
    {
        text.text = AF.MC.GetString(id);
    }

    public void CloseButton()
    {
        ManualClose = true;
        gameObject.SetActive(false);
    }
}
