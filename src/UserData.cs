/*
 * One save slot's state, written to JSON and read back by MyDbpass_User. The field initializers
 * and constructor give the values of a new game, and a loaded file replaces them field by field.
 */
using System.Collections.Generic;

public class UserData
{
    public string playerName;
    public int money;
    public int tutorial;
    public int decorationlock;
    public int PetID;
    /// <summary>
    /// Storage capacity, shown by UI_script as the number after the slash.
    /// </summary>
    public int storage = 20;
    // Mission states: 0 closed, 1 open, 2 done.
    public int[] Mission = new int[308];
    public List<string>[] Advanture = new List<string>[33];
    /// <summary>
    /// Twenty staff rows, each null until filled; CraftSkillImprove skips a null row.
    /// </summary>
    public List<string>[] Stuff = new List<string>[20];
    /// <summary>
    /// Four shop rows of eleven "0" strings; ShopItemGenerator reads staff ids from column 6
    /// onward.
    /// </summary>
    public List<string>[] ShopItem = Rows(4, 11);
    public List<string>[] CraftList = Rows(11, 13);
    public List<string>[] CraftGearCodeAvailable = Rows(12, 4);
    public bool[] CraftAvailable = new bool[689];
    public int[] Material = new int[689];
    public List<List<string>> Storage = new List<List<string>>();
    public bool[] achievement = new bool[123];

    /// <summary>
    /// A new shop has the first two slots of its first row open.
    /// </summary>
    public UserData()
    {
        // Runs after the field initializers, so ShopItem's rows already exist here.
        ShopItem[0][0] = (1).ToString();
        ShopItem[0][1] = (1).ToString();
    }

    static List<string>[] Rows(int count, int length)
    {
        // Rows(2, 3) gives two separate lists, each holding "0", "0", "0".
        List<string>[] rows = new List<string>[count];
        for (int i = 0; i < count; i++)
        {
            rows[i] = new List<string>();
            for (int j = 0; j < length; j++)
            {
                rows[i].Add((0).ToString());
            }
        }
        return rows;
    }
}
