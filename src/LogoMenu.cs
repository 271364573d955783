/*
 * Runs in the logo scene. On every launch it resets FirstTimeOpen to 0. On the first launch only,
 * when there is no language0 key yet, it picks a language index from the system language and sets
 * music and sfx volume to 1. It then loads the "Start" scene after waittime seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoMenu : MonoBehaviour
{
    public float waittime;

    public Action<int, string> onAntiAddictionResult;

    void Awake()
    {
        MyDbpass_Sys sys = MyDbpass_Sys.instance;
        if(!PlayerPrefs.HasKey("FirstTimeOpen"))
        {
            PlayerPrefs.SetInt("FirstTimeOpen",0);
        }
        else{
            PlayerPrefs.SetInt("FirstTimeOpen",0);
        }
        if(!PlayerPrefs.HasKey("language0"))
        {
            string s = Application.systemLanguage.ToString();
            // Chinese and ChineseSimplified give 1, ChineseTraditional gives 2, Japanese gives 3,
            // and English or any other language gives 0. That index is the column that other
            // scripts read from the Language() tables.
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
        }
        StartCoroutine(Act());
    }

    IEnumerator Act()
    {
        yield return new WaitForSeconds(waittime);
        SceneManager.LoadScene("Start");
    }
}
