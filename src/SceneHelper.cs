/*
 * Static session state for a multi-round match: the current LevelSetup, the 1-based Round, the
 * difficulty, the Map of per-player results and a list of generated AI players. SetDifficulty
 * fills PlayerDataList from a RandomAI table row, SortData orders Map by the current round's time,
 * and SortLastData orders it by points once the last scene is reached. Clear resets round,
 * difficulty and both lists but leaves CurrentScene as it is. Both sorts index Times with Round -
 * 1 and SortLastData reads CurrentScene, so those must be set first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class SceneHelper
{
    public static LevelSetup CurrentScene = null;
    // 回合
    public static int Round = 1;
    // 难度
    public static int Difficulty = (int)EGameDifficulty.Simple;
    // 地图
    public static List<ScenePlayerData> Map = new List<ScenePlayerData>();
    // 玩家列表
    public static List<PlayerData> PlayerDataList = new List<PlayerData>();
	
	public SceneHelper()
	{		
	}
    public static void Clear()
    {
        Round = 1;
        Difficulty = (int)EGameDifficulty.Simple;
        Map.Clear();
        PlayerDataList.Clear();        
    }
    public static bool SetDifficulty(int difficulty,int id)
    {
        // The list is emptied first, so a missing RandomAI row returns false with no AI players,
        // and a null id array for the chosen difficulty returns true with none.
        PlayerDataList.Clear();
        Difficulty = difficulty;
        RandomAI randomAI = Singleton<RandomAIManager>.Instance.GetItem(id);
        if (randomAI == null)
        {
            return false;
        }
        int[] bases = null;
        switch (Difficulty)
        {
            case (int)EGameDifficulty.Simple:
                if (randomAI.UnitBaseIDSimple == null)
                {
                    return true;
                }
                bases = randomAI.UnitBaseIDSimple;
                break;
            case (int)EGameDifficulty.Common:
                if (randomAI.UnitBaseIDCommon == null)
                {
                    return true;
                }
                bases = randomAI.UnitBaseIDCommon;
                break;
            case (int)EGameDifficulty.Difficult:
                if (randomAI.UnitBaseIDDifficult == null)
                {
                    return true;
                }                
                bases = randomAI.UnitBaseIDDifficult;
                break;
            default:
                break;
        }
        
        // bases holds role and level pairs, and the loop consumes two entries per pass through
        // ++i; for example {101, 5, 102, 7} makes two AI players, roles 101 and 102 at levels 5
        // and 7.
        for (int i = 0; i < bases.Length; i++)
        {
            PlayerData data = new PlayerData();
            data.UserAttrib.ID = Guid.NewGuid().ToString();
            // Random.Range with int bounds excludes the maximum, so each random pick here is a
            // valid index into its array.
            data.UserAttrib.Name = Singleton<RandomNameManager>.Instance.GetAllItem()[UnityEngine.Random.Range(0, Singleton<RandomNameManager>.Instance.GetAllItem().Length)].Name;
            data.UserAttrib.Role = bases[i];
            data.UserAttrib.Level = bases[++i];
            data.UserAttrib.Icon = randomAI.Icon[UnityEngine.Random.Range(0, randomAI.Icon.Length)];
            if (randomAI.ItemBaseI != null)
            {
                Item item = data.Packages.BackPack.AddItem(randomAI.ItemBaseI[UnityEngine.Random.Range(0, randomAI.ItemBaseI.Length)], 1);
                item.Attrib.Equiped = (int)EItemEquip.EQUIP;
            }
            if (randomAI.ItemBaseII != null)
            {
                Item item = data.Packages.BackPack.AddItem(randomAI.ItemBaseII[UnityEngine.Random.Range(0, randomAI.ItemBaseII.Length)], 1);
                item.Attrib.Equiped = (int)EItemEquip.EQUIP;
            }
            if (randomAI.ItemBaseIII != null)
            {
                Item item = data.Packages.BackPack.AddItem(randomAI.ItemBaseIII[UnityEngine.Random.Range(0, randomAI.ItemBaseIII.Length)], 1);
                item.Attrib.Equiped = (int)EItemEquip.EQUIP;
            }
            if (randomAI.ItemBaseIV != null)
            {
                Item item = data.Packages.BackPack.AddItem(randomAI.ItemBaseIV[UnityEngine.Random.Range(0, randomAI.ItemBaseIV.Length)], 1);
                item.Attrib.Equiped = (int)EItemEquip.EQUIP;
            }
            if (randomAI.ItemBaseV != null)
            {
                Item item = data.Packages.BackPack.AddItem(randomAI.ItemBaseV[UnityEngine.Random.Range(0, randomAI.ItemBaseV.Length)], 1);
                item.Attrib.Equiped = (int)EItemEquip.EQUIP;
            }

            // The player data is initialized only after its items are in the backpack.
            data.Init();
            PlayerDataList.Add(data);
        }
        return true;
    }
    public static bool SortData()
    {
        // 成绩排序       
        for (int i = 0; i < Map.Count; i++)
        {
            // Exchange sort: any later entry with a smaller time for this round swaps into
            // position i, so Map ends in ascending time order; with Round 2 it compares Times[1].
            for (int j = i + 1; j < Map.Count; j++)
            {
                // 更快
                if (Map[j].Times[Round - 1] < Map[i].Times[Round - 1])
                {
                    ScenePlayerData temp = Map[j];
                    Map[j] = Map[i];
                    Map[i] = temp;
                }
            }

        }
        // 成绩排序       
        for (int i = 0; i < Map.Count; i++)
        {
            // The second pass pushes entries with a zero or negative time for this round backward:
            // times 0, 3, 5 after the first pass become 3, 5, 0.
            for (int j = i + 1; j < Map.Count; j++)
            {
                // 没寻路上的放到最后                
                if (Map[i].Times[Round - 1] <= 0)
                {
                    ScenePlayerData temp = Map[j];
                    Map[j] = Map[i];
                    Map[i] = temp;
                }
            }

        }

        return true;
    }
    public static bool SortLastData()
    {
        // 成绩排序
        if (Round >= CurrentScene.Scenes.Length)
        {
            // Runs only once Round reaches the number of scenes in CurrentScene; Map is then
            // sorted by Point, highest first, with the same exchange sort.
            for (int i = 0; i < Map.Count; i++)
            {
                for (int j = i + 1; j < Map.Count; j++)
                {
                    // 积分更高
                    if (Map[j].Point > Map[i].Point)
                    {
                        ScenePlayerData temp = Map[j];
                        Map[j] = Map[i];
                        Map[i] = temp;
                    }
                }

            }
        }
        return true;
    }
}
