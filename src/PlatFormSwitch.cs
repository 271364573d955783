/*
 * Holds the build's platform choice. Awake makes the newest instance the static one, and its
 * methods reach Unity's Social API for player id and leaderboard.
 */
using UnityEngine;

public class PlatFormSwitch : MonoBehaviour
{
    public enum platform { desktop, ios, wegame }

    public platform _platform;

    public static PlatFormSwitch instance;

    void Awake()
    {
        instance = this;
    }

    public string getPlayerID()
    {
        return Social.localUser.id;
    }

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
}
