/// <summary>
/// Reads and writes one save slot's progress through FileBasedPrefs, and each key is a field name
/// followed by "_" and the slot number, so "Level3_" with slot 2 becomes "Level3_2". SaveGame
/// copies the shared Settings.metagame object into these keys, and LoadGame copies them back into
/// the same object. TestSave, TestSave2 and EraseGame write fixed values straight to the keys
/// without reading metagame, except for its input device list. SaveGame and SaveLevelStars assume
/// metagame already exists. LoadGame creates metagame if it is null before filling it.
/// </summary>
public static class SaveSystem
{
    /// <summary>
    /// Writes the star count of a single level, so one level's result is stored without rewriting
    /// the whole slot.
    /// </summary>
    public static void SaveLevelStars(int slot, int lvl)
    {
        // The level index lvl is zero-based, but the key counts from one. For example, lvl 4 and
        // slot 2 write starsCollected[4] under "Level5_2", the same key that SaveGame and LoadGame
        // use for that entry.
        FileBasedPrefs.SetInt("Level" + (lvl + 1).ToString() + "_" + slot, Settings.metagame.starsCollected[lvl]);
    }

    /// <summary>
    /// Writes every metagame field that this class stores into the given slot. Each write replaces
    /// any earlier value under the same key.
    /// </summary>
    public static void SaveGame(int slot)
    {
        // Keys "Level1_" through "Level31_" map to starsCollected indices 0 through 30, so this
        // assumes the array holds at least 31 entries.
        FileBasedPrefs.SetInt("Level1_" + slot, Settings.metagame.starsCollected[0]);
        FileBasedPrefs.SetInt("Level2_" + slot, Settings.metagame.starsCollected[1]);
        FileBasedPrefs.SetInt("Level3_" + slot, Settings.metagame.starsCollected[2]);
        FileBasedPrefs.SetInt("Level4_" + slot, Settings.metagame.starsCollected[3]);
        FileBasedPrefs.SetInt("Level5_" + slot, Settings.metagame.starsCollected[4]);
        FileBasedPrefs.SetInt("Level6_" + slot, Settings.metagame.starsCollected[5]);
        FileBasedPrefs.SetInt("Level7_" + slot, Settings.metagame.starsCollected[6]);
        FileBasedPrefs.SetInt("Level8_" + slot, Settings.metagame.starsCollected[7]);
        FileBasedPrefs.SetInt("Level9_" + slot, Settings.metagame.starsCollected[8]);
        FileBasedPrefs.SetInt("Level10_" + slot, Settings.metagame.starsCollected[9]);
        FileBasedPrefs.SetInt("Level11_" + slot, Settings.metagame.starsCollected[10]);
        FileBasedPrefs.SetInt("Level12_" + slot, Settings.metagame.starsCollected[11]);
        FileBasedPrefs.SetInt("Level13_" + slot, Settings.metagame.starsCollected[12]);
        FileBasedPrefs.SetInt("Level14_" + slot, Settings.metagame.starsCollected[13]);
        FileBasedPrefs.SetInt("Level15_" + slot, Settings.metagame.starsCollected[14]);
        FileBasedPrefs.SetInt("Level16_" + slot, Settings.metagame.starsCollected[15]);
        FileBasedPrefs.SetInt("Level17_" + slot, Settings.metagame.starsCollected[16]);
        FileBasedPrefs.SetInt("Level18_" + slot, Settings.metagame.starsCollected[17]);
        FileBasedPrefs.SetInt("Level19_" + slot, Settings.metagame.starsCollected[18]);
        FileBasedPrefs.SetInt("Level20_" + slot, Settings.metagame.starsCollected[19]);
        FileBasedPrefs.SetInt("Level21_" + slot, Settings.metagame.starsCollected[20]);
        FileBasedPrefs.SetInt("Level22_" + slot, Settings.metagame.starsCollected[21]);
        FileBasedPrefs.SetInt("Level23_" + slot, Settings.metagame.starsCollected[22]);
        FileBasedPrefs.SetInt("Level24_" + slot, Settings.metagame.starsCollected[23]);
        FileBasedPrefs.SetInt("Level25_" + slot, Settings.metagame.starsCollected[24]);
        FileBasedPrefs.SetInt("Level26_" + slot, Settings.metagame.starsCollected[25]);
        FileBasedPrefs.SetInt("Level27_" + slot, Settings.metagame.starsCollected[26]);
        FileBasedPrefs.SetInt("Level28_" + slot, Settings.metagame.starsCollected[27]);
        FileBasedPrefs.SetInt("Level29_" + slot, Settings.metagame.starsCollected[28]);
        FileBasedPrefs.SetInt("Level30_" + slot, Settings.metagame.starsCollected[29]);
        FileBasedPrefs.SetInt("Level31_" + slot, Settings.metagame.starsCollected[30]);
        // The level group and mission text are stored under names that LoadGame reads back with
        // defaults of 0 and an empty string.
        FileBasedPrefs.SetInt("CurrentLvlGroup_" + slot, Settings.metagame.currentLevelGroup);
        FileBasedPrefs.SetString("MissionText_" + slot, Settings.metagame.missionText);

        // SaveGame stores whatever value metagame holds here, while EraseGame writes -1 to this
        // key.
        FileBasedPrefs.SetInt("LastPlayedLevel_" + slot, Settings.metagame.lastPlayedLevel);

        // The unlock list is flattened into exactly five keys, and -1 marks a position with no
        // entry. For example, a list of [7, 9] writes 7, 9, -1, -1, -1. Only the first five
        // entries are written, and an entry whose value is -1 would be dropped when LoadGame reads
        // it back.
        if (Settings.metagame.levelsToBeUnlocked.Count > 0)
        {
            FileBasedPrefs.SetInt("levelsToBeUnlocked0_" + slot, Settings.metagame.levelsToBeUnlocked[0]);
        }
        else
        {
            FileBasedPrefs.SetInt("levelsToBeUnlocked0_" + slot, -1);
        }
        if (Settings.metagame.levelsToBeUnlocked.Count > 1)
        {
            FileBasedPrefs.SetInt("levelsToBeUnlocked1_" + slot, Settings.metagame.levelsToBeUnlocked[1]);
        }
        else
        {
            FileBasedPrefs.SetInt("levelsToBeUnlocked1_" + slot, -1);
        }
        if (Settings.metagame.levelsToBeUnlocked.Count > 2)
        {
            FileBasedPrefs.SetInt("levelsToBeUnlocked2_" + slot, Settings.metagame.levelsToBeUnlocked[2]);
        }
        else
        {
            FileBasedPrefs.SetInt("levelsToBeUnlocked2_" + slot, -1);
        }
        if (Settings.metagame.levelsToBeUnlocked.Count > 3)
        {
            FileBasedPrefs.SetInt("levelsToBeUnlocked3_" + slot, Settings.metagame.levelsToBeUnlocked[3]);
        }
        else
        {
            FileBasedPrefs.SetInt("levelsToBeUnlocked3_" + slot, -1);
        }
        if (Settings.metagame.levelsToBeUnlocked.Count > 4)
        {
            FileBasedPrefs.SetInt("levelsToBeUnlocked4_" + slot, Settings.metagame.levelsToBeUnlocked[4]);
        }
        else
        {
            FileBasedPrefs.SetInt("levelsToBeUnlocked4_" + slot, -1);
        }

        // This string round-trips through LoadGame. EraseGame and the two seeding methods do not
        // write this key.
        FileBasedPrefs.SetString("TestString_" + slot, Settings.metagame.testSaveString);

        // This flag is set to 1 after a save and to 0 by EraseGame. LoadGame in this class does
        // not read it.
        FileBasedPrefs.SetInt("Empty_" + slot, 1);
        // Both volumes are written as floats. LoadGame in this class does not read them back.
        FileBasedPrefs.SetFloat("MusicVolume_" + slot, Settings.metagame.musicVolume);
        FileBasedPrefs.SetFloat("SoundVolume_" + slot, Settings.metagame.soundVolume);


        // Six device positions are checked, so inputDevices and controlSets are each indexed from
        // 0 to 5.
        for (int i = 0; i < 6; i++)
        {
            // A position with no device writes nothing, so any bindings saved earlier under that
            // key stay as they were.
            if (Settings.metagame.inputDevices[i] != null)
            {
                // The control set turns itself into a string, which is stored under "Bindings_"
                // plus the device index and slot. For example, device 2 in slot 1 uses
                // "Bindings_2_1".
                string result = Settings.metagame.controlSets[i].Save();
                FileBasedPrefs.SetString("Bindings_" + i + "_" + slot, result);
            }
        }
    }

