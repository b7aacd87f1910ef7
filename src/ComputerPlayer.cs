/*
 * Runs the computer opponent's economy and construction in a lane-based match. OnEnable and
 * ModifyBasedOnWinrate tune shared static values: gold, income, the build reserve, the defense
 * threshold and the per-tier strategy limits. They draw these from the chosen opponent's record
 * and the save data. Update runs on every 60th frame and sends control to one build routine per
 * race. Each routine first probes GetBuildingLocation, which rebuilds tilesBuiltOn, scores each
 * lane's unit power and may return a tile or upgrade a weak one. It also sets the defending and
 * gettingrekt flags that the routine then reads. Most state is static and shared, and static
 * methods reach the tile lists through instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComputerPlayer : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. RecalculateBuildings is static and reads tiles and tilesBuiltOn through this
    /// reference, so it needs a component that has already woken.
    /// </summary>
    public static ComputerPlayer instance;

    public static float Attack_PowerThreshold = 1.0f;
    /// <summary>
    /// A lane is considered for defense only while its EnemyUnits-to-PlayerUnits power ratio is
    /// below this value. DecrementBasedOnWinrate lowers it by 0.1 per call and
    /// IncrementBasedOnWinrate raises it by 0.05, so the value drifts with the opponent's winrate.
    /// </summary>
    public static float Defense_PowerThreshold = 1.25f;
    /// <summary>
    /// Ratio floor used twice. A crowded lane is conceded only while its ratio stays above this
    /// value. After the lane loop it is compared with the ratio of the lane with the lowest ratio.
    /// </summary>
    public static float Defense_ForfeitLane = 0.15f;
    /// <summary>
    /// A lane triggers defense only when it holds more PlayerUnits than this count. With 4 or fewer
    /// the lane is skipped whatever its ratio.
    /// </summary>
    public static int Defense_CountThreshold = 4;
    /// <summary>
    /// A lane holding more than this many PlayerUnits can be conceded for 5 gold instead of built
    /// on, provided the other conditions at the concede check also hold.
    /// </summary>
    public static int Defense_ForfeitThreshold = 25;

    /// <summary>
    /// Padded win share of the chosen opponent, written by ModifyBasedOnWinrate. OnEnable reads it
    /// before that call, so the Giants adjustments there use the value left from an earlier run.
    /// </summary>
    public static float Winrate_Ratio;

    /// <summary>
    /// Highest unit power seen on the EnemyUnits side. It is raised only when a unit's power
    /// exceeds it.
    /// </summary>
    public static int strongestUnitMade;
    /// <summary>
    /// Starts high so that the first full-health unit scored replaces it. Every value written later
    /// is capped at 100 by Math.Min.
    /// </summary>
    public static int weakestUnitMade = 3000;
    /// <summary>
    /// Hold the lane indices with the highest and the lowest power ratio, rebuilt on each full lane
    /// scan in GetBuildingLocation.
    /// </summary>
    public static int opponentsStrongestLane;
    public static int opponentsWeakestLane;

    /// <summary>
    /// Gold held back before a build when not defending. OnEnable adds 0 to 249 to it and each
    /// winrate step moves it, all on this static.
    /// </summary>
    public static int randomBuildGoldVar = 250;
    /// <summary>
    /// Set true at the start of GetBuildingLocation and false once the lane loop finishes. While
    /// true, the build loops and UpgradeDefensive skip the reserve check.
    /// </summary>
    public static bool defending = true;
    /// <summary>
    /// Stays true after GetBuildingLocation only when that call returned early to claim an empty
    /// lane with fewer than 5 lives left. Every other path resets it to false.
    /// </summary>
    public static bool gettingrekt = false;
    /// <summary>
    /// Order in which the three lanes are examined for defense, refilled by ShuffleIndex so that no
    /// lane is always checked first.
    /// </summary>
    public static int[] randomIndex = new int[] { 0, 1, 2 };
    /// <summary>
    /// Brawl loadout: one building id per cost tier. After generation it is reordered to match the
    /// ascending costs in RaceData.ComputerBrawl_Buildings.
    /// </summary>
    private int[] brawlBuildings = new int[] { -1, 0, 0, 0, 0 };

    /// <summary>
    /// Index order matches the raceIndex dispatch in Update: 0 Marsh, 1 Giants, 2 Magma, 3 Undead,
    /// 4 Mech.
    /// </summary>
    public static string[] race = { "Marsh", "Giants", "Magma", "Undead", "Mech" };

    /// <summary>
    /// Per-tier limit on buildingsBuilt. Tier i may be built only while buildingsBuilt is at most
    /// strategy[i], so cheap tiers close first, and tier 4 at int.MaxValue never closes. Example:
    /// with the defaults, tier 0 stops once 9 buildings exist.
    /// </summary>
    public static int[] strategy = new int[] { 8, 10, 12, 15, int.MaxValue };

    public static Data Talents;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // Fresh tile list and building count for the match. The statics adjusted below are changed
        // in place on the values shared by every instance.
        tilesBuiltOn = new List<int>();

        buildingsBuilt = 0;

        randomBuildGoldVar += UnityEngine.Random.Range(0, 250);

        brawlBuildings[0] = -1;

        // Mech lowers its tier 2 limit from 12 to 9, so it stops buying that tier sooner.
        if (raceIndex == 4)
        {
            strategy[2] -= 3;
        }

        // Giants lower tiers 0 to 2 to 7, 8 and 9. A high stored winrate lowers them further.
        // Example: above 0.8, tier 2 drops to 6 and tier 3 to 15 - 6 = 9.
        if (raceIndex == 1)
        {
            strategy[0] -= 1;
            strategy[1] -= 2;
            strategy[2] -= 3;

            if (Winrate_Ratio > 0.6f)
                strategy[2] -= 3;

            if (Winrate_Ratio > 0.7f)
                strategy[3] -= 3;

            if (Winrate_Ratio > 0.8f)
                strategy[3] -= 3;
        }

        if (MainMenu.instance.ChosenOpponent == null)
            return;

        // Float division of the save data's skilled record. With 0 wins and 0 losses this is 0/0 =
        // NaN, and NaN fails the comparison below, so no record is invented.
        float winrateSkill = ((float)SaveLoadHandler.instance.data.skilledWins / (SaveLoadHandler.instance.data.skilledLosses + SaveLoadHandler.instance.data.skilledWins));

        // When the player's winrate is above 0.67, with a chance equal to that winrate, an
        // opponent with no wins gets a random record of 8 to 33 wins and 5 to 12 losses. The
        // integer Random.Range excludes its upper bound. ModifyBasedOnWinrate reads that record
        // next.
        if (winrateSkill > 0.67f)
            if (UnityEngine.Random.value < winrateSkill)
                if (MainMenu.instance.ChosenOpponent.skilledWins == 0)
                {
                    MainMenu.instance.ChosenOpponent.skilledWins = UnityEngine.Random.Range(8, 34);
                    MainMenu.instance.ChosenOpponent.skilledLosses = UnityEngine.Random.Range(5, 13);
                }

        // Low rank costs income. An opponent at 200 points or below also loses 2 more further
        // down, 3 in all.
        if (MainMenu.instance.ChosenOpponent.RankPoints <= 1000)
            income -= 1;

        int playerLevel = SaveLoadHandler.instance.data.MaxLevel();
        int compLevel = MainMenu.instance.ChosenOpponent.talents.MaxLevel();

        // When the opponent's talent level is above the player's, Boost is scheduled 100 seconds
        // into the match through Unity's Invoke.
        if(compLevel > playerLevel)
        {
            int diff = (9 * compLevel) - playerLevel;
            diff = 250 - diff;
            if (diff < 100)
                diff = 100;

            Invoke("Boost", 100);
        }

        // Must run after the record may have been invented above, since it reads skilledWins and
        // skilledLosses to set Winrate_Ratio, gold, income and thresholds.
        ModifyBasedOnWinrate();
        
        if (MainMenu.instance.ChosenOpponent.RankPoints <= 200)
            income -= 2;
        else if (MainMenu.instance.ChosenOpponent.RankPoints > 500)
        {
            // Opponents above 500 points with more than 10 skilled wins get ExtraGold later. The
            // delay shrinks as starting gold rises. Example: gold 400 gives 500 - 100 = 400
            // seconds.
            if (MainMenu.instance.ChosenOpponent.skilledWins > 10)
                Invoke("ExtraGold", 500 - (StartingGoldGenerator.instance.gold / 4));
        }

    }

    /// <summary>
    /// Besides the gold and income, adding 4 to buildingsBuilt moves the count toward the strategy
    /// limits, so cheaper tiers close earlier afterwards.
    /// </summary>
    public void Boost()
    {
        gold += 60;
        income += 4;
        buildingsBuilt += 4;
    }

    /// <summary>
    /// One-off payout by winrate band. Below 0.5 nothing is paid. Example: 0.62 pays 300, and 0.85
    /// or more pays 900.
    /// </summary>
    public void ExtraGold()
    {

        if (Winrate_Ratio < 0.5f)
            return;
        else if (Winrate_Ratio < 0.55f)
            gold += 150;
        else if (Winrate_Ratio < 0.6f)
            gold += 200;
        else if (Winrate_Ratio < 0.65f)
            gold += 300;
        else if (Winrate_Ratio < 0.7f)
            gold += 450;
        else if (Winrate_Ratio < 0.85f)
            gold += 600;
        else
            gold += 900;
    }

    void Update()
    {
        // Only frames whose count is a multiple of 60 pass, so the build check runs about once a
        // second at 60 frames per second.
        if (Time.frameCount % 60 != 0 && Time.frameCount != 0)
            return;

        // Any raceIndex outside 0 to 4, such as the -1 that UpgradeRandomly treats as brawl, uses
        // the brawl routine.
        if (raceIndex == 0)
            CheckBuild_Marsh();
        else if (raceIndex == 1)
            CheckBuild_Giants();
        else if (raceIndex == 2)
            CheckBuild_Magma();
        else if (raceIndex == 3)
            CheckBuild_Undead();
        else if (raceIndex == 4)
            CheckBuild_Mech();
        else
            CheckBuild_Brawl();
    }

    private void CheckBuild_Brawl()
    {
        // A zero in the first cost slot means no brawl loadout has been drawn yet. Once costs are
        // written it is non-zero, so generation happens once.
        if (RaceData.ComputerBrawl_Buildings[0] == 0)
        {
            int[] t5s = new int[]
            {
                0,
                1,
                5,
                6,
                10,
                11,
                15,
                16,
                20,
                21,
                25,
                27,
            };

            // Ids 4, 9, 14, 19 and 24 appear twice, so the draw for slot 4 picks them twice as
            // often as 26, 28, 3 or 18.
            int[] t1s = new int[]
            {
                4, 9, 14, 19, 24, 26, 28, 3, 18, 4, 9, 14, 19, 24,
            };

            // Slot 0 comes from t5s and slot 4 from t1s. Slots 1 to 3 are then drawn below from
            // all ids 0 to 28.
            brawlBuildings[0] = t5s[UnityEngine.Random.Range(0, t5s.Length)];
            brawlBuildings[4] = t1s[UnityEngine.Random.Range(0, t1s.Length)];

            // Redraws until the id differs from every slot already filled, so the five loadout ids
            // are distinct.
            while (true)
            {
                brawlBuildings[1] = UnityEngine.Random.Range(0, 29);
                if (brawlBuildings[1] != brawlBuildings[0] &&
                    brawlBuildings[1] != brawlBuildings[4])
                    break;
            }
            while (true)
            {
                brawlBuildings[2] = UnityEngine.Random.Range(0, 29);
                if (brawlBuildings[2] != brawlBuildings[0] &&
                    brawlBuildings[2] != brawlBuildings[4] &&
                    brawlBuildings[2] != brawlBuildings[1])
                    break;
            }
            while (true)
            {
                brawlBuildings[3] = UnityEngine.Random.Range(0, 29);
                if (brawlBuildings[3] != brawlBuildings[0] &&
                    brawlBuildings[3] != brawlBuildings[4] &&
                    brawlBuildings[3] != brawlBuildings[1] &&
                    brawlBuildings[3] != brawlBuildings[2])
                    break;
            }

			// Costs are stored by slot first, then sorted ascending, so tier 0 becomes the
			// cheapest building.
			RaceData.ComputerBrawl_Buildings[0] = BrawlBuildingSelector.costs[brawlBuildings[0]];
			RaceData.ComputerBrawl_Buildings[1] = BrawlBuildingSelector.costs[brawlBuildings[1]];
			RaceData.ComputerBrawl_Buildings[2] = BrawlBuildingSelector.costs[brawlBuildings[2]];
			RaceData.ComputerBrawl_Buildings[3] = BrawlBuildingSelector.costs[brawlBuildings[3]];
			RaceData.ComputerBrawl_Buildings[4] = BrawlBuildingSelector.costs[brawlBuildings[4]];

            int[] unsortedCosts = new int[] {
                RaceData.ComputerBrawl_Buildings[0],
                RaceData.ComputerBrawl_Buildings[1],
                RaceData.ComputerBrawl_Buildings[2],
                RaceData.ComputerBrawl_Buildings[3],
                RaceData.ComputerBrawl_Buildings[4]
            };

            // toSort keeps the unsorted costs so each sorted cost can be mapped back to its
            // building id. A matched cost is struck out, so two equal costs map to both buildings.
            List<int> toSort = new List<int>(unsortedCosts);
            List<int> sortedList = new List<int>(RaceData.ComputerBrawl_Buildings);
            sortedList.Sort();
            RaceData.ComputerBrawl_Buildings = sortedList.ToArray();

            // Maps each sorted cost back to its id. Example: costs {300,100,200,100,50} sort to
            // {50,100,100,200,300}. IndexOf finds slots 4, then 1, and after 1 is struck out, 3,
            // then 2 and 0. The resulting ids are in slot order 4,1,3,2,0.
            int[] sortedBuildingIds = new int[5];
            for (int i = 0; i < 5; i++)
            {
                int index = toSort.IndexOf(sortedList[i]);
                sortedBuildingIds[i] = brawlBuildings[index];
                toSort[index] = -1;
            }

            brawlBuildings = sortedBuildingIds;
        }

        // Catch-up income scaled by how far PlayerUnits outnumbers EnemyUnits. Example: 100
        // against 30 pays 6 + 5 + 4 = 15 gold per check.
        if(UnitEngine.instance.PlayerUnits.Count > UnitEngine.instance.EnemyUnits.Count)
        {
            gold += 6;
        }
        if (UnitEngine.instance.PlayerUnits.Count > UnitEngine.instance.EnemyUnits.Count + 30)
        {
            gold += 5;
        }

        if (UnitEngine.instance.PlayerUnits.Count > UnitEngine.instance.EnemyUnits.Count + 60 )
        {
            gold += 4;
        }

        // Probe call with add false. It does not reserve the random tile but still runs the lane
        // analysis, which may upgrade buildings and sets defending and gettingrekt for the steps
        // below. It returns -1 only when 12 tiles are recorded as built.
        if (GetBuildingLocation(false) == -1)
        {
            // With the board full, a 5 percent chance per check tries to upgrade one random
            // building instead.
            if (UnityEngine.Random.value > 0.95)
                UpgradeRandomly(RaceData.ComputerBrawl_Buildings);

            return;
        }

        if (gettingrekt)
        {
            // Emergency path, walking tiers from the most expensive down and buying each
            // affordable one. The 3 gold is added before the tier check. Reaching an affordable
            // tier 1 or 2 ends the whole check without building it, while cheaper tiers are
            // reached only when those are unaffordable.
            for (int i = RaceData.ComputerBrawl_Buildings.Length - 1; i >= 0; i--)
            {
                if (gold > RaceData.ComputerBrawl_Buildings[i])
                {
                    int loc = GetBuildingLocation();
                    if (loc == -1)
                        return;

                    gold += 3;

                    if (i == 1 || i == 2)
                        return;

                    ConstructBuilding.instance.ComputerBuild(
                        tiles[loc].transform,
                        brawlBuildings[i],
                        RaceData.ComputerBrawl_Buildings[i]
                    );

                    buildingsBuilt++;
                    gold -= RaceData.ComputerBrawl_Buildings[i];
                }
            }
        }

        // Regular path, cheapest tier first. A tier is bought when its strategy limit is still
        // open and gold strictly exceeds its cost. Each purchase re-asks GetBuildingLocation for a
        // tile.
        for (int i = 0; i < RaceData.ComputerBrawl_Buildings.Length; i++)
        {
            if (buildingsBuilt <= strategy[i])
            {
                if (gold > RaceData.ComputerBrawl_Buildings[i])
                {
                    int loc = GetBuildingLocation();
                    if (loc == -1)
                        return;

                    // Outside defense, gold minus the reserve plus 10 per existing building must
                    // still cover the cost. Example: 400 gold, reserve 300 and 5 buildings give
                    // 150, so a 200 tier ends the whole check and no later tier is tried.
                    if (!defending)
                        if (gold - randomBuildGoldVar + (buildingsBuilt * 10) < RaceData.ComputerBrawl_Buildings[i])
                            return;

                    ConstructBuilding.instance.ComputerBuild(
                        tiles[loc].transform,
                        brawlBuildings[i],
                        RaceData.ComputerBrawl_Buildings[i]
                    );

                    buildingsBuilt++;
                    gold -= RaceData.ComputerBrawl_Buildings[i];
                }
            }
        }
    }

    public void ModifyBasedOnWinrate()
    {
        // Random.Range with int arguments returns 3 to 9. The same seed goes into both wins and
        // losses, pulling small records toward 0.5. Example: paddedWins = 5 with 0 wins and 0 losses
        // gives 0.5; with 10 wins and 0 losses gives 15/20 = 0.75.
        float paddedWins = UnityEngine.Random.Range(3, 10);
        float paddedLosses = paddedWins;

        // With no chosen opponent, Winrate_Ratio keeps its previous value and nothing is adjusted.
        if (MainMenu.instance.ChosenOpponent == null)
            return;

        paddedWins += MainMenu.instance.ChosenOpponent.skilledWins;
        paddedLosses += MainMenu.instance.ChosenOpponent.skilledLosses;

        float winrate = paddedWins / (paddedWins + paddedLosses);

        Winrate_Ratio = winrate;

        // The thresholds stack. Example: 0.25 satisfies the checks for below 0.3, 0.4 and 0.5,
        // giving three decrements. An exact 0.5 triggers neither a decrement nor an increment.
        if (winrate < 0.1f)
            DecrementBasedOnWinrate();
        if (winrate < 0.2f)
            DecrementBasedOnWinrate();
        if (winrate < 0.3f)
            DecrementBasedOnWinrate();
        if (winrate < 0.4f)
            DecrementBasedOnWinrate();
        if (winrate < 0.5f)
            DecrementBasedOnWinrate();

        // Increments stack in the same way. Example: 0.72 gives three increments and 2 income.
        // Above 0.95 there are 10 increments and 9 income in all.
        if (winrate > 0.5f)
            IncrementBasedOnWinrate();

        if (winrate > 0.6f)
        {
            IncrementBasedOnWinrate();
            income += 1;
        }
        if (winrate > 0.7f)
        {
            IncrementBasedOnWinrate();
            income += 1;
        }
        if (winrate > 0.75f)
        {
            IncrementBasedOnWinrate();
            income += 1;
        }
        if (winrate > 0.8f)
        {
            IncrementBasedOnWinrate();
            income += 1;
        }
        if (winrate > 0.85f)
        {
            IncrementBasedOnWinrate();
            income += 1;
        }
        if (winrate > 0.9f)
        {
            IncrementBasedOnWinrate();
            income += 1;
        }
        if (winrate > 0.95f)
        {
            IncrementBasedOnWinrate();
            IncrementBasedOnWinrate();
            IncrementBasedOnWinrate();
            income += 3;
        }
    }

    private void DecrementBasedOnWinrate()
    {
        // A smaller reserve lets the not-defending build check pass with less gold. A lower power
        // threshold means fewer lanes qualify for defense.
        randomBuildGoldVar -= 25;
        Defense_PowerThreshold -= 0.1f;
        gold -= 10;
    }

    private void IncrementBasedOnWinrate()
    {
        // The reserve rises by 50 to 99, since the integer Range excludes 100. The defense
        // threshold also rises, so more lanes count as losing.
        randomBuildGoldVar += UnityEngine.Random.Range(50, 100);
        Defense_PowerThreshold += 0.05f;
        gold += 5;

        // Each roll may lower one strategy limit by 1, which closes that cheap tier earlier and
        // pushes spending toward dearer tiers. Tier 4 is never touched.
        if (UnityEngine.Random.value < 0.33)
            strategy[0] -= 1;
        if (UnityEngine.Random.value < 0.33)
            strategy[1] -= 1;
        if (UnityEngine.Random.value < 0.25)
            strategy[2] -= 1;
        if (UnityEngine.Random.value < 0.16)
            strategy[3] -= 1;
    }

    /// <summary>
    /// Selects the race build routine in Update and offsets building ids by 5 per race in the build
    /// calls.
    /// </summary>
    public static int raceIndex;

    internal static void RecalculateBuildings()
    {
        // Rebuilds the occupied-tile list from the scene, counting each tile that has a
        // SpawnCreature child.
        instance.tilesBuiltOn = new List<int>();
        for (int i = 0; i < instance.tiles.Count; i++)
        {
            if (instance.tiles[i].GetComponentInChildren<SpawnCreature>() != null)
            {
                instance.tilesBuiltOn.Add(i);
            }
        }

        // A one-in-three chance to lower buildingsBuilt reopens strategy limits that had just
        // closed.
        if (UnityEngine.Random.value < 0.33f)
            buildingsBuilt -= 1;

        // The else pairs only with the 0.67 test. Example: a ranked winrate of 0.2 adds 1 + 2 = 3
        // income, 0.5 adds 2 and 0.8 adds 4. The player gets 1 here and 1 more below, 2 in all.
        if (InitiateGame.ranked)
        {
            if (Winrate_Ratio < 0.33f)
                income += 1;
            if (Winrate_Ratio > 0.67f)
                income += 4;
            else
                income += 2;

            GameEngine.playerIncome += 1;
        }
        else
            income += 1 + (InitiateGame.Difficulty * 2);

        GameEngine.playerIncome += 1;

        // The same pairing applies to gold: a low winrate gives 10 + 20 = 30, a middle one 20 and
        // a high one 40. The player always receives 30.
        if (Winrate_Ratio < 0.33f)
            gold += 10;
        if (Winrate_Ratio > 0.67f)
            gold += 40;
        else
            gold += 20;

        GameEngine.playerGold += 30;
    }

    /// <summary>
    /// Same flow as the brawl routine without the loadout and catch-up gold. The building id is
    /// tier plus 5 times raceIndex.
    /// </summary>
    private void CheckBuild_Marsh()
    {
        if (GetBuildingLocation(false) == -1)
        {
            if (UnityEngine.Random.value > 0.95)
                UpgradeRandomly(RaceData.Marsh_BuildingCosts);

            return;
        }

        if (gettingrekt)
        {
            for (int i = RaceData.Marsh_BuildingCosts.Length - 1; i >= 0; i--)
            {
                if (gold > RaceData.Marsh_BuildingCosts[i])
                {
                    int loc = GetBuildingLocation();
                    if (loc == -1)
                        return;

                    // On the emergency path, reaching an affordable tier 2 ends the check without
                    // building it.
                    if (i == 2)
                        return;

                    ConstructBuilding.instance.ComputerBuild(
                        tiles[loc].transform,
                        i + (5 * raceIndex),
                        RaceData.Marsh_BuildingCosts[i]
                    );

                    buildingsBuilt++;
                    gold -= RaceData.Marsh_BuildingCosts[i];
                }
            }
        }

        for (int i = 0; i < RaceData.Marsh_BuildingCosts.Length; i++)
        {
            if (buildingsBuilt <= strategy[i])
            {
                if (gold > RaceData.Marsh_BuildingCosts[i])
                {
                    int loc = GetBuildingLocation();
                    if (loc == -1)
                        return;

                    if (!defending)
                        if( gold - randomBuildGoldVar + (buildingsBuilt * 10) < RaceData.Marsh_BuildingCosts[i])
                            return;

                    ConstructBuilding.instance.ComputerBuild(
                        tiles[loc].transform,
                        i + (5 * raceIndex),
                        RaceData.Marsh_BuildingCosts[i]
                    );

                    buildingsBuilt++;
                    gold -= RaceData.Marsh_BuildingCosts[i];
                }
            }
        }
    }

    /// <summary>
    /// Giants routine, with the same structure and the same tier 2 stop as Marsh, over Giants
    /// costs.
    /// </summary>
    private void CheckBuild_Giants()
    {
        if (GetBuildingLocation(false) == -1)
        {
            if (UnityEngine.Random.value > 0.95)
                UpgradeRandomly(RaceData.Giants_BuildingCosts);

            return;
        }

        if (gettingrekt)
        {
            for (int i = RaceData.Giants_BuildingCosts.Length - 1; i >= 0; i--)
            {
                if (gold > RaceData.Giants_BuildingCosts[i])
                {
                    int loc = GetBuildingLocation();
                    if (loc == -1)
                        return;

                    if (i == 2)
                        return;

                    ConstructBuilding.instance.ComputerBuild(
                        tiles[loc].transform,
                        i + (5 * raceIndex),
                        RaceData.Giants_BuildingCosts[i]
                    );

                    buildingsBuilt++;
                    gold -= RaceData.Giants_BuildingCosts[i];
                }
            }
        }

        for (int i = 0; i < RaceData.Giants_BuildingCosts.Length; i++)
        {
            if (buildingsBuilt <= strategy[i])
            {
                if (gold > RaceData.Giants_BuildingCosts[i])
                {
                    int loc = GetBuildingLocation();
                    if (loc == -1)
                        return;

                    if (!defending)
                        if (gold - randomBuildGoldVar + (buildingsBuilt * 10) < RaceData.Giants_BuildingCosts[i])
                            return;

                    ConstructBuilding.instance.ComputerBuild(
                        tiles[loc].transform,
                        i + (5 * raceIndex),
                        RaceData.Giants_BuildingCosts[i]
                    );

                    buildingsBuilt++;
                    gold -= RaceData.Giants_BuildingCosts[i];
                }
            }
        }
    }

    /// <summary>
    /// Magma routine. Its emergency path has no tier stop and may buy every affordable tier from
    /// the top down.
    /// </summary>
    private void CheckBuild_Magma()
    {
        if (GetBuildingLocation(false) == -1)
        {
            if (UnityEngine.Random.value > 0.95)
                UpgradeRandomly(RaceData.MagmaCore_BuildingCosts);

            return;
        }

        if (gettingrekt)
        {
            for (int i = RaceData.MagmaCore_BuildingCosts.Length - 1; i >= 0; i--)
            {
                if (gold > RaceData.MagmaCore_BuildingCosts[i])
                {
                    int loc = GetBuildingLocation();
                    if (loc == -1)
                        return;

                    ConstructBuilding.instance.ComputerBuild(
                        tiles[loc].transform,
                        i + (5 * raceIndex),
                        RaceData.MagmaCore_BuildingCosts[i]
                    );

                    buildingsBuilt++;
                    gold -= RaceData.MagmaCore_BuildingCosts[i];
                }
            }
        }

        for (int i = 0; i < RaceData.MagmaCore_BuildingCosts.Length; i++)
        {
            if (buildingsBuilt <= strategy[i])
            {
                if (gold > RaceData.MagmaCore_BuildingCosts[i])
                {
                    int loc = GetBuildingLocation();
                    if (loc == -1)
                        return;

                    if (!defending)
                        if (gold - randomBuildGoldVar + (buildingsBuilt * 10) < RaceData.MagmaCore_BuildingCosts[i])
                            return;

                    ConstructBuilding.instance.ComputerBuild(
                        tiles[loc].transform,
                        i + (5 * raceIndex),
                        RaceData.MagmaCore_BuildingCosts[i]
                    );

                    buildingsBuilt++;
                    gold -= RaceData.MagmaCore_BuildingCosts[i];
                }
            }
        }
    }

    /// <summary>
    /// Undead routine. Like Magma, its emergency path buys any affordable tier without stopping.
    /// </summary>
    private void CheckBuild_Undead()
    {
        if (GetBuildingLocation(false) == -1)
        {
            if (UnityEngine.Random.value > 0.95)
                UpgradeRandomly(RaceData.Undead_BuildingCosts);

            return;
        }

        if (gettingrekt)
        {
            for (int i = RaceData.Undead_BuildingCosts.Length - 1; i >= 0; i--)
            {
                if (gold > RaceData.Undead_BuildingCosts[i])
                {
                    int loc = GetBuildingLocation();
                    if (loc == -1)
                        return;

                    ConstructBuilding.instance.ComputerBuild(
                        tiles[loc].transform,
                        i + (5 * raceIndex),
                        RaceData.Undead_BuildingCosts[i]
                    );

                    buildingsBuilt++;
                    gold -= RaceData.Undead_BuildingCosts[i];
                }
            }
        }

        for (int i = 0; i < RaceData.Undead_BuildingCosts.Length; i++)
        {
            if (buildingsBuilt <= strategy[i])
            {
                if (gold > RaceData.Undead_BuildingCosts[i])
                {
                    int loc = GetBuildingLocation();
                    if (loc == -1)
                        return;

                    if (!defending)
                        if (gold - randomBuildGoldVar + (buildingsBuilt * 10) < RaceData.Undead_BuildingCosts[i])
                            return;

                    ConstructBuilding.instance.ComputerBuild(
                        tiles[loc].transform,
                        i + (5 * raceIndex),
                        RaceData.Undead_BuildingCosts[i]
                    );

                    buildingsBuilt++;
                    gold -= RaceData.Undead_BuildingCosts[i];
                }
            }
        }
    }

    /// <summary>
    /// Mech routine, with the same flow over Mech costs.
    /// </summary>
    private void CheckBuild_Mech()
    {
        if (GetBuildingLocation(false) == -1)
        {
            if (UnityEngine.Random.value > 0.95)
                UpgradeRandomly(RaceData.Mech_BuildingCosts);

            return;
        }

        if (gettingrekt)
        {
            for (int i = RaceData.Mech_BuildingCosts.Length - 1; i >= 0; i--)
            {
                if (gold > RaceData.Mech_BuildingCosts[i])
                {
                    int loc = GetBuildingLocation();
                    if (loc == -1)
                        return;

                    // Here an affordable tier 1 or tier 2 ends the emergency purchase run.
                    if (i == 1 || i == 2)
                        return;

                    ConstructBuilding.instance.ComputerBuild(
                        tiles[loc].transform,
                        i + (5 * raceIndex),
                        RaceData.Mech_BuildingCosts[i]
                    );

                    buildingsBuilt++;
                    gold -= RaceData.Mech_BuildingCosts[i];
                }
            }
        }

        for (int i = 0; i < RaceData.Mech_BuildingCosts.Length; i++)
        {
            if (buildingsBuilt <= strategy[i])
            {
                if (gold > RaceData.Mech_BuildingCosts[i])
                {
                    int loc = GetBuildingLocation();
                    if (loc == -1)
                        return;

                    if (!defending)
                        if (gold - randomBuildGoldVar + (buildingsBuilt * 10) < RaceData.Mech_BuildingCosts[i])
                            return;

                    ConstructBuilding.instance.ComputerBuild(
                        tiles[loc].transform,
                        i + (5 * raceIndex),
                        RaceData.Mech_BuildingCosts[i]
                    );

                    buildingsBuilt++;
                    gold -= RaceData.Mech_BuildingCosts[i];
                }
            }
        }
    }

    /// <summary>
    /// Upgrades a random tile's building one tier. The tile's tier is identified by matching its
    /// cost against the cost table, so two tiers with equal cost resolve to the first.
    /// </summary>
    private void UpgradeRandomly(int[] costs)
    {
        // Random.value lies in 0 to 1, and scaling by 0.99 keeps the floor below tiles.Count, so
        // the index stays in range.
        int rand = (int)(UnityEngine.Random.value * 0.99f * tiles.Count);
        GameObject tile = tiles[rand];

        SpawnCreature sc = tiles[rand].GetComponentInChildren<SpawnCreature>();

        int nextBuildingIndex = -1;

        for (int i = 0; i < costs.Length; i++)
        {
            if (sc.cost == costs[i])
            {
                nextBuildingIndex = i + 1;
                break;
            }
        }

        // A building already at the top tier matches the last cost, giving an index past the end,
        // and is left alone. A cost matching no tier leaves -1 and is also skipped.
        if (nextBuildingIndex >= costs.Length)
            return;

        if (nextBuildingIndex == -1)
            return;

        // The reserve is added to gold here rather than subtracted. Example: 100 gold, reserve 300
        // and cost 350 pass, so the purchase may leave gold at -250.
        if (gold + randomBuildGoldVar > costs[nextBuildingIndex])
        {
            GameObject newBuilding = null;

            // raceIndex -1 takes the building id of that tier from the brawl loadout. Otherwise
            // building ids are laid out five per race.
            if (raceIndex == -1)
                newBuilding = ConstructBuilding.instance.ComputerBuild(
                    tile.transform,
                    brawlBuildings[nextBuildingIndex],
                    costs[nextBuildingIndex]
                );
            else
                newBuilding = ConstructBuilding.instance.ComputerBuild(
                    tile.transform,
                    nextBuildingIndex + (5 * raceIndex),
                    costs[nextBuildingIndex]
                );

            // The old building is taken out of the enemy building list before being destroyed, so
            // that list does not keep a reference to a removed object.
            ConstructBuilding.EnemyBuildings.Remove(sc);

            // Its creatures are moved under the new building first, because Destroy also removes
            // child objects.
            Creature[] creatures = sc.GetComponentsInChildren<Creature>();
            foreach(Creature c in creatures)
            {
                c.transform.SetParent(newBuilding.transform);
            }

            Destroy(sc.gameObject);

            gold -= costs[nextBuildingIndex];
            buildingsBuilt += 1;
        }
    }

    /// <summary>
    /// Tries to raise the building on tile loc one tier, and also pays a small gold trickle on
    /// every call. An empty tile counts as cost 0, so it maps to tier 1 only when some tier has
    /// cost 0.
    /// </summary>
    private void UpgradeDefensive(int []costs, int loc)
    {
        // Below 0.5, +1 comes with a chance equal to the winrate. Above 0.5 it is always +1, with
        // a 20 percent chance of one more above 0.75. Exactly 0.5 pays nothing.
        if (Winrate_Ratio < 0.5f && UnityEngine.Random.value < Winrate_Ratio)
            gold += 1;
        else if (Winrate_Ratio > 0.5f)
        {
            gold += 1;
            if (Winrate_Ratio > 0.75f)
                if (UnityEngine.Random.value > 0.8f)
                    gold += 1;
        }

        GameObject tile = tiles[loc];

        SpawnCreature sc = tiles[loc].GetComponentInChildren<SpawnCreature>();

        int nextBuildingIndex = -1;

        int scCost = 0;

        if (sc == null)
            scCost = 0;
        else
            scCost = sc.cost;

        for (int i = 0; i < costs.Length; i++)
        {
            if (scCost == costs[i])
            {
                nextBuildingIndex = i + 1;
                break;
            }
        }

        if (nextBuildingIndex >= costs.Length)
            return;

        if (nextBuildingIndex == -1)
            return;

        // Unlike UpgradeRandomly, gold must cover the full cost. The new id is always tier plus 5
        // times raceIndex.
        if (gold >= costs[nextBuildingIndex])
        {
            // When not defending, gold must cover the cost with the reserve kept back.
            if (!defending)
                if (gold - randomBuildGoldVar < costs[nextBuildingIndex])
                    return;

            GameObject newBuilding = ConstructBuilding.instance.ComputerBuild(
                tile.transform,
                nextBuildingIndex + (5 * raceIndex),
                costs[nextBuildingIndex]
            );

            ConstructBuilding.EnemyBuildings.Remove(sc);

            Creature[] creatures = sc.GetComponentsInChildren<Creature>();
            foreach (Creature c in creatures)
            {
                c.transform.SetParent(newBuilding.transform);
            }
            
            Destroy(sc.gameObject);

            gold -= costs[nextBuildingIndex];
            buildingsBuilt += 1;
        }
    }

    /// <summary>
    /// Chooses a tile to build on and returns its index, or -1 when 12 tiles are taken. It also
    /// decides which lanes need defending and upgrades buildings as a side effect. Tiles come four
    /// per lane: lane n uses tiles 4n to 4n+3.
    /// </summary>
    private int GetBuildingLocation(bool add = true)
    {
        // Defense mode holds for the whole lane loop and is cleared after it, so upgrades made
        // inside the loop skip the reserve check.
        defending = true;
        instance.tilesBuiltOn = new List<int>();
        for (int i = 0; i < instance.tiles.Count; i++)
        {
            if (instance.tiles[i].GetComponentInChildren<SpawnCreature>() != null)
            {
                instance.tilesBuiltOn.Add(i);
            }
        }

        // Set before the emergency checks. It stays true only when one of them returns.
        gettingrekt = true;

        // With fewer than 5 lives left, the first lane with none of its four tiles built gets its
        // last tile claimed, trying lanes 0, 1 and 2 in order. The tile is added even on a probe
        // call.
        if (InitiateGame.instance.EnemyLives() < 5)
        {
            if (!tilesBuiltOn.Contains(0))
                if (!tilesBuiltOn.Contains(1))
                    if (!tilesBuiltOn.Contains(2))
                        if (!tilesBuiltOn.Contains(3))
                        {
                            tilesBuiltOn.Add(3);
                            return 3;
                        }
        }

        if (InitiateGame.instance.EnemyLives() < 5)
        {
            if (!tilesBuiltOn.Contains(4))
                if (!tilesBuiltOn.Contains(5))
                    if (!tilesBuiltOn.Contains(6))
                        if (!tilesBuiltOn.Contains(7))
                        {
                            tilesBuiltOn.Add(7);
                            return 7;
                        }
        }

        if (InitiateGame.instance.EnemyLives() < 5)
        {
            if (!tilesBuiltOn.Contains(8))
                if (!tilesBuiltOn.Contains(9))
                    if (!tilesBuiltOn.Contains(10))
                        if (!tilesBuiltOn.Contains(11))
                        {
                            tilesBuiltOn.Add(11);
                            return 11;
                        }
        }

        gettingrekt = false;

        // Lane scoring needs a chosen opponent. Without one, only the random free tile below is
        // chosen.
        if (MainMenu.instance.ChosenOpponent != null)
        {
            Dictionary<int, int> playerPower_Lane = new Dictionary<int, int>();
            Dictionary<int, int> enemyPower_Lane = new Dictionary<int, int>();

            Dictionary<int, int> playerCount_Lane = new Dictionary<int, int>();
            Dictionary<int, int> enemyCount_Lane = new Dictionary<int, int>();

            for (int i = 0; i < 3; i++)
            {
                playerPower_Lane.Add(i, 0);
                enemyPower_Lane.Add(i, 0);

                playerCount_Lane.Add(i, 0);
                enemyCount_Lane.Add(i, 0);
            }

            for (int i = 0; i < UnitEngine.instance.PlayerUnits.Count; i++)
            {
                Creature cur = UnitEngine.instance.PlayerUnits[i];
                // Unit power combines hit points scaled up by armor, plus regeneration, with
                // damage per cooldown scaled by clamped range and crit. Example: 300 HP, 0.51
                // armor and 2 regeneration give 50. Range 1.5, 10 damage, 0.2 crit and cooldown 1
                // give 27, for 77 in total.
                playerPower_Lane[cur.lane] +=
                    (int)((cur.currentHitPoints / (1.01f - cur.armor) / 15) + (cur.regeneration * 5)) +
                    (int)(Mathf.Clamp(cur.range - 0.5f, 0.1f, 10) * 1.5 * 0.75 * cur.damage * 2 * (1 + cur.crit) / cur.attackCooldown);

                playerCount_Lane[cur.lane] += 1;
            }

            for (int i = 0; i < UnitEngine.instance.EnemyUnits.Count; i++)
            {
                Creature cur = UnitEngine.instance.EnemyUnits[i];
                int power = (int)( (cur.currentHitPoints / (1.01f - cur.armor) / 15) + (cur.regeneration * 5)) +
                            (int)(Mathf.Clamp(cur.range - 0.5f, 0.1f, 10) * 1.5 * 0.75 * cur.damage * 2 * (1 + cur.crit) / cur.attackCooldown);

                // Only full-health units can lower the weakest value, and an unit not used there
                // may raise the strongest. Example: a full-health unit of power 150 sets weakest
                // to 100 because of the cap.
                if (power < weakestUnitMade && cur.currentHitPoints == cur.hitpoints)
                    weakestUnitMade = Math.Min(power, 100);
                else if (power > strongestUnitMade)
                    strongestUnitMade = power;

                enemyPower_Lane[cur.lane] += power;
                enemyCount_Lane[cur.lane] += 1;
            }

            for(int i = 0; i < 3; i++)
            {
                // Integer division makes a crowd bonus. Counts 0 to 19 keep the power, and 20 to
                // 39 double it. Example: 25 units give 45/20 = 2.
                playerPower_Lane[i] *= (playerCount_Lane[i] + 20) / 20;
                enemyPower_Lane[i] *= (enemyCount_Lane[i] + 20) / 20;
            }
                

            // A small subsidy when PlayerUnits are more than three times EnemyUnits and number
            // over 9.
            if (UnitEngine.instance.PlayerUnits.Count > UnitEngine.instance.EnemyUnits.Count * 3)
                if (UnitEngine.instance.PlayerUnits.Count > 9)
                    gold += 2;


            float[] powerRatio_Lane = new float[] { 1, 1, 1 };

            for (int i = 0; i < playerPower_Lane.Count; i++)
            {
                // Adding 1 to both sides avoids division by zero, so an empty lane scores 1. Below
                // 1, the EnemyUnits side is weaker there.
                powerRatio_Lane[i] = ((float)(enemyPower_Lane[i] + 1) / (playerPower_Lane[i] + 1));
            }

            ShuffleIndex();

            opponentsStrongestLane = 0;
            opponentsWeakestLane = 0;

            // The strongest and weakest lanes are tracked in plain order 0 to 2, while the defense
            // tests use the shuffled lane indx.
            for(int i = 0; i < powerRatio_Lane.Length; i++)
            {
                int indx = randomIndex[i];

                if (powerRatio_Lane[opponentsStrongestLane] < powerRatio_Lane[i])
                    opponentsStrongestLane = i;
                else if (powerRatio_Lane[opponentsWeakestLane] > powerRatio_Lane[i])
                    opponentsWeakestLane = i;

                // A lane qualifies for defense when its ratio is below the threshold and it holds
                // more than the count threshold of PlayerUnits.
                if (powerRatio_Lane[indx] < Defense_PowerThreshold)
                    if (playerCount_Lane[indx] > Defense_CountThreshold)
                    {
                        // The lane is conceded for 5 gold when it is crowded, not hopeless, gold
                        // is under 2500 and lives exceed the lane's PlayerUnits by more than 5.
                        // Example: 30 units and a ratio of 0.5 with 40 lives concede it.
                        if (playerCount_Lane[indx] > Defense_ForfeitThreshold && powerRatio_Lane[indx] > Defense_ForfeitLane &&
                            gold < 2500 && InitiateGame.instance.EnemyLives() > playerCount_Lane[indx] + 5)
                        {
                            gold += 5;
                        }
                        else
                        {
                            // A badly outmatched lane whose power dwarfs the tracked unit
                            // strengths is skipped while lives exceed its unit count.
                            if (powerRatio_Lane[indx] < 0.35f && playerPower_Lane[indx] > (strongestUnitMade * 6) && playerPower_Lane[indx] > (weakestUnitMade * 15))
                                if (InitiateGame.instance.EnemyLives() > playerCount_Lane[indx])
                                    continue;

                            // A free tile in the lane is returned first, in tile order. These
                            // returns are not added to tilesBuiltOn.
                            if (indx == 0)
                            {
                                if (!tilesBuiltOn.Contains(0))
                                    return 0;
                                if (!tilesBuiltOn.Contains(1))
                                    return 1;
                                if (!tilesBuiltOn.Contains(2))
                                    return 2;
                                if (!tilesBuiltOn.Contains(3))
                                    return 3;

                                // With the lane full, the building with the fewest structure hit
                                // points is upgraded. A missing building or structure counts as 0,
                                // and ties go to the lower tile. The loop then moves on to the
                                // next lane.
                                SpawnCreature sc1 = tiles[0].GetComponentInChildren<SpawnCreature>();
                                SpawnCreature sc2 = tiles[1].GetComponentInChildren<SpawnCreature>();
                                SpawnCreature sc3 = tiles[2].GetComponentInChildren<SpawnCreature>();
                                SpawnCreature sc4 = tiles[3].GetComponentInChildren<SpawnCreature>();

                                int c1 = 0;
                                int c2 = 0;
                                int c3 = 0;
                                int c4 = 0;
                                int min = 0;

                                if (sc1 != null && sc1.structure != null)
                                    c1 = sc1.structure.hitpoints;
                                if (sc2 != null && sc2.structure != null)
                                    c2 = sc2.structure.hitpoints;
                                if (sc3 != null && sc3.structure != null)
                                    c3 = sc3.structure.hitpoints;
                                if (sc4 != null && sc4.structure != null)
                                    c4 = sc4.structure.hitpoints;

                                if (c1 <= c2 && c1 <= c3 && c1 <= c4)
                                    min = 0;
                                else if (c2 <= c1 && c2 <= c3 && c2 <= c4)
                                    min = 1;
                                else if (c3 <= c2 && c3 <= c1 && c3 <= c4)
                                    min = 2;
                                else
                                    min = 3;

                                // For a raceIndex outside 0 to 4, such as brawl, none of these
                                // calls runs, so no defensive upgrade happens.
                                if (raceIndex == 0)
                                    UpgradeDefensive(RaceData.Marsh_BuildingCosts, min);
                                if (raceIndex == 1)
                                    UpgradeDefensive(RaceData.Giants_BuildingCosts, min);
                                if (raceIndex == 2)
                                    UpgradeDefensive(RaceData.MagmaCore_BuildingCosts, min);
                                if (raceIndex == 3)
                                    UpgradeDefensive(RaceData.Undead_BuildingCosts, min);
                                if (raceIndex == 4)
                                    UpgradeDefensive(RaceData.Mech_BuildingCosts, min);
                            }
                            else if (indx == 1)
                            {
                                if (!tilesBuiltOn.Contains(4))
                                    return 4;
                                if (!tilesBuiltOn.Contains(5))
                                    return 5;
                                if (!tilesBuiltOn.Contains(6))
                                    return 6;
                                if (!tilesBuiltOn.Contains(7))
                                    return 7;

                                SpawnCreature sc1 = tiles[4].GetComponentInChildren<SpawnCreature>();
                                SpawnCreature sc2 = tiles[5].GetComponentInChildren<SpawnCreature>();
                                SpawnCreature sc3 = tiles[6].GetComponentInChildren<SpawnCreature>();
                                SpawnCreature sc4 = tiles[7].GetComponentInChildren<SpawnCreature>();

                                int c1 = 0;
                                int c2 = 0;
                                int c3 = 0;
                                int c4 = 0;
                                int min = 0;

                                if (sc1 != null && sc1.structure != null)
                                    c1 = sc1.structure.hitpoints;
                                if (sc2 != null && sc2.structure != null)
                                    c2 = sc2.structure.hitpoints;
                                if (sc3 != null && sc3.structure != null)
                                    c3 = sc3.structure.hitpoints;
                                if (sc4 != null && sc4.structure != null)
                                    c4 = sc4.structure.hitpoints;

                                if (c1 <= c2 && c1 <= c3 && c1 <= c4)
                                    min = 4;
                                else if (c2 <= c1 && c2 <= c3 && c2 <= c4)
                                    min = 5;
                                else if (c3 <= c2 && c3 <= c1 && c3 <= c4)
                                    min = 6;
                                else
                                    min = 7;

                                if (raceIndex == 0)
                                    UpgradeDefensive(RaceData.Marsh_BuildingCosts, min);
                                if (raceIndex == 1)
                                    UpgradeDefensive(RaceData.Giants_BuildingCosts, min);
                                if (raceIndex == 2)
                                    UpgradeDefensive(RaceData.MagmaCore_BuildingCosts, min);
                                if (raceIndex == 3)
                                    UpgradeDefensive(RaceData.Undead_BuildingCosts, min);
                                if (raceIndex == 4)
                                    UpgradeDefensive(RaceData.Mech_BuildingCosts, min);
                            }
                            else if (indx == 2)
                            {
                                if (!tilesBuiltOn.Contains(8))
                                    return 8;
                                if (!tilesBuiltOn.Contains(9))
                                    return 9;
                                if (!tilesBuiltOn.Contains(10))
                                    return 10;
                                if (!tilesBuiltOn.Contains(11))
                                    return 11;

                                SpawnCreature sc1 = tiles[8].GetComponentInChildren<SpawnCreature>();
                                SpawnCreature sc2 = tiles[9].GetComponentInChildren<SpawnCreature>();
                                SpawnCreature sc3 = tiles[10].GetComponentInChildren<SpawnCreature>();
                                SpawnCreature sc4 = tiles[11].GetComponentInChildren<SpawnCreature>();

                                int c1 = 0;
                                int c2 = 0;
                                int c3 = 0;
                                int c4 = 0;
                                int min = 0;

                                if (sc1 != null && sc1.structure != null)
                                    c1 = sc1.structure.hitpoints;
                                if (sc2 != null && sc2.structure != null)
                                    c2 = sc2.structure.hitpoints;
                                if (sc3 != null && sc3.structure != null)
                                    c3 = sc3.structure.hitpoints;
                                if (sc4 != null && sc4.structure != null)
                                    c4 = sc4.structure.hitpoints;

                                if (c1 <= c2 && c1 <= c3 && c1 <= c4)
                                    min = 8;
                                else if (c2 <= c1 && c2 <= c3 && c2 <= c4)
                                    min = 9;
                                else if (c3 <= c2 && c3 <= c1 && c3 <= c4)
                                    min = 10;
                                else
                                    min = 11;

                                if (raceIndex == 0)
                                    UpgradeDefensive(RaceData.Marsh_BuildingCosts, min);
                                if (raceIndex == 1)
                                    UpgradeDefensive(RaceData.Giants_BuildingCosts, min);
                                if (raceIndex == 2)
                                    UpgradeDefensive(RaceData.MagmaCore_BuildingCosts, min);
                                if (raceIndex == 3)
                                    UpgradeDefensive(RaceData.Undead_BuildingCosts, min);
                                if (raceIndex == 4)
                                    UpgradeDefensive(RaceData.Mech_BuildingCosts, min);
                            }
                        }
                    }
            }

            // Cleared before the weakest-lane upgrade, so that upgrade and the later build loops
            // apply the reserve check.
            defending = false;

            // Both branches run the same steps: the lowest-hit-point building in the lane with the
            // lowest ratio gets an upgrade attempt.
            if (powerRatio_Lane[opponentsWeakestLane] < Defense_ForfeitLane)
            {
                int firstTile = opponentsWeakestLane * 4;
                SpawnCreature sc = tiles[0 + firstTile].GetComponentInChildren<SpawnCreature>();
                SpawnCreature sc1 = tiles[1 + firstTile].GetComponentInChildren<SpawnCreature>();
                SpawnCreature sc2 = tiles[2 + firstTile].GetComponentInChildren<SpawnCreature>();
                SpawnCreature sc3 = tiles[3 + firstTile].GetComponentInChildren<SpawnCreature>();

                int c = 0;
                int c1 = 0;
                int c2 = 0;
                int c3 = 0;
                int min = 0;

                if (sc != null && sc.structure != null)
                    c = sc.structure.hitpoints;
                if (sc1 != null && sc1.structure != null)
                    c1 = sc1.structure.hitpoints;
                if (sc2 != null && sc2.structure != null)
                    c2 = sc2.structure.hitpoints;
                if (sc3 != null && sc3.structure != null)
                    c3 = sc3.structure.hitpoints;

                if (c <= c1 && c <= c2 && c <= c3)
                    min = 0 + firstTile;
                else if (c1 <= c && c1 <= c2 && c1 <= c3)
                    min = 1 + firstTile;
                else if (c2 <= c1 && c2 <= c && c2 <= c3)
                    min = 2 + firstTile;
                else
                    min = 3 + firstTile;

                if (raceIndex == 0)
                    UpgradeDefensive(RaceData.Marsh_BuildingCosts, min);
                if (raceIndex == 1)
                    UpgradeDefensive(RaceData.Giants_BuildingCosts, min);
                if (raceIndex == 2)
                    UpgradeDefensive(RaceData.MagmaCore_BuildingCosts, min);
                if (raceIndex == 3)
                    UpgradeDefensive(RaceData.Undead_BuildingCosts, min);
                if (raceIndex == 4)
                    UpgradeDefensive(RaceData.Mech_BuildingCosts, min);
            }
            else
            {
                int firstTile = opponentsWeakestLane * 4;
                SpawnCreature sc = tiles[0 + firstTile].GetComponentInChildren<SpawnCreature>();
                SpawnCreature sc1 = tiles[1 + firstTile].GetComponentInChildren<SpawnCreature>();
                SpawnCreature sc2 = tiles[2 + firstTile].GetComponentInChildren<SpawnCreature>();
                SpawnCreature sc3 = tiles[3 + firstTile].GetComponentInChildren<SpawnCreature>();

                int c = 0;
                int c1 = 0;
                int c2 = 0;
                int c3 = 0;
                int min = 0;

                if (sc != null && sc.structure != null)
                    c = sc.structure.hitpoints;
                if (sc1 != null && sc1.structure != null)
                    c1 = sc1.structure.hitpoints;
                if (sc2 != null && sc2.structure != null)
                    c2 = sc2.structure.hitpoints;
                if (sc3 != null && sc3.structure != null)
                    c3 = sc3.structure.hitpoints;

                if (c <= c1 && c <= c2 && c <= c3)
                    min = 0 + firstTile;
                else if (c1 <= c && c1 <= c2 && c1 <= c3)
                    min = 1 + firstTile;
                else if (c2 <= c1 && c2 <= c && c2 <= c3)
                    min = 2 + firstTile;
                else
                    min = 3 + firstTile;

                if (raceIndex == 0)
                    UpgradeDefensive(RaceData.Marsh_BuildingCosts, min);
                if (raceIndex == 1)
                    UpgradeDefensive(RaceData.Giants_BuildingCosts, min);
                if (raceIndex == 2)
                    UpgradeDefensive(RaceData.MagmaCore_BuildingCosts, min);
                if (raceIndex == 3)
                    UpgradeDefensive(RaceData.Undead_BuildingCosts, min);
                if (raceIndex == 4)
                    UpgradeDefensive(RaceData.Mech_BuildingCosts, min);
            }
        }

        // The board is treated as full at 12 recorded tiles, and -1 tells the caller to stop
        // building.
        if (tilesBuiltOn.Count == 12)
            return -1;

        // Draws random tiles until an unrecorded one turns up. Only a non-probe call records it,
        // so two calls in one check do not pick the same tile.
        while (true)
        {
            int rand = (int)(UnityEngine.Random.value * 0.99f * tiles.Count);
            if (!tilesBuiltOn.Contains(rand))
            {
                if (add)
                    tilesBuiltOn.Add(rand);

                return rand;
            }
        }
    }

    /// <summary>
    /// Builds a random order of lanes 0, 1 and 2. The second draw repeats until it differs from the
    /// first, and the third is what remains of 0 + 1 + 2 = 3. Example: 2 and 0 leave 1.
    /// </summary>
    public void ShuffleIndex()
    {
        randomIndex[0] = UnityEngine.Random.Range(0, 3);
        while (true)
        {
            randomIndex[1] = UnityEngine.Random.Range(0, 3);
            if (randomIndex[0] != randomIndex[1])
                break;
        }
        randomIndex[2] = 3 - (randomIndex[0] + randomIndex[1]);
    }


    /// <summary>
    /// Build tiles in lane order, four per lane. Indices 0 to 11 are addressed directly.
    /// </summary>
    public List<GameObject> tiles;
    /// <summary>
    /// Indices of tiles holding a SpawnCreature. It is rebuilt from the scene on each
    /// GetBuildingLocation call and then extended with tiles chosen in that check.
    /// </summary>
    public List<int> tilesBuiltOn;

    /// <summary>
    /// Counts purchases and upgrades, and is compared against strategy to close cheaper tiers.
    /// Boost and RecalculateBuildings also change it.
    /// </summary>
    public static int buildingsBuilt;
    /// <summary>
    /// The computer's spendable gold, shared statically. Upgrades paid through the reserve check in
    /// UpgradeRandomly can leave it below zero.
    /// </summary>
    public static int gold;
    public static int income;
}
