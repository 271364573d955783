/*
 * Holds the three texts of the overall panel: title, main and button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_overall : MonoBehaviour
{
    public Text title;
    public Text main;
    public Text button;
}
