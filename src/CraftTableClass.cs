/*
 * Plain data for one craft table: its item, control, staff and skills.
 */
using System.Collections.Generic;

public class CraftTableClass
{
    public int ItemCode;
    public int ItemID;
    public CraftControl CC;
    public int StaffID;
    public List<int> StuffSkills;
}
