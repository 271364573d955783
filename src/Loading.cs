/*
 * Runs the loading screen. On Start, unless newGame is set, it cycles the loading text with
 * trailing dots and changes the Slame image to a random sprite every 0.1 s. After an optional
 * delay it calls sc.Reset(). Onload stops those coroutines, keeps only the sprite cycling, and
 * starts an async scene load. Once the loading flag is set, Update writes that load's progress as
 * a percentage. All text comes from cn when "language0" is 1 and from uni otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public Text LoadText;
    public Image Slame;
    public List<Sprite> slamesprites;
    public StartControl sc;
    float i;
    public bool newGame;

    public string uni;

    public string cn;

    public GameObject cnL;

    bool loading=false;

    AsyncOperation asyncLoad;

    string prefix;

    void Start()
    {
        // Setting the time scale to 1 matters because WaitForSeconds runs on scaled time, so a
        // time scale of 0 left from an earlier scene would stall every delay here.
        Time.timeScale = 1;
        if(!newGame)
        {
            if(PlayerPrefs.GetInt("FirstTimeOpen")==1)
            {
                cnL.SetActive(false);
            }
            StartCoroutine(Act());
        }
    }

    void Update()
    {
        // asyncLoad stays null until Load creates it, so this flag keeps Update from reading
        // progress too early.
        if(!loading)
        {
            return;
        }
        // For example, a progress of 0.45 shows prefix + "45%".
        LoadText.text=prefix + ((int)(asyncLoad.progress * 100)).ToString()+"%";
    }

    IEnumerator Act()
    {
        StartCoroutine(animator());
        StartCoroutine(slimeAnimator());
        float waitTime = 0f;

        // The 5 s wait applies only when language0 is 1 and FirstTimeOpen is still 0. Setting
        // FirstTimeOpen to 1 makes later calls skip it, and in the editor the wait is always 0.
        if (PlayerPrefs.GetInt("language0")==1 && PlayerPrefs.GetInt("FirstTimeOpen")==0)
        {
            waitTime = 5f;
            PlayerPrefs.SetInt("FirstTimeOpen",1);
        }
        else
        {
            waitTime = 0f;
        }
        if(Application.isEditor)
        {
            waitTime = 0;
        }
        yield return new WaitForSeconds(waitTime);
        sc.Reset();
        
    }

    public void Onload(string s)
    {
        // Stopping all coroutines ends the dot animation, which would otherwise overwrite the
        // percentage text. It also ends Act, so sc.Reset is skipped if Act has not reached it yet.
        StopAllCoroutines();
        StartCoroutine(slimeAnimator());
        StartCoroutine(Load(s));
    }

    IEnumerator Load(string s)
    {
        yield return new WaitForSeconds(0.02f);
        asyncLoad = SceneManager.LoadSceneAsync(s);
        if(PlayerPrefs.GetInt("language0") == 1)
        {
            prefix = cn + " ";
        }
        else
        {
            prefix = uni + " ";
        }
        loading=true;
        LoadText.text=prefix+"0%";
        // The loop only keeps the coroutine alive until the scene finishes loading; Update shows
        // the progress in the meantime.
        while (!asyncLoad.isDone)
        {
            yield return null;
        }
    }


    IEnumerator animator()
    {
        string t;
        if(PlayerPrefs.GetInt("language0") == 1){
            t = cn;
        }else{
            t = uni;
        }

        // Each pass shows the text with 0, 1, 2 and then 3 dots, 0.5 s apart ("t", "t.", "t..",
        // "t..."). It then starts a fresh copy of itself, so the cycle repeats until it is
        // stopped.
        for (int i=0;i<4;i+=1)
        {
            string text =t;
            for(int j = 0; j < i; j++){
                text = text + ".";
            }
            LoadText.text=text;
            yield return new WaitForSeconds(0.5f);
        }
        StartCoroutine(animator());
        
    }

    IEnumerator slimeAnimator()
    {
        // The integer Random.Range excludes its maximum, so the index falls in 0 to Count - 1. An
        // empty list throws here.
        Slame.sprite=slamesprites[Random.Range(0,slamesprites.Count)];
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(slimeAnimator());
    }
}
