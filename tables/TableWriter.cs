using System;
using System.IO;
using System.Linq;
using ProtoBuf;

/// <summary>
/// Writes Resources/&lt;RowType&gt;.bytes the way TableManager reads them: the rows sorted by the
/// manager's key in field 1, compressed by Zlib.Compress, every byte XORed with a key byte that is
/// appended at the end. Usage: dotnet run --project tables/Tables.csproj -- Resources
/// </summary>
public static class TableWriter
{
    // Same wire shape as TableManager's private ItemArray.
    [ProtoContract]
    private class Rows<T>
    {
        [ProtoMember(1)]
        public T[] Items;
    }

    private const byte Secret = 0x5A;

    private static void Write<T>(string dir, Func<T, long> key, params T[] rows)
    {
        T[] sorted = rows.OrderBy(key).ToArray();
        if (sorted.Select(key).Distinct().Count() != sorted.Length)
            throw new InvalidOperationException("duplicate key in " + typeof(T));
        byte[] data = Zlib.Compress(GlobalScript.Serialize(new Rows<T> { Items = sorted }));
        byte[] file = new byte[data.Length + 1];
        for (int i = 0; i < data.Length; ++i)
            file[i] = (byte)(data[i] ^ Secret);
        file[data.Length] = Secret;
        string path = Path.Combine(dir, typeof(T).ToString() + ".bytes");
        File.WriteAllBytes(path, file);
        Console.WriteLine("{0}: {1} rows, {2} bytes", path, sorted.Length, file.Length);
    }