    /// <summary>
    /// Fills Settings.metagame from the given slot, falling back to a default for any missing key.
    /// It also records which slot is active.
    /// </summary>
    public static void LoadGame(int slot)
    {
        // Creating missing globals first lets LoadGame run before anything else has set up
        // Settings. The localization object is created here but not filled.
        if (Settings.metagame == null)
        {
            Settings.metagame = new Settings.MetaGame();
        }
        if (Settings.languages == null)
        {
            Settings.languages = new Settings.Localization();
        }
        // The slot is recorded before any reads, so later code can tell which slot the data came
        // from.
        Settings.metagame.saveSlot = slot;
        // A key that was never written reads as 0 stars, whereas EraseGame and the seeding methods
        // write -1 to some levels.
        Settings.metagame.starsCollected[0] = FileBasedPrefs.GetInt("Level1_" + slot, 0);
        Settings.metagame.starsCollected[1] = FileBasedPrefs.GetInt("Level2_" + slot, 0);
        Settings.metagame.starsCollected[2] = FileBasedPrefs.GetInt("Level3_" + slot, 0);
        Settings.metagame.starsCollected[3] = FileBasedPrefs.GetInt("Level4_" + slot, 0);
        Settings.metagame.starsCollected[4] = FileBasedPrefs.GetInt("Level5_" + slot, 0);
        Settings.metagame.starsCollected[5] = FileBasedPrefs.GetInt("Level6_" + slot, 0);
        Settings.metagame.starsCollected[6] = FileBasedPrefs.GetInt("Level7_" + slot, 0);
        Settings.metagame.starsCollected[7] = FileBasedPrefs.GetInt("Level8_" + slot, 0);
        Settings.metagame.starsCollected[8] = FileBasedPrefs.GetInt("Level9_" + slot, 0);
        Settings.metagame.starsCollected[9] = FileBasedPrefs.GetInt("Level10_" + slot, 0);
        Settings.metagame.starsCollected[10] = FileBasedPrefs.GetInt("Level11_" + slot, 0);
        Settings.metagame.starsCollected[11] = FileBasedPrefs.GetInt("Level12_" + slot, 0);
        Settings.metagame.starsCollected[12] = FileBasedPrefs.GetInt("Level13_" + slot, 0);
        Settings.metagame.starsCollected[13] = FileBasedPrefs.GetInt("Level14_" + slot, 0);
        Settings.metagame.starsCollected[14] = FileBasedPrefs.GetInt("Level15_" + slot, 0);
        Settings.metagame.starsCollected[15] = FileBasedPrefs.GetInt("Level16_" + slot, 0);
        Settings.metagame.starsCollected[16] = FileBasedPrefs.GetInt("Level17_" + slot, 0);
        Settings.metagame.starsCollected[17] = FileBasedPrefs.GetInt("Level18_" + slot, 0);
        Settings.metagame.starsCollected[18] = FileBasedPrefs.GetInt("Level19_" + slot, 0);
        Settings.metagame.starsCollected[19] = FileBasedPrefs.GetInt("Level20_" + slot, 0);
        Settings.metagame.starsCollected[20] = FileBasedPrefs.GetInt("Level21_" + slot, 0);
        Settings.metagame.starsCollected[21] = FileBasedPrefs.GetInt("Level22_" + slot, 0);
        Settings.metagame.starsCollected[22] = FileBasedPrefs.GetInt("Level23_" + slot, 0);
        Settings.metagame.starsCollected[23] = FileBasedPrefs.GetInt("Level24_" + slot, 0);
        Settings.metagame.starsCollected[24] = FileBasedPrefs.GetInt("Level25_" + slot, 0);
        Settings.metagame.starsCollected[25] = FileBasedPrefs.GetInt("Level26_" + slot, 0);
        Settings.metagame.starsCollected[26] = FileBasedPrefs.GetInt("Level27_" + slot, 0);
        Settings.metagame.starsCollected[27] = FileBasedPrefs.GetInt("Level28_" + slot, 0);
        Settings.metagame.starsCollected[28] = FileBasedPrefs.GetInt("Level29_" + slot, 0);
        Settings.metagame.starsCollected[29] = FileBasedPrefs.GetInt("Level30_" + slot, 0);
        Settings.metagame.starsCollected[30] = FileBasedPrefs.GetInt("Level31_" + slot, 0);
        // A missing mission text becomes an empty string, and a missing group or last-played level
        // becomes 0.
        Settings.metagame.missionText = FileBasedPrefs.GetString("MissionText_" + slot, string.Empty);
        Settings.metagame.currentLevelGroup = FileBasedPrefs.GetInt("CurrentLvlGroup_" + slot, 0);
        Settings.metagame.lastPlayedLevel = FileBasedPrefs.GetInt("LastPlayedLevel_" + slot, 0);

        // Each position is read twice, once for the -1 check and once for the value. Entries are
        // appended to whatever the list already holds. A key that is missing returns the default
        // 0, which is not -1, so in a slot where these keys were never written this step adds a 0
        // for each of the five positions.
        if (FileBasedPrefs.GetInt("levelsToBeUnlocked0_" + slot, 0) != -1)
        {
            Settings.metagame.levelsToBeUnlocked.Add(FileBasedPrefs.GetInt("levelsToBeUnlocked0_" + slot, 0));
        }
        if (FileBasedPrefs.GetInt("levelsToBeUnlocked1_" + slot, 0) != -1)
        {
            Settings.metagame.levelsToBeUnlocked.Add(FileBasedPrefs.GetInt("levelsToBeUnlocked1_" + slot, 0));
        }
        if (FileBasedPrefs.GetInt("levelsToBeUnlocked2_" + slot, 0) != -1)
        {
            Settings.metagame.levelsToBeUnlocked.Add(FileBasedPrefs.GetInt("levelsToBeUnlocked2_" + slot, 0));
        }
        if (FileBasedPrefs.GetInt("levelsToBeUnlocked3_" + slot, 0) != -1)
        {
            Settings.metagame.levelsToBeUnlocked.Add(FileBasedPrefs.GetInt("levelsToBeUnlocked3_" + slot, 0));
        }
        if (FileBasedPrefs.GetInt("levelsToBeUnlocked4_" + slot, 0) != -1)
        {
            Settings.metagame.levelsToBeUnlocked.Add(FileBasedPrefs.GetInt("levelsToBeUnlocked4_" + slot, 0));
        }

        // The string is restored last. If it was never written, it reads as an empty string.
        Settings.metagame.testSaveString = FileBasedPrefs.GetString("TestString_" + slot, string.Empty);
    }

