/*
 * Scales the object uniformly on screens wider than 16:9; for example, 2560x1080 gives about 1.33,
 * and other screens keep a scale of 1.
 */
using UnityEngine;

public class SizeControl : MonoBehaviour
{
    void Start()
    {
        float ratio=1;
        if((float)Screen.width/Screen.height>16f/9f)
        {
            ratio=((float)Screen.width/Screen.height)/(16f/9f);
        }
        gameObject.transform.localScale=new Vector3(ratio,ratio,1);
    }
}