    public static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: dotnet run --project tables/Tables.csproj -- <output folder>");
            return 1;
        }
        string dir = args[0];
        Directory.CreateDirectory(dir);

        Write(dir, r => r.ID,
            new RandomName { ID = 1, Name = "Aiden" },
            new RandomName { ID = 2, Name = "Bella" },
            new RandomName { ID = 3, Name = "Chen" },
            new RandomName { ID = 4, Name = "Dora" });

        // Key (Role << 32) + Index; the new profile gets every row of role 1000 with an Item.
        Write(dir, r => ((long)r.Role << 32) + r.Index,
            new DefaultPlayerEquip { Role = 1000, Index = 1, Item = 2001, Equiped = 1, Number = 1 },
            new DefaultPlayerEquip { Role = 1000, Index = 2, Item = 0, Equiped = 0, Number = 0 });

        // MainType 2 = car, 1 = equipment (SubType 1 = Light).
        Write(dir, r => r.ID,
            new ItemBase { ID = 1000, Name = "Red Car", Icon = "car_1000", Desc = "Starter car", MainType = 2, Level = 1, Quality = 1, Model = "Car1000", Gold = 1000, Decomposition = 100, Synthesis = 50, OverlapLimit = 1 },
            new ItemBase { ID = 1001, Name = "Blue Car", Icon = "car_1001", Desc = "Faster car", MainType = 2, Level = 1, Quality = 2, Model = "Car1001", Gold = 1500, Decomposition = 150, Synthesis = 80, OverlapLimit = 1 },
            new ItemBase { ID = 2001, Name = "Headlight", Icon = "light_2001", Desc = "Level 1 light", MainType = 1, SubType = 1, Level = 1, Quality = 1, Gold = 100, Decomposition = 10, Synthesis = 5, OverlapLimit = 1 },
            new ItemBase { ID = 2002, Name = "Bright Headlight", Icon = "light_2002", Desc = "Level 2 light", MainType = 1, SubType = 1, Level = 2, Quality = 2, Gold = 200, Decomposition = 20, Synthesis = 10, OverlapLimit = 1 });

        // Key (ID << 32) + Level; levelling up pays this level's UseGem and needs the next row.
        Write(dir, r => ((long)r.ID << 32) + r.Level,
            new PlayerAttrib { ID = 1000, Level = 1, NitrogenAcceleration = 10, EnginePower = 20, TireGrip = 30, Spring = 40, MaximumSpeed = 50, UseGem = 100, Desc = "Red Car Lv.1" },
            new PlayerAttrib { ID = 1000, Level = 2, NitrogenAcceleration = 20, EnginePower = 30, TireGrip = 40, Spring = 50, MaximumSpeed = 60, UseGem = 200, Desc = "Red Car Lv.2" });

        Write(dir, r => r.ID,
            new EquipAttrib { ID = 2001, Name = "Headlight", NitrogenAcceleration = 1, EnginePower = 2, TireGrip = 3, Spring = 4, MaximumSpeed = 5 },
            new EquipAttrib { ID = 2002, Name = "Bright Headlight", NitrogenAcceleration = 2, EnginePower = 4, TireGrip = 6, Spring = 8, MaximumSpeed = 10 });

        // Type: 2 login, 3 main, 4 in-game, 5 stage (Scenes are LevelSetup ids, one per round).
        Write(dir, r => r.ID,
            new LevelSetup { ID = 2000, Type = 2, Name = "Login", Scene = "Login" },
            new LevelSetup { ID = 3000, Type = 3, Name = "Main", Scene = "Main" },
            new LevelSetup { ID = 4000, Type = 4, Name = "Game", Scene = "Game" },
            new LevelSetup { ID = 5000, Type = 5, Name = "Stage 1", Scene = "Game", Scenes = new[] { 4000, 3000 }, Desc = "First stage", Icon = "stage_5000", LimitTime = 60, Ring = 1, Chapter = 1, ClearReward = 201 });

        // Exp is the experience needed to leave the level; ClearReward is paid on reaching it.
        Write(dir, r => r.ID,
            new AccountAttrib { ID = 1, Exp = 100, ClearReward = 101 },
            new AccountAttrib { ID = 2, Exp = 200, ClearReward = 102 },
            new AccountAttrib { ID = 3, Exp = 300, ClearReward = 103 });

        Write(dir, r => r.RewardID,
            new RewardBase { RewardID = 101, RewardName = "Level 1", RewardDesc = "Level 1 reward", Gold = 100, Gem = 10 },
            new RewardBase { RewardID = 102, RewardName = "Level 2", RewardDesc = "Level 2 reward", Gold = 200, Gem = 20 },
            new RewardBase { RewardID = 103, RewardName = "Level 3", RewardDesc = "Level 3 reward", Gold = 300, Gem = 30 },
            new RewardBase { RewardID = 201, RewardName = "Stage 1", RewardDesc = "Stage 1 clear reward", Gold = 200, Gem = 5, Exp = 150 });

        Write(dir, r => r.ID,
            new MixBase { ID = 1, ChestOne = 100, OneGold = 400, TwoGold = 300, ThreeGold = 200, FourGold = 100 });

        // Multiples are per mille bonuses on reward experience and gold.
        Write(dir, r => r.ID,
            new TalentBase { ID = 1, Type = 1, Name = "Scholar", Point = 1, Icon = "talent_1", RewardExpMultiple = 100, RewardGoldMultiple = 50 },
            new TalentBase { ID = 2, Type = 1, PrePose = new[] { 1 }, Name = "Merchant", Point = 1, Icon = "talent_2", RewardExpMultiple = 50, RewardGoldMultiple = 100 });

        // Icon, Name, LeftRight and Text run in parallel; "0" means the player's own name or icon.
        Write(dir, r => r.QuestID,
            new TalkBase { QuestID = 1, Condition = 1, Icon = new[] { "npc_guide", "0" }, Name = new[] { "Guide", "0" }, LeftRight = new[] { 0, 1 }, Text = new[] { "Welcome! Line up blocks of one colour.", "Got it, let's play!" } });

        // UnitBaseIDSimple holds (role, level) pairs; ItemBaseI holds ItemBase ids.
        Write(dir, r => r.ID,
            new RandomAI { ID = 1, Icon = new[] { "ai_1", "ai_2" }, UnitBaseIDSimple = new[] { 1000, 1, 1000, 2 }, ItemBaseI = new[] { 2001, 2002 } });

        Write(dir, r => r.ID,
            new UnitBase { ID = 1000, Name = "Red Car", Desc = "Starter car", Icon = "car_1000", Prefab = "Car1000", ShowPrefab = "Car1000Show" });
        return 0;
    }
}