    /// <summary>
    /// Seeds the slot with a fixed mid-game state and ignores metagame, apart from checking which
    /// input devices are present.
    /// </summary>
    public static void TestSave(int slot)
    {
        // Levels 1 to 10 get 1 and levels 11 to 20 get 2, except level 16. Levels 21 to 31 get -1,
        // the same value EraseGame writes.
        FileBasedPrefs.SetInt("Level1_" + slot, 1);
        FileBasedPrefs.SetInt("Level2_" + slot, 1);
        FileBasedPrefs.SetInt("Level3_" + slot, 1);
        FileBasedPrefs.SetInt("Level4_" + slot, 1);
        FileBasedPrefs.SetInt("Level5_" + slot, 1);
        FileBasedPrefs.SetInt("Level6_" + slot, 1);
        FileBasedPrefs.SetInt("Level7_" + slot, 1);
        FileBasedPrefs.SetInt("Level8_" + slot, 1);
        FileBasedPrefs.SetInt("Level9_" + slot, 1);
        FileBasedPrefs.SetInt("Level10_" + slot, 1);
        FileBasedPrefs.SetInt("Level11_" + slot, 2);
        FileBasedPrefs.SetInt("Level12_" + slot, 2);
        FileBasedPrefs.SetInt("Level13_" + slot, 2);
        FileBasedPrefs.SetInt("Level14_" + slot, 2);
        FileBasedPrefs.SetInt("Level15_" + slot, 2);
        // Level 16 alone is given -2 here.
        FileBasedPrefs.SetInt("Level16_" + slot, -2);
        FileBasedPrefs.SetInt("Level17_" + slot, 2);
        FileBasedPrefs.SetInt("Level18_" + slot, 2);
        FileBasedPrefs.SetInt("Level19_" + slot, 2);
        FileBasedPrefs.SetInt("Level20_" + slot, 2);
        FileBasedPrefs.SetInt("Level21_" + slot, -1);
        FileBasedPrefs.SetInt("Level22_" + slot, -1);
        FileBasedPrefs.SetInt("Level23_" + slot, -1);
        FileBasedPrefs.SetInt("Level24_" + slot, -1);
        FileBasedPrefs.SetInt("Level25_" + slot, -1);
        FileBasedPrefs.SetInt("Level26_" + slot, -1);
        FileBasedPrefs.SetInt("Level27_" + slot, -1);
        FileBasedPrefs.SetInt("Level28_" + slot, -1);
        FileBasedPrefs.SetInt("Level29_" + slot, -1);
        FileBasedPrefs.SetInt("Level30_" + slot, -1);
        FileBasedPrefs.SetInt("Level31_" + slot, -1);
        // The level group is set to -1 and the mission text to empty, matching the values
        // EraseGame writes.
        FileBasedPrefs.SetInt("CurrentLvlGroup_" + slot, -1);
        FileBasedPrefs.SetString("MissionText_" + slot, string.Empty);
        // Seeds a last-played level of 20.
        FileBasedPrefs.SetInt("LastPlayedLevel_" + slot, 20);

        // Only the first unlock position holds a value, 21, so LoadGame would rebuild the list as
        // [21].
        FileBasedPrefs.SetInt("levelsToBeUnlocked0_" + slot, 21);
        FileBasedPrefs.SetInt("levelsToBeUnlocked1_" + slot, -1);
        FileBasedPrefs.SetInt("levelsToBeUnlocked2_" + slot, -1);
        FileBasedPrefs.SetInt("levelsToBeUnlocked3_" + slot, -1);
        FileBasedPrefs.SetInt("levelsToBeUnlocked4_" + slot, -1);
        // Marks the slot as used, the same value SaveGame writes.
        FileBasedPrefs.SetInt("Empty_" + slot, 1);
        // Both volumes are written as -10, the same value EraseGame writes.
        FileBasedPrefs.SetFloat("MusicVolume_" + slot, -10);
        FileBasedPrefs.SetFloat("SoundVolume_" + slot, -10);

        // Bindings are cleared with null only at positions that have a device. Keys at other
        // positions keep their old values.
        for (int i = 0; i < 6; i++)
        {
            if (Settings.metagame.inputDevices[i] != null)
            {
                FileBasedPrefs.SetString("Bindings_" + i + "_" + slot, null);
            }
        }
    }
    /// <summary>
    /// Seeds a second fixed state with more progress than TestSave.
    /// </summary>
    public static void TestSave2(int slot)
    {
        // Levels 1 to 28 are given 3 stars each.
        FileBasedPrefs.SetInt("Level1_" + slot, 3);
        FileBasedPrefs.SetInt("Level2_" + slot, 3);
        FileBasedPrefs.SetInt("Level3_" + slot, 3);
        FileBasedPrefs.SetInt("Level4_" + slot, 3);
        FileBasedPrefs.SetInt("Level5_" + slot, 3);
        FileBasedPrefs.SetInt("Level6_" + slot, 3);
        FileBasedPrefs.SetInt("Level7_" + slot, 3);
        FileBasedPrefs.SetInt("Level8_" + slot, 3);
        FileBasedPrefs.SetInt("Level9_" + slot, 3);
        FileBasedPrefs.SetInt("Level10_" + slot, 3);
        FileBasedPrefs.SetInt("Level11_" + slot, 3);
        FileBasedPrefs.SetInt("Level12_" + slot, 3);
        FileBasedPrefs.SetInt("Level13_" + slot, 3);
        FileBasedPrefs.SetInt("Level14_" + slot, 3);
        FileBasedPrefs.SetInt("Level15_" + slot, 3);
        FileBasedPrefs.SetInt("Level16_" + slot, 3);
        FileBasedPrefs.SetInt("Level17_" + slot, 3);
        FileBasedPrefs.SetInt("Level18_" + slot, 3);
        FileBasedPrefs.SetInt("Level19_" + slot, 3);
        FileBasedPrefs.SetInt("Level20_" + slot, 3);
        FileBasedPrefs.SetInt("Level21_" + slot, 3);
        FileBasedPrefs.SetInt("Level22_" + slot, 3);
        FileBasedPrefs.SetInt("Level23_" + slot, 3);
        FileBasedPrefs.SetInt("Level24_" + slot, 3);
        FileBasedPrefs.SetInt("Level25_" + slot, 3);
        FileBasedPrefs.SetInt("Level26_" + slot, 3);
        FileBasedPrefs.SetInt("Level27_" + slot, 3);
        FileBasedPrefs.SetInt("Level28_" + slot, 3);
        // Levels 29 to 31 get -1, like an erased level.
        FileBasedPrefs.SetInt("Level29_" + slot, -1);
        FileBasedPrefs.SetInt("Level30_" + slot, -1);
        FileBasedPrefs.SetInt("Level31_" + slot, -1);
        FileBasedPrefs.SetInt("CurrentLvlGroup_" + slot, -1);
        FileBasedPrefs.SetString("MissionText_" + slot, string.Empty);
        // Empty is set to 1 here, before LastPlayedLevel, which differs from the order in the
        // other methods. Each key is written on its own, so the order does not change the stored
        // result.
        FileBasedPrefs.SetInt("Empty_" + slot, 1);

        // Seeds a last-played level of 16.
        FileBasedPrefs.SetInt("LastPlayedLevel_" + slot, 16);

        // All five unlock positions hold -1, so LoadGame would rebuild an empty list.
        FileBasedPrefs.SetInt("levelsToBeUnlocked0_" + slot, -1);
        FileBasedPrefs.SetInt("levelsToBeUnlocked1_" + slot, -1);
        FileBasedPrefs.SetInt("levelsToBeUnlocked2_" + slot, -1);
        FileBasedPrefs.SetInt("levelsToBeUnlocked3_" + slot, -1);
        FileBasedPrefs.SetInt("levelsToBeUnlocked4_" + slot, -1);
        // Both volumes are seeded with -10.
        FileBasedPrefs.SetFloat("MusicVolume_" + slot, -10);
        FileBasedPrefs.SetFloat("SoundVolume_" + slot, -10);
        // This clears bindings only at positions that have a device, the same as TestSave.
        for (int i = 0; i < 6; i++)
        {
            if (Settings.metagame.inputDevices[i] != null)
            {
                FileBasedPrefs.SetString("Bindings_" + i + "_" + slot, null);
            }
        }
    }
    /// <summary>
    /// Resets the slot to a fresh-start state and does not read or change metagame.
    /// </summary>
    public static void EraseGame(int slot)
    {
        // Every level's stars are set to -1 rather than deleted, so LoadGame reads -1 for these
        // levels instead of the 0 default.
        FileBasedPrefs.SetInt("Level1_" + slot, -1);
        FileBasedPrefs.SetInt("Level2_" + slot, -1);
        FileBasedPrefs.SetInt("Level3_" + slot, -1);
        FileBasedPrefs.SetInt("Level4_" + slot, -1);
        FileBasedPrefs.SetInt("Level5_" + slot, -1);
        FileBasedPrefs.SetInt("Level6_" + slot, -1);
        FileBasedPrefs.SetInt("Level7_" + slot, -1);
        FileBasedPrefs.SetInt("Level8_" + slot, -1);
        FileBasedPrefs.SetInt("Level9_" + slot, -1);
        FileBasedPrefs.SetInt("Level10_" + slot, -1);
        FileBasedPrefs.SetInt("Level11_" + slot, -1);
        FileBasedPrefs.SetInt("Level12_" + slot, -1);
        FileBasedPrefs.SetInt("Level13_" + slot, -1);
        FileBasedPrefs.SetInt("Level14_" + slot, -1);
        FileBasedPrefs.SetInt("Level15_" + slot, -1);
        FileBasedPrefs.SetInt("Level16_" + slot, -1);
        FileBasedPrefs.SetInt("Level17_" + slot, -1);
        FileBasedPrefs.SetInt("Level18_" + slot, -1);
        FileBasedPrefs.SetInt("Level19_" + slot, -1);
        FileBasedPrefs.SetInt("Level20_" + slot, -1);
        FileBasedPrefs.SetInt("Level21_" + slot, -1);
        FileBasedPrefs.SetInt("Level22_" + slot, -1);
        FileBasedPrefs.SetInt("Level23_" + slot, -1);
        FileBasedPrefs.SetInt("Level24_" + slot, -1);
        FileBasedPrefs.SetInt("Level25_" + slot, -1);
        FileBasedPrefs.SetInt("Level26_" + slot, -1);
        FileBasedPrefs.SetInt("Level27_" + slot, -1);
        FileBasedPrefs.SetInt("Level28_" + slot, -1);
        FileBasedPrefs.SetInt("Level29_" + slot, -1);
        FileBasedPrefs.SetInt("Level30_" + slot, -1);
        FileBasedPrefs.SetInt("Level31_" + slot, -1);
        FileBasedPrefs.SetString("MissionText_" + slot, string.Empty);
        // Last-played level and level group both become -1.
        FileBasedPrefs.SetInt("LastPlayedLevel_" + slot, -1);
        FileBasedPrefs.SetInt("CurrentLvlGroup_" + slot, -1);

        // The unlock list is reset to the single entry 1, so after loading it holds [1].
        FileBasedPrefs.SetInt("levelsToBeUnlocked0_" + slot, 1);
        FileBasedPrefs.SetInt("levelsToBeUnlocked1_" + slot, -1);
        FileBasedPrefs.SetInt("levelsToBeUnlocked2_" + slot, -1);
        FileBasedPrefs.SetInt("levelsToBeUnlocked3_" + slot, -1);
        FileBasedPrefs.SetInt("levelsToBeUnlocked4_" + slot, -1);
        // Both volumes are reset to -10.
        FileBasedPrefs.SetFloat("MusicVolume_" + slot, -10);
        FileBasedPrefs.SetFloat("SoundVolume_" + slot, -10);
        // These six per-action keyboard keys are written only by this method in this class.
        // SaveGame stores bindings under the "Bindings_" keys instead.
        FileBasedPrefs.SetString("Keyboard1_up_" + slot, "up");
        FileBasedPrefs.SetString("Keyboard1_down_" + slot, "down");
        FileBasedPrefs.SetString("Keyboard1_left_" + slot, "left");
        FileBasedPrefs.SetString("Keyboard1_right_" + slot, "right");
        FileBasedPrefs.SetString("Keyboard1_grab_" + slot, "right alt");
        FileBasedPrefs.SetString("Keyboard1_change_" + slot, "right shift");
        // The slot flag becomes 0 here, where SaveGame and the seeding methods write 1.
        FileBasedPrefs.SetInt("Empty_" + slot, 0);

        // Unlike SaveGame and the seeding methods, this clears all six binding keys whether or not
        // a device is present.
        for (int i = 0; i < 6; i++)
        {
            FileBasedPrefs.SetString("Bindings_" + i + "_" + slot, null);
        }
    }
}
