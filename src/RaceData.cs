/*
 * Holds static race tables: five building cost arrays gathered into BuildingCost, and nine races,
 * each tagged with two element types. CalculateStrength scores one race against another from those
 * types. SelectRace stores the chosen race index both in GameEngine and in PlayerPrefs. Awake
 * fills BuildingCost and then runs DisplayStats over every pairing of Races. The static fields are
 * shared by every instance and by any code that reads them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RaceData : MonoBehaviour
{
    public static int[] Marsh_BuildingCosts = new int[] { 115, 335, 550, 675, 1100 };
    public static int[] Giants_BuildingCosts = new int[] { 150, 300, 500, 700, 1600 };
    public static int[] MagmaCore_BuildingCosts = new int[] { 115, 175, 350, 700, 1350 };
    public static int[] Undead_BuildingCosts = new int[] { 75, 165, 300, 650, 900 };
    public static int[] Mech_BuildingCosts = new int[] { 115, 225, 250, 600, 900 };
    public static int[] Brawl_Buildings = new int[] { 0, 0, 0, 0, 0 };
    public static int[] ComputerBrawl_Buildings = new int[] { 0, 0, 0, 0, 0 };
    /// <summary>
    /// Starts empty and is filled only when Awake runs. Its index order is Marsh 0, Giants 1, Magma
    /// 2, Undead 3, Mech 4, the same order ProfileScreen uses for race indices. Brawl_Buildings and
    /// ComputerBrawl_Buildings are never added.
    /// </summary>
    public static List<int[]> BuildingCost = new List<int[]>();

    /// <summary>
    /// A race is a display name plus its element types. CalculateStrength reads only types[0] and
    /// types[1], so every race needs at least two entries, and a doubled type such as dark, dark is
    /// counted twice.
    /// </summary>
    public struct Race
    {
        public string name;
        public List<String> types;
        public Race(string[] t, string n)
        {
            name = n;
            types = new List<string>(t);
        }
    }

    /// <summary>
    /// Races has its own order (Marsh, Magma, Undead, Arctic, Storm, Mech, Giants, Ocean, Beasts),
    /// which differs from the BuildingCost order, so an index into one cannot be reused for the
    /// other.
    /// </summary>
    public static Race[] Races = new Race[]
    {
        new Race(new string[]{"water", "earth"}, "Marsh"),                   new Race(new string[]{"earth", "fire"}, "Magma"),
        new Race(new string[]{"dark", "dark"}, "Undead"),                    new Race(new string[]{"ice", "beast"}, "Arctic"),
        new Race(new string[]{"lightning", "lightning"}, "Storm"),                   new Race(new string[]{"mech", "mech"}, "Mech"),
        new Race(new string[]{"earth", "beast"}, "Giants"),                  new Race(new string[]{"water", "water"}, "Ocean"),
        new Race(new string[]{"wind", "beast"}, "Beasts" )
    };

    /// <summary>
    /// Sets the static GameEngine.playerRaceIndex for the running session and also saves it under
    /// "AttackerRaceIndex" so the choice persists.
    /// </summary>
    public void SelectRace(int i)
    {
        GameEngine.playerRaceIndex = i;
        PlayerPrefs.SetInt("AttackerRaceIndex", GameEngine.playerRaceIndex);
    }
    private void Awake()
    {
        BuildingCost.Add(Marsh_BuildingCosts);
        BuildingCost.Add(Giants_BuildingCosts);
        BuildingCost.Add(MagmaCore_BuildingCosts);
        BuildingCost.Add(Undead_BuildingCosts);
        BuildingCost.Add(Mech_BuildingCosts);
        DisplayStats();
    }

    /// <summary>
    /// Visits every ordered pair of races, including each race against itself, and sums
    /// CalculateStrength for each first race.
    /// </summary>
    void DisplayStats()
    {
        for (int i = 0; i < Races.Length; i++)
        {
            float total = 0;
            for (int j = 0; j < Races.Length; j++)
            {
                total += (float)CalculateStrength(Races[i], Races[j]);
            }
        }
    }

    /// <summary>
    /// Compares each of race1's two types with each of race2's two types, four comparisons in all.
    /// A comparison adds 12.5 when race1's type beats race2's type, subtracts 12.5 when it loses,
    /// and adds nothing otherwise, so the result always lies between -50 and 50. Types are matched
    /// with case-sensitive Equals, so any other spelling scores 0.
    /// </summary>
    double CalculateStrength(Race race1, Race race2)
    {        
        string raceOneType1 = race1.types[0];
        string raceOneType2 = race1.types[1];
        string raceTwoType1 = race2.types[0];
        string raceTwoType2 = race2.types[1];

        // Worked example, Marsh (water, earth) against Magma (earth, fire): water beats both earth
        // and fire for +25, while earth neither beats nor loses to earth or fire, so the result is
        // 25. Magma against Marsh gives -25.
        double strength = 0;

        // This chain scores race1's first type. The chain further down repeats the same matchups
        // for race1's second type, so any change to a matchup has to be made in both chains.
        if (raceOneType1.Equals("water"))
        {
            // The winning list is checked first and the losing list only when it did not match, so
            // one comparison moves the score by at most 12.5.
            if (raceTwoType1.Equals("earth") || raceTwoType1.Equals("fire"))
            {
                strength += 12.5;
            }
            else if (raceTwoType1.Equals("wind") || raceTwoType1.Equals("lightning"))
            {
                strength -= 12.5;
            }
            if (raceTwoType2.Equals("earth") || raceTwoType2.Equals("fire"))
            {
                strength += 12.5;
            }
            else if (raceTwoType2.Equals("wind") || raceTwoType2.Equals("lightning"))
            {
                strength -= 12.5;
            }
        }
        else if (raceOneType1.Equals("earth"))
        {
            if (raceTwoType1.Equals("beast") || raceTwoType1.Equals("lightning"))
            {
                strength += 12.5;
            }
            else if (raceTwoType1.Equals("water") || raceTwoType1.Equals("wind") || raceTwoType1.Equals("ice"))
            {
                strength -= 12.5;
            }
            if (raceTwoType2.Equals("beast") || raceTwoType2.Equals("lightning"))
            {
                strength += 12.5;
            }
            else if (raceTwoType2.Equals("water") || raceTwoType2.Equals("wind") || raceTwoType2.Equals("ice"))
            {
                strength -= 12.5;
            }
        }
        else if (raceOneType1.Equals("fire"))
        {
            if (raceTwoType1.Equals("ice") || raceTwoType1.Equals("mech"))
            {
                strength += 12.5;
            }
            else if (raceTwoType1.Equals("water"))
            {
                strength -= 12.5;
            }
            if (raceTwoType2.Equals("ice") || raceTwoType2.Equals("mech"))
            {
                strength += 12.5;
            }
            else if (raceTwoType2.Equals("water"))
            {
                strength -= 12.5;
            }
        }
        else if (raceOneType1.Equals("dark"))
        {
            // Dark never wins and loses only to mech. Undead (dark, dark) against Mech (mech,
            // mech) loses all four comparisons and scores the minimum, -50.
            if (raceTwoType1.Equals("mech"))
            {
                strength -= 12.5;
            }
            if (raceTwoType2.Equals("mech"))
            {
                strength -= 12.5;
            }
        }
        else if (raceOneType1.Equals("beast"))
        {
            if (raceTwoType1.Equals("earth"))
            {
                strength -= 12.5;
            }
            if (raceTwoType2.Equals("earth"))
            {
                strength -= 12.5;
            }
        }
        else if (raceOneType1.Equals("mech"))
        {
            if (raceTwoType1.Equals("dark"))
            {
                strength += 12.5;
            }
            else if (raceTwoType1.Equals("fire"))
            {
                strength -= 12.5;
            }
            if (raceTwoType2.Equals("dark"))
            {
                strength += 12.5;
            }
            else if (raceTwoType2.Equals("fire"))
            {
                strength -= 12.5;
            }
        }
        else if (raceOneType1.Equals("lightning"))
        {
            if (raceTwoType1.Equals("wind") || raceTwoType1.Equals("water"))
            {
                strength += 12.5;
            }
            else if (raceTwoType1.Equals("earth"))
            {
                strength -= 12.5;
            }
            if (raceTwoType2.Equals("wind") || raceTwoType2.Equals("water"))
            {
                strength += 12.5;
            }
            else if (raceTwoType2.Equals("earth"))
            {
                strength -= 12.5;
            }
        }
        else if (raceOneType1.Equals("wind"))
        {
            if (raceTwoType1.Equals("earth") || raceTwoType1.Equals("water"))
            {
                strength += 12.5;
            }
            else if (raceTwoType1.Equals("lightning"))
            {
                strength -= 12.5;
            }
            if (raceTwoType2.Equals("earth") || raceTwoType2.Equals("water"))
            {
                strength += 12.5;
            }
            else if (raceTwoType2.Equals("lightning"))
            {
                strength -= 12.5;
            }
        }
        else if (raceOneType1.Equals("ice"))
        {
            if (raceTwoType1.Equals("earth"))
            {
                strength += 12.5;
            }
            else if (raceTwoType1.Equals("fire"))
            {
                strength -= 12.5;
            }
            if (raceTwoType2.Equals("earth"))
            {
                strength += 12.5;
            }
            else if (raceTwoType2.Equals("fire"))
            {
                strength -= 12.5;
            }
        }

        // Same matchups as the chain above, applied to race1's second type; keeping the two chains
        // identical is what makes both type slots count equally.
        if (raceOneType2.Equals("water"))
        {
            if (raceTwoType1.Equals("earth") || raceTwoType1.Equals("fire"))
            {
                strength += 12.5;
            }
            else if (raceTwoType1.Equals("wind") || raceTwoType1.Equals("lightning"))
            {
                strength -= 12.5;
            }
            if (raceTwoType2.Equals("earth") || raceTwoType2.Equals("fire"))
            {
                strength += 12.5;
            }
            else if (raceTwoType2.Equals("wind") || raceTwoType2.Equals("lightning"))
            {
                strength -= 12.5;
            }
        }
        else if (raceOneType2.Equals("earth"))
        {
            if (raceTwoType1.Equals("beast") || raceTwoType1.Equals("lightning"))
            {
                strength += 12.5;
            }
            else if (raceTwoType1.Equals("water") || raceTwoType1.Equals("wind") || raceTwoType1.Equals("ice"))
            {
                strength -= 12.5;
            }
            if (raceTwoType2.Equals("beast") || raceTwoType2.Equals("lightning"))
            {
                strength += 12.5;
            }
            else if (raceTwoType2.Equals("water") || raceTwoType2.Equals("wind") || raceTwoType2.Equals("ice"))
            {
                strength -= 12.5;
            }
        }
        else if (raceOneType2.Equals("fire"))
        {
            if (raceTwoType1.Equals("ice") || raceTwoType1.Equals("mech"))
            {
                strength += 12.5;
            }
            else if (raceTwoType1.Equals("water"))
            {
                strength -= 12.5;
            }
            if (raceTwoType2.Equals("ice") || raceTwoType2.Equals("mech"))
            {
                strength += 12.5;
            }
            else if (raceTwoType2.Equals("water"))
            {
                strength -= 12.5;
            }
        }
        else if (raceOneType2.Equals("dark"))
        {
            if (raceTwoType1.Equals("mech"))
            {
                strength -= 12.5;
            }
            if (raceTwoType2.Equals("mech"))
            {
                strength -= 12.5;
            }
        }
        else if (raceOneType2.Equals("beast"))
        {
            if (raceTwoType1.Equals("earth"))
            {
                strength -= 12.5;
            }
            if (raceTwoType2.Equals("earth"))
            {
                strength -= 12.5;
            }
        }
        else if (raceOneType2.Equals("mech"))
        {
            if (raceTwoType1.Equals("dark"))
            {
                strength += 12.5;
            }
            else if (raceTwoType1.Equals("fire"))
            {
                strength -= 12.5;
            }
            if (raceTwoType2.Equals("dark"))
            {
                strength += 12.5;
            }
            else if (raceTwoType2.Equals("fire"))
            {
                strength -= 12.5;
            }
        }
        else if (raceOneType2.Equals("lightning"))
        {
            if (raceTwoType1.Equals("wind") || raceTwoType1.Equals("water"))
            {
                strength += 12.5;
            }
            else if (raceTwoType1.Equals("earth"))
            {
                strength -= 12.5;
            }
            if (raceTwoType2.Equals("wind") || raceTwoType2.Equals("water"))
            {
                strength += 12.5;
            }
            else if (raceTwoType2.Equals("earth"))
            {
                strength -= 12.5;
            }
        }
        else if (raceOneType2.Equals("wind"))
        {
            if (raceTwoType1.Equals("earth") || raceTwoType1.Equals("water"))
            {
                strength += 12.5;
            }
            else if (raceTwoType1.Equals("lightning"))
            {
                strength -= 12.5;
            }
            if (raceTwoType2.Equals("earth") || raceTwoType2.Equals("water"))
            {
                strength += 12.5;
            }
            else if (raceTwoType2.Equals("lightning"))
            {
                strength -= 12.5;
            }
        }
        else if (raceOneType2.Equals("ice"))
        {
            if (raceTwoType1.Equals("earth"))
            {
                strength += 12.5;
            }
            else if (raceTwoType1.Equals("fire"))
            {
                strength -= 12.5;
            }
            if (raceTwoType2.Equals("earth"))
            {
                strength += 12.5;
            }
            else if (raceTwoType2.Equals("fire"))
            {
                strength -= 12.5;
            }
        }

        // Every win in the table has a matching loss in reverse (earth beats beast, beast loses to
        // earth, and so on). Swapping the two races therefore negates the score, and a race
        // against itself scores 0.
        return strength;
    }
}
