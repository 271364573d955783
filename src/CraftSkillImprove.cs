using System.Collections.Generic;

public class CraftSkillImprove
{
    public int[] Stats = new int[6];

    /// <summary>
    /// Adds the six stats of the table's staff, columns 1, 3, 5, 7, 9 and 11 of the staff row. A
    /// table without staff adds nothing.
    /// </summary>
    public void PutAddIntoCSI(CraftTableClass table)
    {
        List<string> staff = AF.User.user.Stuff[table.StaffID];
        if (staff == null)
        {
            return;
        }
        for (int i = 0; i < 6; i++)
        {
            Stats[i] += int.Parse(staff[1 + i * 2]);
        }
    }
}
