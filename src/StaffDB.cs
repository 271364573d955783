using System.Collections.Generic;

public class StaffDB
{
    /// <summary>
    /// Skill slots are columns 13 to 17 of a staff row; column 18 counts the unlocked ones, and 999
    /// marks an empty slot.
    /// </summary>
    public List<int> StaffSkills(int staffID)
    {
        List<string> staff = AF.User.user.Stuff[staffID];
        List<int> skills = new List<int>();
        int ready = int.Parse(staff[18]);
        for (int i = 13; i < 13 + ready; i++)
        {
            if (staff[i] != (999).ToString())
            {
                skills.Add(int.Parse(staff[i]));
            }
        }
        return skills;
    }
}
