/*
 * A craft table's state. StartWorking sets crafting only when MainControl's material check for
 * Auto passes; Auto starts at -1. GetEXP adds exp to EXP.
 */
using UnityEngine;

public class CraftControl : MonoBehaviour
{
    public bool crafting;
    public int Auto = -1;
    public int ItemCode;
    public int ItemID;
    public GameObject staff;
    public int StaffID;
    public CraftSkillImprove csi;
    public int EXP;

    public void StartWorking()
    {
        if (AF.MC.CheckCraftAvialableAndReduceTheMaterial(Auto))
        {
            crafting = true;
        }
    }

    public void GetEXP(int exp, bool shared)
    {
        EXP += exp;
    }
}
