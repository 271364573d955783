/*
 * Act makes the NPC say column 1 + LanguageSetting of a mission row.
 */
using UnityEngine;

public class EventControl : MonoBehaviour
{
    public void Act(int missionID)
    {
        AF.MC.NPC.MoveInAndTalk(AF.Sys.Mission()[missionID][1 + AF.LanguageSetting]);
    }
}
