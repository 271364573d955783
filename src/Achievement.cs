using UnityEngine;

public class Achievement : MonoBehaviour
{
    public const int DragonAchievement = 73;
    public const string MoneyLeaderboard = "money";

    /// <summary>
    /// Reports to the platform every time, so that earned achievements can be reported again.
    /// </summary>
    public void GetNewAchievement(int id)
    {
        AF.User.user.achievement[id] = true;
        Social.ReportProgress(id.ToString(), 100, null);
    }

    public bool GetDragonAchievement()
    {
        return AF.User.user.achievement[DragonAchievement];
    }

    public void SetStatMoney(int value)
    {
        Social.ReportScore(value, MoneyLeaderboard, null);
    }
}
