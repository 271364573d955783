/*
 * Shows the NPC object and puts the given line into its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPCmoveInAndTalk : MonoBehaviour
{
    public Text talk;

    public void MoveInAndTalk(string line)
    {
        gameObject.SetActive(true);
        talk.text = line;
    }
}
