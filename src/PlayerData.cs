/*
 * Keeps the player's saved progress in a string-keyed dictionary parsed by MiniJSON. The data
 * comes from a file read and written through FileTool, and on first run it is seeded from the
 * bundled Resources asset Data/PlayerData. Every getter and setter works on the in-memory
 * dictionary miniJsonData, some at top level and some inside a nested section such as Item,
 * Achievement, PlayerSkill or SelectedSkill. A key missing from the live data is copied in from
 * the bundled defaults on first read. Nothing reaches disk until SaveData runs, and Refresh
 * reloads from disk. Arrays are stored as text built and parsed by ConvertTool with '|' as
 * separator, and item setters raise per-item change events after writing.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public class PlayerData : SingletonBase<PlayerData>
{
    /// <summary>
    /// Serves both as the save file name given to FileTool and as the asset name loaded through
    /// Resources under Data/.
    /// </summary>
    private string DataFileName;
    /// <summary>
    /// Handler type for all the change events below; each handler receives the value just written,
    /// not the difference from the old value.
    /// </summary>
    public delegate void PlayerDataChangeHandler<T>(T value);
    /// <summary>
    /// The names of these two values are the only strings SetGameMode accepts for the GameMode key.
    /// </summary>
    public enum GameMode{WuJin,XunBao};
    /// <summary>
    /// Live player data; every getter and setter reads or writes this dictionary, and SaveData
    /// serializes it as a whole.
    /// </summary>
    private Dictionary<string, object> miniJsonData= new Dictionary<string, object>();
    /// <summary>
    /// Defaults from the bundled asset; GetProperty copies a value from here into the live data
    /// when the live data lacks that key. On a first run this is the same dictionary object as
    /// miniJsonData, so defaults and live data are then one and the same.
    /// </summary>
    private Dictionary<string, object> miniOriginalFileJsonData = new Dictionary<string, object>();
    /// <summary>
    /// Upper bound for SetSelectedLevel and SetCurrentChallengeLevel; larger level ids are stored
    /// as 50, while smaller ones, including zero or negatives, pass through unchanged.
    /// </summary>
    private int maxLevel = 50;
    /// <summary>
    /// These events fire from SetItemNum after the new value is in the live dictionary, so a
    /// handler calling GetItemNum already sees it; InitData and Refresh raise none of them.
    /// </summary>
    public event PlayerDataChangeHandler<int> CoinChangeEvent;
    public event PlayerDataChangeHandler<int> JewelChangeEvent;
    public event PlayerDataChangeHandler<int> ScoreChangeEvent;
    public event PlayerDataChangeHandler<int> MagnetChangeEvent;
    public event PlayerDataChangeHandler<int> MultipleCoinChangeEvent;
    public event PlayerDataChangeHandler<int> StrengthChangeEvent;
    public event PlayerDataChangeHandler<int> UpdateModelChangeEvent;
    public event PlayerDataChangeHandler<int> ProtectSheildChangeEvent;
    public event PlayerDataChangeHandler<int> FullPowerChangeEvent;
    public event PlayerDataChangeHandler<int> InvincibleChangeEvent;

    /// <summary>
    /// Loading happens in the constructor, so the save file or bundled asset is read as soon as the
    /// instance is created.
    /// </summary>
    public PlayerData()
    {
        InitData("PlayerData");
    }

    private void InitData(string fileName)
    {
        DataFileName = fileName;
        string jsonString;
        // Existing save: the file text goes through DesCode.DecryptDES before parsing, and the
        // bundled asset is still loaded so keys present in the asset but absent from the save can
        // be backfilled.
        if (FileTool.IsFileExists(DataFileName))
        {
            jsonString = FileTool.ReadFile(DataFileName);
            miniJsonData = Json.Deserialize(DesCode.DecryptDES(jsonString, DesCode.PassWord)) as Dictionary<string, object>;
            miniOriginalFileJsonData = Json.Deserialize(((TextAsset)Resources.Load("Data/" + DataFileName)).text) as Dictionary<string, object>;
        }
        else
        {
            // First run: the bundled JSON is written out through DesCode.EncryptDES so later
            // launches take the branch above, and one parsed dictionary serves as both live data
            // and defaults.
            var textAsset = Resources.Load("Data/" + DataFileName) as TextAsset;

            jsonString = textAsset.text;
            //将数据写入文件中
            FileTool.createORwriteFile(DataFileName, DesCode.EncryptDES(jsonString, DesCode.PassWord));
            miniJsonData = Json.Deserialize(jsonString) as Dictionary<string, object>;
            miniOriginalFileJsonData = miniJsonData;
        }
    }

    /// <summary>
    /// Rereads the save from disk and replaces both dictionaries; any change not yet written by
    /// SaveData is lost, and no change event is raised for values that now differ.
    /// </summary>
    public void Refresh()
    {
        InitData("PlayerData");
    }

    public void SaveData()
    {
        // Serializes the whole live dictionary, including defaults that GetProperty has
        // backfilled, so those become part of the save; every setter in this class changes memory
        // only, so this call is what keeps changes across launches.
        FileTool.createORwriteFile(DataFileName, DesCode.EncryptDES(Json.Serialize(miniJsonData), DesCode.PassWord));
    }

    /// <summary>
    /// A missing key makes the dictionary indexer throw, and the catch copies the default into the
    /// live data so the next read finds it directly. If the defaults lack the key too, the
    /// exception from the catch block reaches the caller.
    /// </summary>
    private object GetProperty(string keyName)
    {
        object value;
        try
        {
            value = miniJsonData[keyName];
        }
        catch
        {
            value = miniOriginalFileJsonData[keyName];
            miniJsonData[keyName] = value;
        }
       
        return value;
    }

    /// <summary>
    /// Two-level lookup: keyName names a nested dictionary inside the live data and secondKeyName
    /// an entry in it, for example ("Item", "Coin").
    /// </summary>
    private object GetProperty(string keyName,string secondKeyName)
    {
        object value;
        try
        {
            var itemDic = miniJsonData[keyName] as Dictionary<string, object>;
            value = itemDic[secondKeyName];
        }
        catch
        {
            // Only a missing second-level key is backfilled. If the live data lacks the whole
            // keyName section, itemDic is null and so is liveItemDic, and the catch block itself
            // throws.
            var defaultItemDic = miniOriginalFileJsonData[keyName] as Dictionary<string, object>;
            value = defaultItemDic[secondKeyName];
            var liveItemDic = miniJsonData[keyName] as Dictionary<string, object>;
            liveItemDic[secondKeyName] = value;
        }
       
        return value;
    }

    /// <summary>
    /// Writes only to memory; no event is raised and no file is written here.
    /// </summary>
    private void SetProperty(string keyName, object value)
    {   
            miniJsonData[keyName] = value;
    }

    /// <summary>
    /// The nested section must already exist in the live data; this adds or replaces an entry
    /// inside it but never creates the section.
    /// </summary>
    private void SetProperty(string keyName,string secondKeyName, object value)
    {
        var itemDic = miniJsonData[keyName] as Dictionary<string,object>;
        itemDic[secondKeyName] = value;
    }

    /// <summary>
    /// Logs every ItemType through the string overload of GetItemNum, so reading a missing Item
    /// entry also backfills it from the defaults.
    /// </summary>
    public void TestDataLog()
    {
        Debug.Log("\n=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=-=--=-=");
        Debug.Log("积分: " + GetItemNum("Score"));
        Debug.Log("金币: " + GetItemNum("Coin"));
        Debug.Log("宝石: " + GetItemNum("Jewel"));
        Debug.Log("护盾: " + GetItemNum("ProtectShield"));
        Debug.Log("无敌: " + GetItemNum("Invincible"));
        Debug.Log("双倍金币: " + GetItemNum("MultipleCoin"));
        Debug.Log("体力充沛: " + GetItemNum("FullPower"));
        Debug.Log("磁铁: " + GetItemNum("Magnet"));
        Debug.Log("梨: " + GetItemNum("Pear"));
        Debug.Log("苹果: " + GetItemNum("Apple"));
        Debug.Log("人参: " + GetItemNum("Ginseng"));
        Debug.Log("葡萄: " + GetItemNum("Grape"));
        Debug.Log("香蕉: " + GetItemNum("Banana"));
        Debug.Log("体力: " + GetItemNum("Strength"));
        Debug.Log("技巧补满: " + GetItemNum("FullSkill"));
        Debug.Log("开场狂奔: " + GetItemNum("CrazyRun"));
        Debug.Log("角色接力: " + GetItemNum("RoleRelay"));
    }

    /// <summary>
    /// Each name must match a key inside the Item section, since the string overloads convert text
    /// to this enum with Enum.Parse and GetItemNum looks the value up under the same text.
    /// </summary>
    public enum ItemType
    {
        Score,
        Coin,
        Jewel,
        ProtectShield,
        Invincible,
        MultipleCoin,
        FullPower,
        Magnet,
        Pear,
        Apple,
        Ginseng,
        Grape,
        Banana,
        Strength,
        FullSkill,
        CrazyRun,
        RoleRelay
    }

    /// <summary>
    /// The unboxing casts succeed only when the stored object is a boxed int, such as one written
    /// by SetItemNum. The default branch is reached only by a value outside the declared members,
    /// such as (ItemType)99, and returns 0 after logging.
    /// </summary>
    public int GetItemNum(ItemType itemType)
    {
        switch (itemType)
        {
            case ItemType.Score:
                return (int)GetProperty("Item", "Score");
            case ItemType.Coin:
                return (int)GetProperty("Item", "Coin");
            case ItemType.Jewel:
                return (int)GetProperty("Item", "Jewel");
            case ItemType.ProtectShield:
                return (int)GetProperty("Item", "ProtectShield");
            case ItemType.Invincible:
                return (int)GetProperty("Item", "Invincible");
            case ItemType.MultipleCoin:
                return (int)GetProperty("Item", "MultipleCoin");
            case ItemType.FullPower:
                return (int)GetProperty("Item", "FullPower");
            case ItemType.Magnet:
                return (int)GetProperty("Item", "Magnet");
            case ItemType.Pear:
                return (int)GetProperty("Item", "Pear");
            case ItemType.Apple:
                return (int)GetProperty("Item", "Apple");
            case ItemType.Ginseng:
                return (int)GetProperty("Item", "Ginseng");
            case ItemType.Grape:
                return (int)GetProperty("Item", "Grape");
            case ItemType.Banana:
                return (int)GetProperty("Item", "Banana");
            case ItemType.Strength:
                return (int)GetProperty("Item", "Strength");
            case ItemType.FullSkill:
                return (int)GetProperty("Item", "FullSkill");
            case ItemType.CrazyRun:
                return (int)GetProperty("Item", "CrazyRun");
            case ItemType.RoleRelay:
                return (int)GetProperty("Item", "RoleRelay");
            default:
                Debug.LogError("Error Type : " + itemType);
                return 0;
        }
    }
    /// <summary>
    /// Enum.Parse is case-sensitive here and throws ArgumentException for text that is neither a
    /// member name nor a number: "Coin" resolves, "coin" throws.
    /// </summary>
    public int GetItemNum(string itemTypeStr)
    {
        return GetItemNum((ItemType)Enum.Parse(typeof(ItemType), itemTypeStr));
    }

    public void SetItemNum(string itemTypeStr, int num)
    {
        SetItemNum((ItemType) Enum.Parse(typeof (ItemType), itemTypeStr), num);
    }

    /// <summary>
    /// Stores num as given, with no lower or upper bound. Nine types raise an event afterwards
    /// (Score, Coin, Jewel, ProtectShield, Invincible, MultipleCoin, FullPower, Magnet, Strength);
    /// the rest only store the value.
    /// </summary>
    public void SetItemNum(ItemType itemType, int num)
    {
       
        switch (itemType)
        {
            case ItemType.Score:
                SetProperty("Item", "Score", num);
                if (ScoreChangeEvent != null)
                {
                    ScoreChangeEvent(num);
                }
                break;
            case ItemType.Coin:
                SetProperty("Item", "Coin", num);
                if (CoinChangeEvent != null)
                {
                    CoinChangeEvent(num);
                }
                break;
            case ItemType.Jewel:
                SetProperty("Item", "Jewel", num);
                if (JewelChangeEvent != null)
                {
                    JewelChangeEvent(num);
                }
                break;
            case ItemType.ProtectShield:
                SetProperty("Item", "ProtectShield", num);
                if (ProtectSheildChangeEvent != null)
                {
                    ProtectSheildChangeEvent(num);
                }
                break;
            case ItemType.Invincible:
                SetProperty("Item", "Invincible", num);
                if (InvincibleChangeEvent != null)
                {
                    InvincibleChangeEvent(num);
                }
                break;
            case ItemType.MultipleCoin:
                SetProperty("Item", "MultipleCoin", num);
                if (MultipleCoinChangeEvent != null)
                {
                    MultipleCoinChangeEvent(num);
                }
                break;
            case ItemType.FullPower:
                SetProperty("Item", "FullPower", num);
                if (FullPowerChangeEvent != null)
                {
                    FullPowerChangeEvent(num);
                }
                break;
            case ItemType.Magnet:
                SetProperty("Item", "Magnet", num);
                if (MagnetChangeEvent != null)
                {
                    MagnetChangeEvent(num);
                }
                break;
            case ItemType.Pear:
                SetProperty("Item", "Pear", num);
                break;
            case ItemType.Apple:
                SetProperty("Item", "Apple", num);
                break;
            case ItemType.Ginseng:
                SetProperty("Item", "Ginseng", num);
                break;
            case ItemType.Grape:
                SetProperty("Item", "Grape", num);
                break;
            case ItemType.Banana:
                SetProperty("Item", "Banana", num);
                break;
            case ItemType.Strength:
                SetProperty("Item", "Strength", num);
                if (StrengthChangeEvent != null)
                {
                    StrengthChangeEvent(num);
                }
                break;
            case ItemType.FullSkill:
                SetProperty("Item", "FullSkill", num);
                break;
            case ItemType.CrazyRun:
                SetProperty("Item", "CrazyRun", num);
                break;
            case ItemType.RoleRelay:
                SetProperty("Item", "RoleRelay", num);
                break;
            default:
                Debug.LogError("Error Type : " + itemType);
                break;
        }
    }

    /// <summary>
    /// Read-modify-write through GetItemNum and SetItemNum, so the event carries the new total:
    /// with 120 coins, AddItemNum(Coin, 30) stores 150 and passes 150 to CoinChangeEvent.
    /// </summary>
    public void AddItemNum(ItemType itemType, int num)
    {
        int curNum = GetItemNum(itemType);
        SetItemNum(itemType, num + curNum);
    }

    public void AddItemNum(string itemTypeStr, int num)
    {
        AddItemNum((ItemType)Enum.Parse(typeof(ItemType), itemTypeStr), num);
    }

    /// <summary>
    /// Nothing checks that enough is held: with 30 coins, ReduceItemNum(Coin, 50) stores -20 and
    /// raises CoinChangeEvent with -20.
    /// </summary>
    public void ReduceItemNum(ItemType itemType, int num)
    {
        int curNum = GetItemNum(itemType);
        SetItemNum(itemType, curNum - num);
    }

    public void ReduceItemNum(string itemTypeStr, int num)
    {
        ReduceItemNum((ItemType)Enum.Parse(typeof(ItemType), itemTypeStr), num);
    }

    /// <summary>
    /// Reads through ToString and int.Parse, so the stored value may be a number or numeric text;
    /// in this class only SetForeverMultipleCoin writes it, and it always writes 1.
    /// </summary>
    public int GetForeverMultipleCoin()
    {
        return int.Parse(GetProperty("ForeverMultipleCoin").ToString());
    }

    public void SetForeverMultipleCoin()
    {
        SetProperty("ForeverMultipleCoin", 1);
    }

    public string GetGameMode()
    {
        return GetProperty("GameMode").ToString();
    }

    /// <summary>
    /// True only when the stored mode text equals "WuJin" under CompareTo; any other stored text
    /// counts as the other mode.
    /// </summary>
    public bool IsWuJinGameMode()
    {
        return GetGameMode().CompareTo("WuJin") == 0;
    }

    /// <summary>
    /// Text other than the two GameMode names is ignored without error, and the previous mode stays
    /// in place.
    /// </summary>
    public void SetGameMode(string gameMode)
    {
        if (gameMode.CompareTo(GameMode.WuJin.ToString()) == 0 ||
            gameMode.CompareTo(GameMode.XunBao.ToString()) == 0)
        {
            SetProperty("GameMode", gameMode);
        }
    }

    public void SetIsUnlockWuJinState(bool state)
    {
        SetProperty("IsUnlockWuJin", state);
    }

    /// <summary>
    /// bool.Parse accepts "True" or "False" in any letter case, which is the ToString form of a
    /// stored bool, so a bool or its text both read back.
    /// </summary>
    public bool GetIsUnlockWuJinState()
    {
        return bool.Parse(GetProperty("IsUnlockWuJin").ToString());
    }

    /// <summary>
    /// Unlike GetSoundState, this getter and the others that cast to bool unbox directly, so the
    /// stored object must be a bool, not text.
    /// </summary>
    public bool GetNewPlayerState()
    {
        return (bool) GetProperty("IsNewPlayer");
    }

    public void SetNewPlayerToFalse()
    {
        SetProperty("IsNewPlayer", false);
    }

    public bool GetNewPlayerGiftState()
    {
        return (bool) GetProperty("NewPlayerGiftState");
    }

    public void SetNewPlayerGiftState(bool state)
    {
        SetProperty("NewPlayerGiftState", state);
    }

    public bool GetShowPlayerGiftState()
    {
        return (bool) GetProperty("ShowPlayerGiftState");
    }

    public void SetShowPlayerGiftState(bool state)
    {
        SetProperty("ShowPlayerGiftState", state);
    }

    public bool GetSoundState()
    {
        return bool.Parse(GetProperty("SoundState").ToString());
    }

    public void SetSoundState(bool state)
    {
        SetProperty("SoundState", state);
    }

    public bool GetMusicState()
    {
        return bool.Parse(GetProperty("MusicState").ToString());
    }

    public void SetMusicState(bool state)
    {
        SetProperty("MusicState", state);
    }

    /// <summary>
    /// Parses the ToString form, so any stored numeric value reads back as a float, whichever boxed
    /// type holds it.
    /// </summary>
    public float GetSoundVolume()
    {
        return float.Parse(GetProperty("SoundVolume").ToString());
    }

    public void SetSoundVolume(float volume)
    {
        SetProperty("SoundVolume", volume);
    }

    public float GetMusicVolume()
    {
        return float.Parse(GetProperty("MusicVolume").ToString());
    }

    public void SetMusicVolume(float volume)
    {
        SetProperty("MusicVolume", volume);
    }

    public int GetSelectedModel()
    {
        return (int) GetProperty("SelectedModel");
    }

    public void SetSelectedModel(int modelId)
    {
        SetProperty("SelectedModel", modelId);
    }

    /// <summary>
    /// The stored text is split by ConvertTool on '|', giving one entry per model group as kept by
    /// UpdateModelState.
    /// </summary>
    public int[] GetModelState()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("ModelState").ToString(), '|');
    }

    /// <summary>
    /// Null is stored as an empty string rather than removing the key, so the key stays present and
    /// GetProperty does not fall back to the defaults.
    /// </summary>
    public void SetModelState(int[] modelState)
    {
        if (modelState == null)
        {
            SetProperty("ModelState", string.Empty);
        }
        else
        {
            SetProperty("ModelState", ConvertTool.AnyTypeArrayToString(modelState, "|"));
        }
    }

    /// <summary>
    /// Entries are grouped by modelId / 100. With stored state [101, 203] and modelId 205, entry
    /// 203 shares group 2, so it becomes 205, 205 becomes the selected model and the event fires.
    /// With modelId 304 no group matches, so the state becomes [101, 203, 304] and the selected
    /// model is left as it was.
    /// </summary>
    public void UpdateModelState(int modelId)
    {
        int[] modelState = GetModelState();
        for (int i = 0; i < modelState.Length; i++)
        {
            if (modelState[i] / 100==modelId/100)
            {
                // Goes through the singleton instance rather than this object; the two are the
                // same only when this object is that instance.
                SingletonBase<PlayerData>.Instance.SetSelectedModel(modelId);
                modelState[i] = modelId;
                SetModelState(modelState);
                if (UpdateModelChangeEvent != null)
                {
                    UpdateModelChangeEvent(modelId);
                }
                return;
            }
        }
        int[] nowModelState = ConvertTool.AnyTypeArrayAddItem(modelState,modelId);
        SetModelState(nowModelState);
        if (UpdateModelChangeEvent != null)
        {
            UpdateModelChangeEvent(modelId);
        }
    }

    public int GetSelectedLevel()
    {
        return (int) GetProperty("SelectedLevel");
    }

    /// <summary>
    /// Clamps only from above: 73 is stored as 50, while 0 or a negative id is stored as given.
    /// </summary>
    public void SetSelectedLevel(int levelId)
    {
        if (levelId > maxLevel)
        {
            SetProperty("SelectedLevel", maxLevel);
        }
        else
        {
            SetProperty("SelectedLevel", levelId);
        }
    }

    public int[] GetLevelStarState()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("LevelStarState").ToString(), '|');
    }

    /// <summary>
    /// level is 1-based: with stored stars [3, 2], level 2 returns 2 and level 3 returns 0, and any
    /// level returns 0 when the array is null.
    /// </summary>
    public int GetLevelStarState(int level)
    {
        int[] stateArray = GetLevelStarState();
        if (null == stateArray || stateArray.Length < level)
        {
            return 0;
        }
        return stateArray[level-1];
    }

    /// <summary>
    /// Kept as a separate value; setting per-level stars does not update it, so callers keep the
    /// two in step themselves.
    /// </summary>
    public int GetLevelStarCount()
    {
        return int.Parse(GetProperty("LevelStarCount").ToString());
    }

    public void SetLevelStarCount(int count)
    {
        SetProperty("LevelStarCount", count);
    }

    public int[] GetLockLevelState()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("LockLevelState").ToString(),'|');
    }

    /// <summary>
    /// index is 0-based and an entry of 0 means locked, so true means locked; after
    /// SetLockLevelState(int) writes 1 there, this returns false. An index past the array end
    /// throws IndexOutOfRangeException.
    /// </summary>
    public bool GetLockLevelState(int index)
    {
        int[] lockLevelState = GetLockLevelState();
        if (lockLevelState[index] == 0)
        {
            return true;
        }
        return false;
    }

    public void SetLockLevelState(int[] state)
    {
        SetProperty("LockLevelState", ConvertTool.AnyTypeArrayToString<int>(state, "|"));
    }

    /// <summary>
    /// Read-modify-write of the whole array; the index must already exist, because the array is not
    /// grown.
    /// </summary>
    public void SetLockLevelState(int index)
    {
        int[] lockLevelState = GetLockLevelState();
        lockLevelState[index] = 1;
        SetLockLevelState(lockLevelState);
    }

    public int GetCurrentChallengeLevel()
    {
        return (int) GetProperty("CurrentChallengeLevel");
    }

    /// <summary>
    /// Same upper clamp to maxLevel as SetSelectedLevel.
    /// </summary>
    public void SetCurrentChallengeLevel(int levelId)
    {
        if (levelId > maxLevel)
        {
            SetProperty("CurrentChallengeLevel", maxLevel);
        }
        else
        {
            SetProperty("CurrentChallengeLevel", levelId);
        }
    }
   

    /// <summary>
    /// Null clears the stars to an empty string and keeps the key present.
    /// </summary>
    public void SetLevelStarState(int[] state)
    {
        if (state == null)
        {
            SetProperty("LevelStarState", string.Empty);
        }
        else
        {
            SetProperty("LevelStarState", ConvertTool.AnyTypeArrayToString<int>(state, "|"));
        }
    }

    /// <summary>
    /// When the array is shorter than level, starNum is appended at the end rather than placed at
    /// position level. With [3, 2], level 3 gives [3, 2, 1] as expected, but level 5 also gives [3,
    /// 2, 1], so the stars land under level 3. Entries line up with levels only when levels are
    /// filled in order.
    /// </summary>
    public void SetLevelStarState(int level, int starNum)
    {
        int[] stateArray = GetLevelStarState();
        if (null == stateArray || stateArray.Length < level)
        {
            int[] newSteteArray = ConvertTool.AnyTypeArrayAddItem(stateArray, starNum);
            SetLevelStarState(newSteteArray);
            return;
        }
        stateArray[level-1] = starNum;
        SetLevelStarState(stateArray);
    }

    public int GetWuJinHighestScroe()
    {
        return (int) GetProperty("WuJinHighestScore");
    }

    public void SetWuJinHighestScroe(int score)
    {
        SetProperty("WuJinHighestScore", score);
    }

    public int[] GetLevelGiftState()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("LevelGiftState").ToString(), '|');
    }

    /// <summary>
    /// Returns true when the level is not yet recorded, meaning the gift can still be taken; a null
    /// array counts as nothing recorded.
    /// </summary>
    public bool GetLevelGiftState(int level)
    {
        int[] stateArray = GetLevelGiftState();
        if (null == stateArray)
        {
            return true;
        }
        bool canGetGift = true;
        for (int i = 0; i < stateArray.Length; i++)
        {
            if (stateArray[i] == level)
            {
                canGetGift = false;
                break;
            }
        }
        return canGetGift;
    }

    /// <summary>
    /// Skips levels already listed, so the array holds each level at most once, in the order the
    /// levels were first recorded.
    /// </summary>
    public void SetLevelGiftState(int level)
    {
        int[] stateArray = GetLevelGiftState();
        if (null != stateArray)
        {
            for (int i = 0; i < stateArray.Length; i++)
            {
                if (stateArray[i] == level)
                {
                    return;
                }
            }
        }
        int[] newSteteArray = ConvertTool.AnyTypeArrayAddItem(stateArray, level);
        SetProperty("LevelGiftState", ConvertTool.AnyTypeArrayToString<int>(newSteteArray, "|"));
    }

    /// <summary>
    /// Same as the string overload of SetItemNum: the value goes into the Item section under that
    /// item's key and raises the same change events.
    /// </summary>
    public void SetItemLevel(string itemTypeStr, int level)
    {
        SetItemNum((ItemType)Enum.Parse(typeof(ItemType), itemTypeStr), level);
    }

    /// <summary>
    /// Positions in each character's skill-level array. ExtraCoin has no case in the lookups below,
    /// so it shares index 0 with Magnet.
    /// </summary>
    public enum SkillItemType
    {
        Magnet,
        Invincible,
        GoldenBottle,
        RedBottle,
        OwnSkill,
        ExtraCoin,
    }

    /// <summary>
    /// Resolves the section key from the model group, parses that character's '|' text, then picks
    /// the slot. For modelId 305, group 3 selects "LanFei"; if its array parses to [2, 1, 0, 3, 1],
    /// RedBottle reads index 3 and returns 3.
    /// </summary>
    public int GetPlayerSkillLevel(int modelId, SkillItemType itemType)
    {
        int index = 0;
        string skillKey = GetPlayerSkillNameByModelId(modelId);
        int[] skillLevelArray = ConvertTool.StringToAnyTypeArray<int>(GetProperty("PlayerSkill", skillKey).ToString(), '|');
        switch (itemType)
        {
            case SkillItemType.Magnet:
                index = 0;
                break;
            case SkillItemType.Invincible:
                index = 1;
                break;
            case SkillItemType.GoldenBottle:
                index = 2;
                break;
            case SkillItemType.RedBottle:
                index = 3;
                break;
            case SkillItemType.OwnSkill:
                index = 4;
                break;
        }
        return skillLevelArray[index];
    }

    /// <summary>
    /// Same lookup as GetPlayerSkillLevel, then writes the whole array back as text; only the
    /// chosen slot changes and no event is raised.
    /// </summary>
    public void SetPlayerSkillLevel(int modelId, SkillItemType itemType, int level)
    {
        int index = 0;
        string skillKey = GetPlayerSkillNameByModelId(modelId);
        int[] skillLevelArray = ConvertTool.StringToAnyTypeArray<int>(GetProperty("PlayerSkill", skillKey).ToString(), '|');
        switch (itemType)
        {
            case SkillItemType.Magnet:
                index = 0;
                break;
            case SkillItemType.Invincible:
                index = 1;
                break;
            case SkillItemType.GoldenBottle:
                index = 2;
                break;
            case SkillItemType.RedBottle:
                index = 3;
                break;
            case SkillItemType.OwnSkill:
                index = 4;
                break;
        }
        skillLevelArray[index] = level;
        SetProperty("PlayerSkill", skillKey, ConvertTool.AnyTypeArrayToString<int>(skillLevelArray, "|"));
    }

    /// <summary>
    /// Only the hundreds part of modelId counts, so 101 and 199 map to the same key; groups outside
    /// 1 to 7 return the initial string.Empty.
    /// </summary>
    public string GetPlayerSkillNameByModelId(int modelId)
    {
        string skillName = string.Empty;
        switch (modelId / 100)
        {
            case 1:
                skillName = "XuZhiYi";
                break;
            case 2:
                skillName = "ZhangXiaoJiao";
                break;
            case 3:
                skillName = "LanFei";
                break;
            case 4:
                skillName = "AiMa";
                break;
            case 5:
                skillName = "XiaoBai";
                break;
            case 6:
                skillName = "DuoDuo";
                break;
            case 7:
                skillName = "DuXiaoLa";
                break;
        }
        return skillName;
    }

    public int GetSignInTimes()
    {
        return (int) GetProperty("SignInTimes");
    }

    public void SetSignInTimes(int times)
    {
        SetProperty("SignInTimes", times);
    }

    /// <summary>
    /// The date is kept as caller-supplied text; this class neither parses nor compares it.
    /// </summary>
    public string GetLastSignInDate()
    {
        return (string) GetProperty("LastSignInDate");
    }

    public void SetLastSignInDate(string date)
    {
        SetProperty("LastSignInDate", date);
    }

    public string GetLastActivityNoticeDate()
    {
        return (string)GetProperty("LastActivityNoticeDate");
    }

    public void SetLastActivityNoticeDate(string date)
    {
        SetProperty("LastActivityNoticeDate", date);
    }

    public bool GetShowRebornGuide()
    {
        return (bool) GetProperty("ShowRebornGuide");
    }

    public void SetShowRebornGuide(bool show)
    {
        SetProperty("ShowRebornGuide", show);
    }

    public bool GetShowUpgradeGuide()
    {
        return (bool) GetProperty("ShowUpgradeGuide");
    }

    public void SetShowUpgradeGuide(bool show)
    {
        SetProperty("ShowUpgradeGuide", show);
    }
    /// <summary>
    /// Replaces the whole code list with one string, while AddExchangeCode appends to it.
    /// </summary>
    public void SetExchangeCode(string code)
    {
        SetProperty("ExchangeCode", code);
    }

    /// <summary>
    /// An empty stored value yields null rather than an empty array, so callers check for null
    /// before iterating.
    /// </summary>
    public string[] GetExchangeCode()
    {
        var str = GetProperty("ExchangeCode").ToString();
        if (string.IsNullOrEmpty(str))
            return null;
        return str.Split('|');
    }

    /// <summary>
    /// Appends without a duplicate check, so the same code can be recorded more than once.
    /// </summary>
    public void AddExchangeCode(string code)
    {
        string[] pastCode = ConvertTool.StringToAnyTypeArray<string>(GetProperty("ExchangeCode").ToString(), '|');
        string[] curCode = ConvertTool.AnyTypeArrayAddItem<string>(pastCode, code);
        SetProperty("ExchangeCode", ConvertTool.AnyTypeArrayToString<string>(curCode, "|"));
    }

    /// <summary>
    /// Stored as 1 or 0 rather than as a bool, which is why the getter returns int.
    /// </summary>
    public void SetIsCreatemeiRiAchivement(bool isCreate)
    {
        SetProperty("Achievement", "IsCreateMeiRiAchievement", isCreate ? 1 : 0);
    }

    public int GetIsCreatemeiRiAchivement()
    {
        return (int) GetProperty("Achievement", "IsCreateMeiRiAchievement");
    }

    public void SetMeiRiAchievementIds(int[] ids)
    {
        SetProperty("Achievement", "MeiRiAchieveId", ConvertTool.AnyTypeArrayToString<int>(ids, "|"));
    }

    public int[] GetMeiRiAchievementIds()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("Achievement", "MeiRiAchieveId").ToString(), '|');
    }

    public float[] GetMeiRiAchieveState()
    {
        return ConvertTool.StringToAnyTypeArray<float>(GetProperty("Achievement", "MeiRiState").ToString(), '|');
    }

    public void SetMeiRiState(float[] state)
    {
        SetProperty("Achievement", "MeiRiState", ConvertTool.AnyTypeArrayToString<float>(state, "|"));
    }

    /// <summary>
    /// The array length is fixed by the last full SetMeiRiState call; an index outside it logs and
    /// returns 0 instead of throwing.
    /// </summary>
    public float GetMeiRiState(int index)
    {
        float[] state = GetMeiRiAchieveState();
        if (index < 0 || index >= state.Length)
        {
            Debug.Log("Error Index !");
            return 0;
        }
        return state[index];
    }
    
    /// <summary>
    /// Cannot grow the array: an out-of-range index logs and leaves the stored state unchanged.
    /// </summary>
    public void SetMeiRiState(int index, float num)
    {
        float[] state = GetMeiRiAchieveState();
           
        if (index < 0 || index >= state.Length)
        {
            Debug.Log("Error Index !");
            return;
        }
        state[index] = num;
        SetMeiRiState(state);
    }

    public int[] GetMeiRiAlreadyGet()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("Achievement", "MeiRiAlreadyGet").ToString(), '|');
    }

    /// <summary>
    /// No duplicate check, so adding the same id twice counts it twice in the completion test of
    /// SetMeiRiAlreadyGet.
    /// </summary>
    public void AddMeiRiAlreadyGet(int id)
    {
        int[] pastAlreayGet = GetMeiRiAlreadyGet();
        int[] curAlreayGet= ConvertTool.AnyTypeArrayAddItem<int>(pastAlreayGet, id);
        SetMeiRiAlreadyGet(curAlreayGet);
    }
    /// <summary>
    /// A non-null array also drives completion. If GetMeiRiAchievementIds holds 3 ids and the list
    /// reaches length 3, the all-finish award state is set to 1, and
    /// AchievementCheckManage.AchievementChange receives the new length. A null array only clears
    /// the list and triggers neither step.
    /// </summary>
    public void SetMeiRiAlreadyGet(int[] state)
    {
        if (state == null)
        {
            SetProperty("Achievement", "MeiRiAlreadyGet", string.Empty);
        }
        else
        {
            SetProperty("Achievement", "MeiRiAlreadyGet", ConvertTool.AnyTypeArrayToString<int>(state, "|"));
            //判断是否全部完成
            int total = GetMeiRiAchievementIds().Length;
            // Exact equality: a list longer than the id list does not set the flag here, and
            // nothing in this method ever resets the flag.
            if (state.Length == total)
            {
                SetMeiRiAllFinishAwardState(1);
            }
            AchievementCheckManage.AchievementChange(state.Length);
        }
    }

    public int[] GetMeiRiAllFinishAwardType()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("Achievement", "MeiRiAllFinishAwardType").ToString(), '|');
    }

    public void SetMeiRiAllFinishAwardType(int[] type)
    {
        SetProperty("Achievement", "MeiRiAllFinishAwardType", ConvertTool.AnyTypeArrayToString<int>(type, "|"));
    }

    public int[] GetMeiRiAllFinishAwardNum()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("Achievement", "MeiRiAllFinishAwardNum").ToString(), '|');
    }

    public void SetMeiRiAllFinishAwardNum(int[] num)
    {
        SetProperty("Achievement", "MeiRiAllFinishAwardNum", ConvertTool.AnyTypeArrayToString<int>(num, "|"));
    }

    /// <summary>
    /// Stays 1 once SetMeiRiAlreadyGet sets it, until a caller writes another value through
    /// SetMeiRiAllFinishAwardState.
    /// </summary>
    public int GetMeiRiAllFinishAwardState()
    {
        return (int) GetProperty("Achievement", "MeiRiAllFinishAwardState");
    }

    public void SetMeiRiAllFinishAwardState(int state)
    {
        SetProperty("Achievement", "MeiRiAllFinishAwardState", state);
    }

    public int GetMeiRiAllFinishAwardAlreadyGet()
    {
        return (int) GetProperty("Achievement", "MeiRiAllFinishAwardAlreadyGet");
    }

    public void SetMeiRiAllFinishAwardAlreadyGet(int already)
    {
        SetProperty("Achievement", "MeiRiAllFinishAwardAlreadyGet", already);
    }

    public int GetCurTotalAchieveType()
    {
        return (int) GetProperty("Achievement", "CurTotalAchieveType");
    }

    public void SetCurTotalAchieveType(int state)
    {
        SetProperty("Achievement", "CurTotalAchieveType", state);
    }

    public void SetTotalAchievementIds(int[] ids)
    {
        SetProperty("Achievement", "CurTotalAchieveStateIds", ConvertTool.AnyTypeArrayToString<int>(ids, "|"));
    }

    public int[] GetTotalAchievementIds()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("Achievement", "CurTotalAchieveStateIds").ToString(), '|');
    }

    public float[] GetCurTotalAchievementState()
    {
        return ConvertTool.StringToAnyTypeArray<float>(GetProperty("Achievement", "CurTotalAchievementState").ToString(), '|');
    }

    /// <summary>
    /// Null is the reset form that SetCurTotalAllFinishAwardAlreayGet uses; it stores an empty
    /// string so the key stays present.
    /// </summary>
    public void SetCurTotalAchievementState(float[] state)
    {
        if (state == null)
        {
            SetProperty("Achievement", "CurTotalAchievementState", string.Empty);
        }
        else
        {
            SetProperty("Achievement", "CurTotalAchievementState", ConvertTool.AnyTypeArrayToString<float>(state, "|"));
        }
    }

    /// <summary>
    /// The index is checked against the current array; out of range logs and returns 0.
    /// </summary>
    public float GetCurTotalAchievementState(int checkTypeIndex)
    {
        float[] state = GetCurTotalAchievementState();
        int index = checkTypeIndex;
        if (index < 0 || index >= state.Length)
        {
            Debug.Log("Error Index !");
            return 0;
        }
        return state[index];
    }

    public void SetCurTotalAchievementState(int checkTypeIndex, float num)
    {
        float[] state = GetCurTotalAchievementState();
        
        int index = checkTypeIndex;
        if (index < 0 || index >= state.Length)
        {
            Debug.Log("Error Index !");
            return;
        }
        state[index] = num;
        SetCurTotalAchievementState(state);
    }
    public int[] GetTotalAlreadyGet()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("Achievement", "CurTotalStateAlreadyGet").ToString(), '|');
    }

    /// <summary>
    /// Mirrors SetMeiRiAlreadyGet for the total achievements: equal lengths set
    /// CurTotalAllFinishState to 1, and AchievementChange receives the new count.
    /// </summary>
    public void SetTotalAlreadyGet(int[] state)
    {
        if (state == null)
        {
            SetProperty("Achievement", "CurTotalStateAlreadyGet", string.Empty);
        }
        else
        {
            SetProperty("Achievement", "CurTotalStateAlreadyGet", ConvertTool.AnyTypeArrayToString<int>(state, "|"));
            //判断是否全部完成
            int total = GetTotalAchievementIds().Length;
            if (state.Length == total)
            {
                SetCurTotalAllFinishState(1);
            }
     
            AchievementCheckManage.AchievementChange(state.Length);
        }
    }
    /// <summary>
    /// Separate from CurTotalStateAlreadyGet and written only here; the reset in
    /// SetCurTotalAllFinishAwardAlreayGet leaves it alone, and storing here runs no completion
    /// check.
    /// </summary>
    public void SetTotalAlreadyGetNoRemove(int[] state)
    {

        if (state == null)
        {
            SetProperty("Achievement", "TotalAlreadyGetNoRemove", string.Empty);
        }
        else
        {
            SetProperty("Achievement", "TotalAlreadyGetNoRemove", ConvertTool.AnyTypeArrayToString<int>(state, "|"));
         
        }
      
    }

    public int[] GetTotalAlreadyGetNoRemove()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("Achievement", "TotalAlreadyGetNoRemove").ToString(), '|');
    }
    /// <summary>
    /// Appends without a duplicate check, then goes through SetTotalAlreadyGet so the completion
    /// check and AchievementChange both run.
    /// </summary>
    public void AddTotalAlreadyGet(int id)
    {
        int[] pastAlreayGet = GetTotalAlreadyGet();
        int[] curAlreayGet = ConvertTool.AnyTypeArrayAddItem<int>(pastAlreayGet, id);
        SetTotalAlreadyGet(curAlreayGet);


      
    }

    public void SetCurTotalAllFinishState(int state)
    {
        SetProperty("Achievement", "CurTotalAllFinishState", state);
    }

    public int GetCurTotalAllFinishState()
    {
        return (int) GetProperty("Achievement", "CurTotalAllFinishState");
    }

    /// <summary>
    /// Writing 1 starts the next round. The current total type is read and, unless it is
    /// TotalDaRen, the progress values are cleared before CreateTotalAchievement runs for that same
    /// type, so the old numbers are gone when it starts. The already-get lists and
    /// CurTotalAllFinishState are not reset here.
    /// </summary>
    public void SetCurTotalAllFinishAwardAlreayGet(int state)
    {
        SetProperty("Achievement", "CurTotalAllFinishAwardAlreayGet", state);
        //设置已经完成一波数据 reset当前数据
        if (state == 1)
        {

            AchievementCheckType totalType = (AchievementCheckType)GetCurTotalAchieveType();
            // For TotalDaRen the flag is stored, but progress is neither cleared nor recreated.
            if(totalType ==AchievementCheckType.TotalDaRen)
                return;
          
            SetCurTotalAchievementState(null);
            MonoSingletonBase<AchievementCheckManage>.Instance.CreateTotalAchievement(totalType);
        }
    }

    public int GetCurTotalAllFinishAwardAlreayGet()
    {
        return (int) GetProperty("Achievement", "CurTotalAllFinishAwardAlreayGet");
    }

    public int[] GetTotalAllFinishAwardNum()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("Achievement", "TotalAllFinishAwardNum").ToString(), '|');
    }

    public void SetTotalAllFinishAwardNum(int[] num)
    {
        SetProperty("Achievement", "TotalAllFinishAwardNum", ConvertTool.AnyTypeArrayToString<int>(num, "|"));
    }

    public int[] GetTotalAllFinishAwardType()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("Achievement", "TotalAllFinishAwardType").ToString(), '|');
    }

    public void SetTotalAllFinishAwardType(int[] type)
    {
        SetProperty("Achievement", "TotalAllFinishAwardType", ConvertTool.AnyTypeArrayToString<int>(type, "|"));
    }

    /// <summary>
    /// Stored as text, for example 1234567890123 becomes "1234567890123", and read back with
    /// long.Parse.
    /// </summary>
    public void SetStrengthRecoverLT(long time)
    {
        SetProperty("StrengthRecoverLT", time + string.Empty);
    }

    public long GetStrengthRecoverLT()
    {
        return long.Parse(GetProperty("StrengthRecoverLT").ToString());
    }

    /// <summary>
    /// These three flags live in the SelectedSkill section and are read through ToString and
    /// bool.Parse, so the stored value may be a bool or its text.
    /// </summary>
    public bool GetFullSkillSkillState()
    {
        return bool.Parse(GetProperty("SelectedSkill", "FullSkill").ToString());
    }

    public void SetFullSkillSkillState(bool flag)
    {
        SetProperty("SelectedSkill", "FullSkill", flag);
    }

    public bool GetCrazyRunSkillState()
    {
        return bool.Parse(GetProperty("SelectedSkill", "CrazyRun").ToString());
    }

    public void SetCrazyRunSkillState(bool flag)
    {
        SetProperty("SelectedSkill", "CrazyRun", flag);
    }

    public bool GetRoleRelaySkillState()
    {
        return bool.Parse(GetProperty("SelectedSkill", "RoleRelay").ToString());
    }

    public void SetRoleRelaySkillState(bool flag)
    {
        SetProperty("SelectedSkill", "RoleRelay", flag);
    }

    public string GetPlatformType()
    {
        return GetProperty("PlatformType").ToString();
    }

    public void SetPlatformType(string platformType)
    {
        SetProperty("PlatformType", platformType);
    }

    public string GetChannelType()
    {
        return GetProperty("ChannelType").ToString();
    }

    public void SetChannelType(string channelType)
    {
        SetProperty("ChannelType", channelType);
    }


    public string GetPayVersionType()
    {
        return GetProperty("PayVersionType").ToString();
    }

    /// <summary>
    /// Exact comparison against the enum name, whereas IsLiBaoType below matches any version text
    /// that contains "LiBao".
    /// </summary>
    public bool IsShenHeType()
    {
        if (GetProperty("PayVersionType").ToString().Equals(PayVersionItemType.ShenHe.ToString()))
        {
            return true;
        }
        return false;
    }

    public bool IsChangWanType()
    {
      
        if (GetProperty("PayVersionType").ToString().Equals(PayVersionItemType.ChangWan.ToString()))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Substring match, so every version name containing "LiBao" counts.
    /// </summary>
    public bool IsLiBaoType()
    {

        if (GetProperty("PayVersionType").ToString().Contains("LiBao"))
        {
            return true;
        }
        return false;
    }
    public void SetPayVersionType(string ver)
    {
        SetProperty("PayVersionType", ver);
    }

    /// <summary>
    /// Unboxes directly, so the stored object must be a bool.
    /// </summary>
    public bool GetPayVersionEnable()
    {
        return (bool)GetProperty("PayVersionEnable");
    }
   
    public void SetPayVersionEnable(bool isEnable)
    {
        SetProperty("PayVersionEnable", isEnable);
    }

    private int[] GetChangWanGiftState()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("ChangWanGiftState").ToString(), '|');
    }
    
    /// <summary>
    /// True once SetChangWanGiftState has recorded the id; a null array counts as nothing recorded.
    /// </summary>
    public bool CheckHasGetedChangWanGift(int changwanID)
    {
        int[] stateArray = SingletonBase<PlayerData>.Instance.GetChangWanGiftState();
        if (null == stateArray)
        {
            return false;
        }
        for (int i = 0; i < stateArray.Length; i++)
        {
            if (stateArray[i] == changwanID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Appends with no duplicate check, unlike SetLevelGiftState; CheckHasGetedChangWanGift still
    /// answers correctly when an id repeats.
    /// </summary>
    public void SetChangWanGiftState(int changwanID)
    {
        int[] stateArray = SingletonBase<PlayerData>.Instance.GetChangWanGiftState();
        int[] newSteteArray = ConvertTool.AnyTypeArrayAddItem(stateArray, changwanID);
        SetProperty("ChangWanGiftState", ConvertTool.AnyTypeArrayToString<int>(newSteteArray, "|"));
    }

    private int[] GetRewardGiftGetedLevel()
    {
        return ConvertTool.StringToAnyTypeArray<int>(GetProperty("RewardGiftGetedLevel").ToString(), '|');
    }

    /// <summary>
    /// Same membership test as CheckHasGetedChangWanGift, applied to the levels whose reward gift
    /// has been taken.
    /// </summary>
    public bool CheckInRewardGiftGetedLevel(int level)
    {
        int[] stateArray = SingletonBase<PlayerData>.Instance.GetRewardGiftGetedLevel();
        if (null == stateArray)
        {
            return false;
        }
        for (int i = 0; i < stateArray.Length; i++)
        {
            if (stateArray[i] == level)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Appends unconditionally; a repeated level is stored again but does not change what
    /// CheckInRewardGiftGetedLevel returns.
    /// </summary>
    public void SetRewardGiftGetedLevel(int level)
    {
        int[] stateArray = SingletonBase<PlayerData>.Instance.GetRewardGiftGetedLevel();
        int[] newSteteArray = ConvertTool.AnyTypeArrayAddItem(stateArray, level);
        SetProperty("RewardGiftGetedLevel", ConvertTool.AnyTypeArrayToString<int>(newSteteArray, "|"));
    }
}
