/*
 * Sets the object's sprite on each enable: cn when language0 is missing or 1, otherwise uni, or
 * null when uni is unset. ChangeSprite writes to a SpriteRenderer if there is one, otherwise to a
 * UI Image, and otherwise does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteSwitch : MonoBehaviour
{
    public Sprite uni;
    public Sprite cn;

    void OnEnable()
    {
        if(!PlayerPrefs.HasKey("language0"))
        {
            ChangeSprite(cn);
        }else{
            if(PlayerPrefs.GetInt("language0")==1)
            {
                ChangeSprite(cn);
            }else
            {
                if(uni!=null)
                {
                    ChangeSprite(uni);
                }else
                {
                    ChangeSprite(null);
                }
            }
        }
    }

    void ChangeSprite(Sprite s)
    {
        if (GetComponent<SpriteRenderer>())
            {
                GetComponent<SpriteRenderer>().sprite = s;
            }
            else if(GetComponent<Image>())
            {
                GetComponent<Image>().sprite = s;
            }
    }
}
