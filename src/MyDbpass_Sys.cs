/*
 * Holds the game's fixed tables, read once from StreamingAssets. The first access to instance
 * creates the single object, and its field initializers read five tables in declaration order; a
 * missing file throws at that moment. The accessors return the same arrays every time, so a change
 * to one of their rows is seen by every caller. ReadLineNew is the way to get a row that can be
 * edited without touching the table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class MyDbpass_Sys
{
    static MyDbpass_Sys sys;

    public static MyDbpass_Sys instance
    {
        get
        {
            if (sys == null)
            {
                sys = new MyDbpass_Sys();
            }
            return sys;
        }
    }

    List<string>[] language = Read("Language");
    List<string>[] gear = Read("Gear");
    List<string>[] mission = Read("Mission");
    List<string>[] adv = Read("Adv");
    List<string>[] staff = Read("Staff");

    /// <summary>
    /// Each line of StreamingAssets/table.txt is a row: its id, then its columns, split by tabs. The
    /// rows are indexed by id, and an id with no line is null.
    /// </summary>
    static List<string>[] Read(string table)
    {
        // The array grows to the highest id plus one. The lines "0\ta" and "3\tb\tc" give length
        // 4, with rows[3] = ["b", "c"] and rows 1 and 2 null.
        List<string>[] rows = new List<string>[0];
        foreach (string line in File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, table + ".txt")))
        {
            // Blank lines are skipped; any other line must start with a whole-number id, or
            // int.Parse throws.
            if (line.Length == 0)
            {
                continue;
            }
            List<string> row = new List<string>(line.Split('\t'));
            int id = int.Parse(row[0]);
            row.RemoveAt(0);
            if (id >= rows.Length)
            {
                Array.Resize(ref rows, id + 1);
            }
            // When two lines share an id, the later one wins.
            rows[id] = row;
        }
        return rows;
    }

    public List<string>[] Language()
    {
        return language;
    }

    public List<string>[] Gear()
    {
        return gear;
    }

    public List<string>[] Mission()
    {
        return mission;
    }

    public List<string>[] Adv()
    {
        return adv;
    }

    public List<string>[] Staff()
    {
        return staff;
    }

    public List<string> ReadLineNew(int id, List<string>[] table)
    {
        // The row is copied, so edits to the result leave the table unchanged; a null row makes
        // the List constructor throw.
        return new List<string>(table[id]);
    }
}
