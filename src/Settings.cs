using System;

using UnityEngine;

using System.Diagnostics;

using System.Collections.Generic;

using InControl;

using static InControlBindings;

using System.IO;


using UnityEngine.SceneManagement;

using Debug = UnityEngine.Debug;

 


[System.Serializable]

public static class Settings {

 

    public static MetaGame metagame;

    public static Level level;

    public static GameObject inControlObject;

    public static Keyboard1 keyboard1;

    public static Localization languages;

    public static bool splashShown = false;

    public static bool[] joyPadConnectedAudioPlayed = new bool[6];
 

    public class Localization {

        private static Dictionary<string, int> gb;

        public string language = "english";

        public Dictionary < string, string> englishDictionary = new Dictionary<string,string>();

        public Dictionary<string, string> finnishDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> danishDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> frenchDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> germanDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> greekDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> hungarianDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> italianDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> japaneseDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> koreanaDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> latamDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> norwegianDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> polishDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> portugueseDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> russianDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> schineseDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> spanishDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> swedishDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> tchineseDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> thaiDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> turkishDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> ukrainianDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> vietnameseDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> brazilianDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> bulgarianDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> czechDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> dutchDictionary = new Dictionary<string, string>();

        public Dictionary<string, string> romanianDictionary = new Dictionary<string, string>();

        public List <string> localizations = new List<string>();

 

        public Localization() {

            localizations.Add("english");
            localizations.Add("finnish");

            localizations.Add("danish");

            localizations.Add("french");

            localizations.Add("german");

            localizations.Add("greek");

            localizations.Add("hungarian");

            localizations.Add("italian");

            localizations.Add("japanese");

            localizations.Add("korean");

            localizations.Add("latam");

            localizations.Add("norwegian");

            localizations.Add("polish");

            localizations.Add("portuguese");

            localizations.Add("russian");

            localizations.Add("schinese");

            localizations.Add("spanish");

            localizations.Add("swedish");

            localizations.Add("tchinese");

            localizations.Add("thai");

            localizations.Add("turkish");

            localizations.Add("ukrainian");

            localizations.Add("vietnamese");

            localizations.Add("brazilian");

            localizations.Add("bulgarian");

            localizations.Add("czech");

            localizations.Add("dutch");

            localizations.Add("romanian");

            LoadLanguages();
        }

        public string GetLocString (string lang, string lID) {

            string locString = null;

            switch (lang) {
                case ("english"):
                    if (englishDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }
                
                case ("finnish"):
                    if (finnishDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("danish"):
                    if (danishDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("brazilian"):
                    if (brazilianDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("bulgarian"):
                    if (bulgarianDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("czech"):
                    if (czechDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("dutch"):
                    if (dutchDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("french"):
                    if (frenchDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("german"):
                    if (germanDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("greek"):
                    if (greekDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("hungarian"):
                    if (hungarianDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("italian"):
                    if (italianDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("japanese"):
                    if (japaneseDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("korean"):
                    if (koreanaDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("latam"):
                    if (latamDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("norwegian"):
                    if (norwegianDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("polish"):
                    if (polishDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("portuguese"):
                    if (portugueseDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("russian"):
                    if (russianDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }
                case ("schinese"):
                    if (schineseDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("spanish"):
                    if (spanishDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("swedish"):
                    if (swedishDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("tchinese"):
                    if (tchineseDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("thai"):
                    if (thaiDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("turkish"):
                    if (turkishDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("vietnamese"):
                    if (vietnameseDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }
                
                    case ("ukrainian"):
                    if (ukrainianDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }

                case ("romanian"):
                    if (romanianDictionary.TryGetValue(lID, out locString)) {
                        return locString;
                    }
                    else {
                        return null;
                    }
            }

            return null;
        }

        public void LoadLanguages() {
            string path = "Languages/english";
            TextReader reader = new StringReader(Resources.Load<TextAsset>(path).text);
            bool keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);
                    
                    englishDictionary.Add(id, lString);
                }
            }
            path = "Languages/finnish";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    finnishDictionary.Add(id, lString);
                }
            }
            path = "Languages/danish";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    danishDictionary.Add(id, lString);
                }
            }
            path = "Languages/brazilian";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    brazilianDictionary.Add(id, lString);
                }
            }

            path = "Languages/bulgarian";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    bulgarianDictionary.Add(id, lString);
                }
            }

            path = "Languages/czech";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    czechDictionary.Add(id, lString);
                }
            }

            path = "Languages/dutch";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    dutchDictionary.Add(id, lString);
                }
            }

            path = "Languages/french";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    frenchDictionary.Add(id, lString);
                }
            }

            path = "Languages/german";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    germanDictionary.Add(id, lString);
                }
            }

            path = "Languages/greek";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    greekDictionary.Add(id, lString);
                }
            }

            path = "Languages/hungarian";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    hungarianDictionary.Add(id, lString);
                }
            }

            path = "Languages/italian";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    italianDictionary.Add(id, lString);
                }
            }

            path = "Languages/japanese";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    japaneseDictionary.Add(id, lString);
                }
            }

            path = "Languages/koreana";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    koreanaDictionary.Add(id, lString);
                }
            }

            path = "Languages/latam";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    latamDictionary.Add(id, lString);
                }
            }

            path = "Languages/norwegian";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    norwegianDictionary.Add(id, lString);
                }
            }

            path = "Languages/polish";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    polishDictionary.Add(id, lString);
                }
            }

            path = "Languages/portuguese";
            reader = new StringReader(Resources.Load<TextAsset>(path).text);
            keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    portugueseDictionary.Add(id, lString);
                }
            }

            path = "Languages/russian";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    russianDictionary.Add(id, lString);
                }
            }

            path = "Languages/schinese";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    schineseDictionary.Add(id, lString);
                }
            }

            path = "Languages/spanish";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    spanishDictionary.Add(id, lString);
                }
            }

            path = "Languages/swedish";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    swedishDictionary.Add(id, lString);
                }
            }

            path = "Languages/tchinese";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    tchineseDictionary.Add(id, lString);
                }
            }
            path = "Languages/thai";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    thaiDictionary.Add(id, lString);
                }
            }
            path = "Languages/turkish";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    turkishDictionary.Add(id, lString);
                }
            }
            path = "Languages/ukrainian";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    ukrainianDictionary.Add(id, lString);
                }
            }
            path = "Languages/vietnamese";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    vietnameseDictionary.Add(id, lString);
                }
            }
            path = "Languages/romanian";
             reader = new StringReader(Resources.Load<TextAsset>(path).text);
             keepReading = true;
            while (keepReading) {
                // Read and parse the line.
                string line;
                if ((line = reader.ReadLine()) == null) {
                    keepReading = false;
                }

                else {
                    string data = line;
                    int length = data.Length;
                    string id = data.Substring(0, 4);
                    string lString = data.Substring(4, length - 4);

                    romanianDictionary.Add(id, lString);
                }
            }
        }
    }

    public class MetaGame {

        public int singlePlayer;

        public int saveSlot;

        public bool drawPathDebuggingInfo;

        public AudioSource musicSource;

        public bool useSecondsInOrders;

        // For achievements:

        public bool throwUsed;
        public bool boxUsed;
        public bool screamUsed;
        public bool kidDroppedFromPlane;

        public bool wellDoneJunior;
        public bool frequentFliers;
        public bool aViewFromTheTop;
        public bool cabinCrew1stClass;
        public bool chickenWingsOfGold;
        public bool redStar;
        public bool turboPropTeamwork;
        public bool whereNoManHasServedBefore;
        public bool germanicEfficiency;
        public bool everyoneIsASuper;
        public bool bonVoyage;
        public bool eliteCrew;
        public bool carpetTrashing;
        public bool snakeCharmer;
        public bool planeWrong;
        public bool ironNanny;
        public bool buckleUp;
        public bool debugButtonsOn;
        public bool useDebugAudioTuneOn;
        public bool printLogOnScreen;

        public float howMuchPassengersAffectToPlayerHappiness = 0.5f;

        public string [] charactersSelected = new string[4];

        public int playWithNplayerStats = -1;

        public int[] playerSlots = new int[4];

        public InputDevice [] inputDevices = new InputDevice[6];

        public ControlSet[] controlSets = new ControlSet[6];

        public Sprite[] buttonSprites = new Sprite[12];

        public string testSaveString = "jeejee";

        public float brightness = 1.05f;
        public float planeAscentHeight = 30;

        // Progress saving starts

        public int lastPlayedLevel = -1;

        // End in progress saving
        public List<int> levelsToBeUnlocked = new List<int>();

        public string missionText = "";
        public float globeDistanceFromCamera = 300;
        public bool driveCameraToGlobe = true;
        public float airportTagHeight = 700;

        public int[] starsCollected = new int[31];

        public float musicVolume = 0.35f;
        public float soundVolume = 0.5f;
        public float passengerWalkingAnimationMultiplier = 20;
        public List<int> shownTutorials = new List<int>() {  };
        public float undeadShriekDistance = 8;
        public int undeadShriekCooldown = 180;
        public int ufoAbilityChargeLimit = 4000;
        public float ufoAbilityTimeBonus = 12;
        public float choppingSpeed = 0.01f;

        public float hatchCloseTime = 6;

        public float orderBarHeightScaling = 18;

        public int currentLevelGroup = -1;

        // Level groups used for unlocking levels
        public int[] lvlGroups = new int[] { -1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1, 0, 0, 0, -1,-1,-1, 1, 1, 1,-1,-1, 2, 2, 2, -1,-1,-1,-1,-1 };

        public int[] lvlToUnlockAfterGroup = new int[] { 15, 21, 26 };

        public int[] lvlGroupStarLimits = new int[] { 5, 5, 5,  -1,-1,-1,-1,-1,-1,-1 };

        public int[] lvlGroupBeforeLvl = new int[] { 11, 17, 22,   -1,-1,-1,-1,-1,-1,-1, };

        public MetaGame () {

            // Test setup:

            charactersSelected[0] = "Player_Autohostess";
            charactersSelected[1] = "Player_Reptilian";
            charactersSelected[2] = "Player_Lothar";
            charactersSelected[3] = "Player_Undead";
 

            playerSlots[0] = 0;
            playerSlots[1] = 1;
            playerSlots[2] = -1;
            playerSlots[3] = -1;
        }
    }

    public class Level {

        public Control control;

        public float resurrectionTime = 5;

        public float maxSprintPower = 3000;
        public float worldRotationSpeed = 0.02f;
        public Vector3 flightPathEarthRotation = new Vector3 (340.2420f, -810.148f, 133.12200f);

        public List<int> nextLevels = new List<int> ();
        public List<int> showTutorials = new List<int>() { };

        public string cine = "";
        public string loadingScreen = "";

        // Do not edit these manully from the editor / Level settings which are for the "meta" game:

        public float timeLeft = 9000;

        public string planePrefabName = "Plane1";
        public string levelPrefabName = "Level_1_1_Objects";
        public string airPortPrefabName = "";

        public bool exponential = true;

        public float newOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;
        public float newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;
        public float newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;

        public float vomitTimeMultiplierPerPlayerAfterOne = 1;

        public float starScoreMultiplierPerPlayerAfterOne = 1.3f;
        public float starScoreMultiplierWithOnePlayer = 1.3f;
        public float twoPlayerBump = 0.15f;

      
        public float scoreMultiplier = 1.0f;

        // Other stuff:

        public int orderCount;

        // Announcements:

        public string startAnnouncement;
        public string endAnnouncement;

        //Music:

        public string slowMusic = "";
        public string fastMusic = "";
        public string fastestMusic = "";

        // Misc:

        public float musicLevel = 0.45f;

        // Personalities:

        public float kidBadBehaviourChance = 0.5f;
        public float kidTargetMachinesChance = 0.5f;
        public float foodRejectionRate = 0;

        // Passenger stuff:
        public int passengerCount = 10;
        public float customerHappyLimit = 0.5f;
        public Vector2 passengerEatTime = new Vector2 (9, 15);
        public List <Passenger.PassengerType> specialPassengers = new List<Passenger.PassengerType>();
        public Dictionary <string, float> passengerAmounts = new Dictionary<string, float>() { { "fishMaker", 1 }, { "potatoMaker", 1 } };
        public Vector2 passengerTurbulenceRecoveryTime = new Vector2(4, 6);
        public float basePassengerSpeed = 2;
        public Vector2 walkingTriggerTime = new Vector2(300, 700);
        public Vector2 specialPassengerTriggerTime = new Vector2(1200, 2000);
        public Vector2 waitTimeInSecondsBeforeWalkingBack = new Vector2(0, 0);
        public int maxNumberOfNotSeatedPassengers = 1;
        public int maxNauseaTimes = 6;
        // Random rotation for luggage:
        public Vector2 luggageRotationVariation = new Vector2 (-10, 10);
        public bool useLuggage = true;

        // Order stuff:
        public Vector2 timeBetweenOrdersMinMax = new Vector2(960, 1200);
        public Vector2 timeBetweenLargeOrdersMinMax = new Vector2(90000, 90000);
        public Vector2 timeBetweenParaOrdersMinMax = new Vector2(90000, 90000);
        public int largeOrderStartTime = 700;
        public int paraOrderStartTime = 700;
        public Order[] smallOrders;
        public Order[] largeOrders;            
        public Order[] paraOrders;
        public int[] maxAmountOfOrders = new int[] { 0, 5, 5, 5, 7 };
        public float orderTimeMultiplier = 1.65f;

        // Turbulence stuff:
        public Vector2 turbulenceInterval = new Vector2(20000, 20000);
        public Vector2 turbulenceAlarmTime = new Vector2(480, 480);
        public float turbulenceAlarmTimeMultiplierInSinglerPlayer = 1.3f;
        public int turbulenceAlarmIntenseAlarmLimit = 180;
        public float playerTurbulenceRecoveryTimeInSeconds = 11;
        public bool useGarleriaTurbulence = true;
        public int planeTrembleTime = 275;
        public float turbulenceAlarmVolume = 0.5f;
        

        // Burger stuff:
        public float grillSpeed = 0.01f;
        public float grillFoodReadyLimit = 5.8f;
        public float grillFoodRuinedLimit = 12.5f;
        public float grillFoodMeterTotalLimit = 14;

        // Snake stuff:
        public Vector2 snakeFrequency = new Vector2(45, 70);
        public float stunnedBySnakeTime = 6;
        public List<Snake> snakes = new List<Snake>();
        // Pizza stuff:
        public float ovenSpeed = 0.004f;
        public float chainOrderSucceeded = 0.3f;
        public float chainOrderFailed = -0.3f;
        public float orderNotDeliveredDeduction = -0.2f;
        public float passengerDown = -0.35f;
        public float wrongOrderDeduction = -0.4f;
        public float orderDelivered = 0.2f;
        public float happinessGunShotAt = 0.25f;
        public float orderNotCleanedUpDeduction = -0.15f;
        public float trashCleaned = 0f;
        public float trashAtTheEndReduction = -0.15f;
        public float customerSatisfactionMeterMultiplier = 12f;

        // Level ends stuff:
        public float[] starLimits = { 2.9f, 3.7f, 4.5f };

        // NEW STUFF
        public float defaultDispensingTime = 120f;
        public float vomitBagDispensingTime = 60f;
        public float defaultShakeDispensingTime = 100f;
        public float startAnimPoint = 0.4f;
        public float ingredientDispenserDisabledTime = 0.5f;
        public float vomitNauseaDistance = 6;

        // Making passengers empty their food when plane is tilting:
        public Vector2 nauseaEventInterval = new Vector2(0, 0);
        public Vector2 nauseaMinMaxAfterTurbulence = new Vector2(0, 0);
        public float cloudSpeed = -2.5f;

        public Dictionary<string, float> tiltingEvents = new Dictionary<string, float>();

        public string levelEndBackground = "";

        // Parameters used in statistics:
        public bool hoarderMet;
        public bool trashDroppedFromHatch;
        public bool noTrashAtTheEnd;
        public bool noUnhappyCustomers;
        public int snakeProblems;
        public bool noSnakeAlarms;
        public bool trashCanUsed;
        public bool allTrashDropped;
        public bool barfShakeServed;
        public bool kidBehavedBadly;
        public bool somebobyDownInTurbulence;       

        public Level (int lvl) {

            // This is the sub method used to create parameters for each level: You can create your own settings for your level, write the "story" for it etc. in here...

            if (Settings.metagame == null) {
                Settings.metagame = new MetaGame ();
            }

            Settings.metagame.currentLevelGroup = Settings.metagame.lvlGroups [lvl];                   

            switch (lvl) {

                case 1:

                    showTutorials.Add (2);
                    showTutorials.Add (3);
                    smallOrders = new Order [2];
                    smallOrders[0] = new Coffee();
                    smallOrders[1] = new IceCream();
                    largeOrders = new Order[2];
                    largeOrders[0] = new Coffee();
                    largeOrders[1] = new IceCream();
                    timeLeft = 7200;
                    turbulenceInterval = new Vector2(11100, 111100);
                    timeBetweenOrdersMinMax = new Vector2(2300, 2500);
                    timeBetweenLargeOrdersMinMax = new Vector2(2800, 3100);             
                    levelPrefabName = "Level_1_2_Objects";

                    planePrefabName = "Plane_chicken";

                    levelEndBackground = "NewYork";
                    startAnnouncement = "TakeOffAnnouncement_NewYork";
                    endAnnouncement = "LandingAnnouncement_NewYork";
                    nextLevels.Add (2);
                    scoreMultiplier = 2.5f;
                    orderTimeMultiplier = 1.5f;

                    loadingScreen = "loadingscreen1_NY";
                    passengerCount = 10;

                    worldRotationSpeed = 0.01f;
                    flightPathEarthRotation = new Vector3 (-46.956f, -102.137f, -215.001f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.76f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.76f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.76f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.3f;

                    twoPlayerBump = 0.14f;
                    break;

                case 2:

                    showTutorials.Add (4);                    
                    smallOrders = new Order[2];
                    smallOrders[0] = new Fries ();
                    smallOrders[1] = new Potato();
                    largeOrders = new Order[2];
                    largeOrders[0] = new Fries();
                    largeOrders[1] = new Potato();
                    timeLeft = 7200;
                    turbulenceInterval = new Vector2(11100, 111100);
                    timeBetweenOrdersMinMax = new Vector2(2300, 2500);
                    timeBetweenLargeOrdersMinMax = new Vector2(2500, 2700);
                    levelPrefabName = "Level_1_4_Objects";
                    planePrefabName = "Plane_chicken";

                    tiltingEvents = new Dictionary<string, float>() { { "up", 20 }, { "down", 20 }};

                    levelEndBackground = "Wellington";
                    startAnnouncement = "TakeOffAnnouncement_Wellington";
                    endAnnouncement = "LandingAnnouncement_Wellington";
                    nextLevels.Add (3);
                    scoreMultiplier = 2.5f;
                    orderTimeMultiplier = 1.5f;
                    loadingScreen = "loadingscreen2_paris";
                    passengerCount = 9;

                    worldRotationSpeed = 0.0066f;
                    flightPathEarthRotation = new Vector3 (-60.893f, -163.351f, -213.438f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.3f;

                    twoPlayerBump = 0.14f;

                    break;

                case 3:

                    showTutorials.Add (5); 
                    smallOrders = new Order[5];
                    smallOrders[0] = new CoffeeAndJuice();
                    smallOrders[1] = new IceCreamAndCoffee();
                    smallOrders[2] = new JuiceAndIceCream();
                    smallOrders[3] = new JuiceAndJuice();
                    smallOrders[4] = new Juice();
                    largeOrders = new Order[3];
                    largeOrders[0] = new IceCreamAndIceCreamAndIceCream();
                    largeOrders[1] = new JuiceAndJuiceAndCoffee();
                    largeOrders[2] = new IceCreamAndIceCream();
                    timeLeft = 7200;
                    turbulenceInterval = new Vector2(11100, 111100);
                    timeBetweenOrdersMinMax = new Vector2(1800, 2000);
                    timeBetweenLargeOrdersMinMax = new Vector2(2500, 3000);
                    levelPrefabName = "Level_1_5_Objects";
                    planePrefabName = "Plane_chicken";

                    tiltingEvents = new Dictionary<string, float>() { { "left", 25 }, { "right", 25 }};
                    levelEndBackground = "Capetown";
                    startAnnouncement = "TakeOffAnnouncement_Capetown";
                    endAnnouncement = "LandingAnnouncement_Capetown"; 
                    scoreMultiplier = 2.55f;
                    orderTimeMultiplier = 1.5f;
                    nextLevels.Add (4);
                    loadingScreen = "loadingscreen3_riyadh";

                    worldRotationSpeed = 0.0065f;
                    flightPathEarthRotation = new Vector3 (46.147f, -182.013f, -430.634f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.79f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.79f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.79f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.25f;

                    twoPlayerBump = 0.14f;

                    break;

                case 4:

                    showTutorials.Add (6);
                    showTutorials.Add(7);
                    passengerCount = 9;
                    largeOrders = new Order[2];
                    largeOrders[0] = new Fries();
                    largeOrders[1] = new Potato();
                    smallOrders = new Order[3];
                    smallOrders[0] = new CoffeeAndJuice();
                    smallOrders[1] = new Juice();
                    smallOrders[2] = new Coffee();

                    timeLeft = 9000;
                    turbulenceInterval = new Vector2(11100, 111100);
                    timeBetweenOrdersMinMax = new Vector2(2700, 3100);
                    timeBetweenLargeOrdersMinMax = new Vector2(1600, 1800);
                    specialPassengers.Add(Passenger.PassengerType.kid);
                    levelPrefabName = "Level_1_7_Objects";
                    planePrefabName = "Plane_chicken";

                    levelEndBackground = "Capetown";
                    startAnnouncement = "TakeOffAnnouncement_Capetown";
                    endAnnouncement = "LandingAnnouncement_Capetown";
                    nextLevels.Add (5);

                    largeOrderStartTime = 100;

                    orderTimeMultiplier = 1.5f;
                    scoreMultiplier = 1.9f;
                    loadingScreen = "loadingscreen4_helsinki";

                    worldRotationSpeed = 0.0039f;
                    flightPathEarthRotation = new Vector3 (54.17f, -168.226f, -369.24f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.77f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.77f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.77f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.3f;

                    twoPlayerBump = 0.16f;
                    
                    break;

                case 5:

                    if (!Settings.metagame.shownTutorials.Contains(7)) {
                        Settings.metagame.shownTutorials.Add(7);                                                                        
                    }
                    smallOrders = new Order[4];
                    smallOrders[0] = new Juice();
                    smallOrders[1] = new Potato();
                    smallOrders[2] = new Coffee();
                    smallOrders[3] = new Fries();
                    largeOrders = new Order[4];
                    largeOrders[0] = new CoffeeAndJuice();
                    largeOrders[1] = new JuiceAndJuice();
                    largeOrders[2] = new JuiceAndPotato();
                    largeOrders[3] = new JuiceAndFries();
                    timeLeft = 9000;

                    timeBetweenOrdersMinMax = new Vector2(2400, 3000);
                    timeBetweenLargeOrdersMinMax = new Vector2(1650, 1850);
                    levelPrefabName = "Level_1_3_Objects";
                    planePrefabName = "Plane_chicken";

                    tiltingEvents = new Dictionary<string, float>() { { "left", 8 }, { "right", 8 }};

                    levelEndBackground = "Tokyo";
                    startAnnouncement = "TakeOffAnnouncement_Tokyo";
                    endAnnouncement = "LandingAnnouncement_Tokyo";
                    nextLevels.Add (6);

                    orderTimeMultiplier = 1.7f;
                    largeOrderStartTime = 700;
                    scoreMultiplier = 2.55f;
                    loadingScreen = "loadingscreen5_nuuk";

                    worldRotationSpeed = 0.0065f;
                    flightPathEarthRotation = new Vector3(22.356f, -231.113f, -408.039f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.9f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.9f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.9f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.3f;
                    twoPlayerBump = 0.14f;

                    break;

                case 6:

                    showTutorials.Add(1);
                    showTutorials.Add (8);
                    smallOrders = new Order[3];
                    smallOrders[0] = new Juice();
                    smallOrders[1] = new IceCream();
                    smallOrders[2] = new Coffee();
                    largeOrders = new Order[4];
                    largeOrders[0] = new JuiceAndPotato();
                    largeOrders[1] = new JuiceAndFries();
                    largeOrders[2] = new CoffeeAndJuice();
                    largeOrders[3] = new IceCreamAndIceCream();
                    timeLeft = 10800;

                    turbulenceInterval = new Vector2(2450, 3450);
                    timeBetweenOrdersMinMax = new Vector2(1350, 1750);
                    timeBetweenLargeOrdersMinMax = new Vector2(1750, 2150);
                    levelPrefabName = "Level_1_1_Objects";
                    planePrefabName = "Plane_chicken";

                    levelEndBackground = "Moscow";
                    startAnnouncement = "TakeOffAnnouncement_Moscow";
                    endAnnouncement = "LandingAnnouncement_Moscow";
                    nextLevels.Add (7);
                    scoreMultiplier = 1.52f;
                    orderTimeMultiplier = 1.22f;
                    timeLeft = 12600f;
                    cine = "Cinematic1";
                    loadingScreen = "loadingscreen6_LA";

                    worldRotationSpeed = 0.0025f;
                    flightPathEarthRotation = new Vector3(-59.14f, -338.638f, 30.004f);

                    newOrdersTimeMultiplierPerPlayerAfterOne= 0.77f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne= 0.77f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne= 0.77f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.42f;

                    twoPlayerBump = 0.16f;
                
                    break;

                case 7:

                    showTutorials.Add (9);
                    smallOrders = new Order[6];
                    smallOrders[0] = new RedShake();
                    smallOrders[1] = new PurpleShake();
                    smallOrders[2] = new OrangeShake();
                    smallOrders[3] = new YellowShake();
                    smallOrders[4] = new GreenShake();
                    smallOrders[5] = new BlueShake();

                    passengerCount = 10;
               
                    timeBetweenOrdersMinMax = new Vector2(650, 1050);
                    levelPrefabName = "Level_3_1_Objects";
                    planePrefabName = "Plane_dhull";
                    turbulenceInterval = new Vector2(3300, 4300);
                    levelEndBackground = "Sydney";
                    startAnnouncement = "TakeOffAnnouncement_Sydney";
                    endAnnouncement = "LandingAnnouncement_Sydney";
                    scoreMultiplier = 1.52f;
                    timeLeft = 12600f;
                    nextLevels.Add (8);
                    loadingScreen = "loadingscrn7_anchorage";

                    worldRotationSpeed = 0.005f;
                    flightPathEarthRotation = new Vector3(-37.323f, -397.733f, 68.853f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.79f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.79f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.79f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.32f;

                    twoPlayerBump = 0.19f;

                    break;

                case 8:

                    if (!Settings.metagame.shownTutorials.Contains(9)) {
                        Settings.metagame.shownTutorials.Add(9);
                    }
                    smallOrders = new Order[6];
                    smallOrders[0] = new RedShake();
                    smallOrders[1] = new PurpleShake();
                    smallOrders[2] = new OrangeShake();
                    smallOrders[3] = new YellowShake();
                    smallOrders[4] = new GreenShake();
                    smallOrders[5] = new BlueShake();
                    largeOrders = new Order[2];
                    largeOrders[0] = new Fries();
                    largeOrders[1] = new Potato();

                    timeLeft = 10800;
                    passengerCount = 12;
                    timeBetweenOrdersMinMax = new Vector2(2300, 2730);
                    timeBetweenLargeOrdersMinMax = new Vector2(3400, 3630);
                    levelPrefabName = "Level_3_8_Objects";
                    planePrefabName = "Plane_dhull";
                    levelEndBackground = "Sydney";
                    startAnnouncement = "TakeOffAnnouncement_Sydney";
                    endAnnouncement = "LandingAnnouncement_Sydney";

                    tiltingEvents = new Dictionary<string, float>() { { "down", 18 }, { "up", 18 }};

                    largeOrderStartTime = 600;
                    scoreMultiplier = 1.58f;
                    timeLeft = 12600;
                    nextLevels.Add(9);
                    loadingScreen = "loadingscrn8_vladivostok";

                    worldRotationSpeed = 0.0025f;
                    flightPathEarthRotation = new Vector3(49.184f, -463.336f, 18.092f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.32f;
                    twoPlayerBump = 0.26f;

                    break;

                case 9:

                    showTutorials.Add (10);
                    smallOrders = new Order[8];
                    smallOrders[0] = new RedShake();
                    smallOrders[1] = new OrangeShake();
                    smallOrders[2] = new GreenShake();
                    smallOrders[3] = new YellowShake();
                    smallOrders[4] = new PurpleShake();
                    smallOrders[5] = new Coffee();
                    smallOrders[6] = new Juice();
                    smallOrders[7] = new BlueShake();
                    largeOrders = new Order[2];
                    largeOrders[0] = new RedShakeAndWater();
                    largeOrders[1] = new BlueShakeAndCoffee();


                    timeLeft = 10800;
                    passengerCount = 12;

                    timeBetweenOrdersMinMax = new Vector2(2150, 2650);
                    timeBetweenLargeOrdersMinMax = new Vector2(2650, 3750);
                    levelPrefabName = "Level_3_9_Objects";
                    planePrefabName = "Plane_dhull";
                    levelEndBackground = "Sydney";
                    startAnnouncement = "TakeOffAnnouncement_Sydney";
                    endAnnouncement = "LandingAnnouncement_Sydney";
                    scoreMultiplier = 1.45f;
                    timeLeft = 12600f;
                    nextLevels.Add (10);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.8f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.8f;

                    loadingScreen = "loadingscrn9_moscow";

                    worldRotationSpeed = 0.003f;
                    flightPathEarthRotation = new Vector3(-54.217f, -248.649f, 241.973f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.77f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.77f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.77f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.2f;
                    twoPlayerBump = 0.16f;

                    starLimits = new float[] { 2.65f, 3.5f, 4.5f };

                    break;

                case 10:

                    showTutorials.Add (11);
                    paraOrders = new Order [1];
                    paraOrders [0] = new Paradrop ();
                    timeLeft = 9000;

                    passengerCount = 12;

                    timeBetweenParaOrdersMinMax = new Vector2(800, 1500);
                    paraOrderStartTime = 140;

                    levelPrefabName = "Level_3_7_Objects";
                    planePrefabName = "Plane_dhull";
                    levelEndBackground = "Sydney";
                    startAnnouncement = "TakeOffAnnouncement_Sydney";
                    endAnnouncement = "LandingAnnouncement_Sydney";
                    useLuggage = true;

                    tiltingEvents = new Dictionary<string, float>() { { "left", 15 }, { "right", 15 }};

                    scoreMultiplier = 5.2f;
                    nextLevels.Add (11);

                    loadingScreen = "loadingscrn10_kazakhstan";

                    worldRotationSpeed = 0.0055f;
                    flightPathEarthRotation = new Vector3(-66.006f, -355.322f, 324.512f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.9f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.9f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.9f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.35f;

                    twoPlayerBump = 0.16f;

                    break;

                case 11:

                    if (!Settings.metagame.shownTutorials.Contains(12)) {
                        Settings.metagame.shownTutorials.Add(12);
                    }

                    smallOrders = new Order[3];
                    smallOrders[0] = new Juice();
                    smallOrders[1] = new IceCream();
                    smallOrders[2] = new Coffee();

                    paraOrders = new Order[1];
                    paraOrders[0] = new Paradrop();

                    passengerCount = 11;

                    timeBetweenOrdersMinMax = new Vector2(950, 1150);
                    timeBetweenParaOrdersMinMax = new Vector2(1950, 2750);
                    levelPrefabName = "Level_3_3_Objects";
                    planePrefabName = "Plane_dhull";
                    levelEndBackground = "Sydney";
                    startAnnouncement = "TakeOffAnnouncement_Sydney";
                    endAnnouncement = "LandingAnnouncement_Sydney";    
                    specialPassengers.Add(Passenger.PassengerType.kid);                               
                    scoreMultiplier = 1.05f;
                    paraOrderStartTime = 500;
                    timeLeft = 12600;
                    nextLevels.Add(12);
                    nextLevels.Add(13);
                    nextLevels.Add(14);

                    loadingScreen = "loadingscrn11_kolkata";

                    worldRotationSpeed = 0.0055f;
                    flightPathEarthRotation = new Vector3(-25.162f, -272.624f, 225.168f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.76f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.76f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.76f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.12f;
                    twoPlayerBump = 0.17f;
                    starLimits = new float[] { 2.65f, 3.5f, 4.5f };
                    break;

                case 12:

                    showTutorials.Add (12);
                    showTutorials.Add (13);
                    smallOrders = new Order[8];
                    smallOrders[0] = new RedShake();
                    smallOrders[1] = new PurpleShake();
                    smallOrders[2] = new GreenShake();
                    smallOrders[3] = new RedShakeUmbrella();
                    smallOrders[4] = new YellowShakeCherry();
                    smallOrders[5] = new PurpleShakeUmbrella();
                    smallOrders[6] = new GreenShakeUmbrella();
                    smallOrders[7] = new OrangeShakeUmbrella();
                    paraOrders = new Order[1];
                    paraOrders[0] = new Paradrop();
                    largeOrders = new Order[3];
                    largeOrders[0] = new YellowShakeYellowShake();
                    largeOrders[1] = new RedShakeBlueShake();
                    largeOrders[2] = new RedShakeYellowShake();


                    timeLeft = 10800;
                    passengerCount = 10;
                    timeBetweenOrdersMinMax = new Vector2(2550, 3100);
                    timeBetweenParaOrdersMinMax = new Vector2(3600, 4100);
                    timeBetweenLargeOrdersMinMax = new Vector2(4900, 5500);

                    largeOrderStartTime = 1500;
                    paraOrderStartTime = 640;
                    levelPrefabName = "Level_3_4_Objects";
                    planePrefabName = "Plane_dhull";
                    levelEndBackground = "Sydney";
                    startAnnouncement = "TakeOffAnnouncement_Sydney";
                    endAnnouncement = "LandingAnnouncement_Sydney";
                    scoreMultiplier = 1.3f;
                    timeLeft = 12600;
                    nauseaEventInterval = new Vector2(1850, 2800);

                    loadingScreen = "loadingscrn12_changi";

                    worldRotationSpeed = 0.009f;
                    flightPathEarthRotation = new Vector3(-28.077f, -306.685f, 221.284f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.77f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.77f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.77f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.3f;

                    twoPlayerBump = 0.14f;

                    break;

                case 13:

                    if (!Settings.metagame.shownTutorials.Contains(13)) {
                        Settings.metagame.shownTutorials.Add(13);
                    }

                    paraOrders = new Order[1];
                    paraOrders[0] = new Paradrop();
                    smallOrders = new Order[3];
                    smallOrders[0] = new Juice();
                    smallOrders[1] = new IceCream();
                    smallOrders[2] = new Coffee();

                    largeOrders = new Order[6];
                    largeOrders[0] = new YellowShakeYellowShake();
                    largeOrders[1] = new RedShakeBlueShake();
                    largeOrders[2] = new RedShakeYellowShake();
                    largeOrders[3] = new BlueShakeFoam();
                    largeOrders[4] = new YellowShakeCherry();
                    largeOrders[5] = new PurpleShakeUmbrella();

                    timeLeft = 10800;
                    timeBetweenOrdersMinMax = new Vector2(1860, 2100);
                    timeBetweenLargeOrdersMinMax = new Vector2(2450, 2850);
                    timeBetweenParaOrdersMinMax = new Vector2(3100, 3900);
                    largeOrderStartTime = 300;
                    paraOrderStartTime = 1000;
                    passengerCount = 7;

                    levelPrefabName = "Level_3_6_Objects";
                    planePrefabName = "Plane_dhull";
                    levelEndBackground = "Sydney";
                    startAnnouncement = "TakeOffAnnouncement_Sydney";
                    endAnnouncement = "LandingAnnouncement_Sydney";   
                    
                    specialPassengers.Add(Passenger.PassengerType.kid);
                
                    scoreMultiplier = 1.45f;
                    timeLeft = 12600;

                    loadingScreen = "loadingscrn13_pyongyang";

                    largeOrderStartTime = 300;
                    worldRotationSpeed = 0.006f;
                    flightPathEarthRotation = new Vector3(-29.907f, -331.351f, 290.076f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.58f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.58f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.58f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.4f;
                    twoPlayerBump = 0.16f;

                    break;

                case 14:

                    if (!Settings.metagame.shownTutorials.Contains(13)) {
                        Settings.metagame.shownTutorials.Add(13);
                    }

                    smallOrders = new Order[9];
                    smallOrders[0] = new RedShake();
                    smallOrders[1] = new PurpleShake();
                    smallOrders[2] = new GreenShake();
                    smallOrders[3] = new RedShakeUmbrella();
                    smallOrders[4] = new YellowShakeCherry();
                    smallOrders[5] = new PurpleShakeUmbrella();
                    smallOrders[6] = new OrangeShakeUmbrella();
                    smallOrders[7] = new Juice();
                    smallOrders[8] = new Coffee();
                    largeOrders = new Order[3];
                    largeOrders[0] = new JuiceAndPotato();
                    largeOrders[1] = new JuiceAndFries();
                    largeOrders[2] = new CoffeeAndJuice();

                    timeLeft = 10800;
                    passengerCount = 13;
                    timeBetweenOrdersMinMax = new Vector2(2000, 2400);
                    timeBetweenLargeOrdersMinMax = new Vector2(2800, 3700);
                    levelPrefabName = "Level_3_2_Objects";
                    planePrefabName = "Plane_dhull";
                    levelEndBackground = "Sydney";
                    startAnnouncement = "TakeOffAnnouncement_Sydney";
                    endAnnouncement = "LandingAnnouncement_Sydney";

                    loadingScreen = "loadingscrn14_tokyo";

                    scoreMultiplier = 1.42f;
                    timeLeft = 12600f;
                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.8f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.8f;

                    worldRotationSpeed = 0.006f;
                    flightPathEarthRotation = new Vector3(-21.828f, -326.333f, 293.508f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.3f;

                    twoPlayerBump = 0.14f;

                    break;

                case 15:

                    showTutorials.Add (14);
                    Settings.metagame.shownTutorials.Add(13);
                    smallOrders = new Order[2];
                    smallOrders[0] = new Coffee();
                    smallOrders[1] = new IceCream();
                    largeOrders = new Order[3];
                    largeOrders[0] = new SkewerMeat();
                    largeOrders[1] = new SkewerMeat();
                    largeOrders[2] = new SkewerMeatMeat();

                    timeLeft = 9000;
                    timeBetweenOrdersMinMax = new Vector2(1400, 1900);
                    timeBetweenLargeOrdersMinMax = new Vector2(1300, 1600);
                    largeOrderStartTime = 500;

                    tiltingEvents = new Dictionary<string, float>() { { "down", 18 }, { "up", 18 }};                    
                    
                    levelPrefabName = "Level_2_6_Objects";
                    planePrefabName = "plane_PAA";
                    levelEndBackground = "Riyadh";
                    startAnnouncement = "TakeOffAnnouncement_Riyadh";
                    endAnnouncement = "LandingAnnouncement_Riyadh";

                    loadingScreen = "loadingscrn15_sidney";

                    scoreMultiplier=1.45f;
                    nextLevels.Add (16);

                    worldRotationSpeed = 0.006f;
                    flightPathEarthRotation = new Vector3(-28.077f, -306.685f, 221.284f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne= 1.25f;

                    twoPlayerBump = 0.16f;

                    slowMusic = "Music/HawaiTiki1_mastered";
                    fastMusic = "Music/HawaiTiki2_mastered";
                    fastestMusic = "Music/HawaiTiki3_mastered";

                break;

                case 16:

                    if (!Settings.metagame.shownTutorials.Contains(14)) {
                        Settings.metagame.shownTutorials.Add(14);
                    }

                    smallOrders = new Order[4];
                    smallOrders[0] = new CoffeeAndJuice();
                    smallOrders[1] = new Juice();
                    smallOrders[2] = new Coffee();
                    smallOrders[3] = new JuiceAndJuice();
                    largeOrders = new Order[5];
                    largeOrders[0] = new SkewerMeat();
                    largeOrders[1] = new SkewerPineapple();
                    largeOrders[2] = new SkewerMeatPineapple();
                    largeOrders[3] = new SkewerPineapplePineapple();
                    largeOrders[4] = new SkewerMeatMeat();

                    timeLeft = 12600;
                    timeBetweenOrdersMinMax = new Vector2(992, 1304);
                    turbulenceInterval = new Vector2(2450, 2950);
                    timeBetweenLargeOrdersMinMax = new Vector2(1900, 2624);
                    levelPrefabName = "Level_2_2_Objects";
                    planePrefabName = "plane_PAA";

                    loadingScreen = "loadingscrn16_wellington";

                    scoreMultiplier = 1.45f;
                    nextLevels.Add(17);

                    tiltingEvents = new Dictionary<string, float>() { { "down", 12 }, { "up", 12 }};

                    worldRotationSpeed = 0.003f;
                    flightPathEarthRotation = new Vector3(-18.130f, -339.377f, 210.611f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.76f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.76f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.76f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.27f;

                    twoPlayerBump = 0.18f;

                    slowMusic = "Music/HawaiTiki1_mastered";
                    fastMusic = "Music/HawaiTiki2_mastered";
                    fastestMusic = "Music/HawaiTiki3_mastered";

                    break;

                case 17:

                    if (!Settings.metagame.shownTutorials.Contains(14)) {
                        Settings.metagame.shownTutorials.Add(14);
                    }

                    smallOrders = new Order[3];
                    smallOrders[0] = new Coffee();
                    smallOrders[1] = new Juice();
                    smallOrders[2] = new IceCream();
                    largeOrders = new Order[7];
                    largeOrders[0] = new SkewerPineapplePineappleMeat();
                    largeOrders[1] = new SkewerMeatMeat();
                    largeOrders[2] = new SkewerPineappleMeatCucumber();
                    largeOrders[3] = new SkewerMeatPineapple();
                    largeOrders[4] = new SkewerCucumber();
                    largeOrders[5] = new SkewerPineapple();
                    largeOrders[6] = new SkewerMeat();

                    timeLeft = 10800;
                    largeOrderStartTime = 800;
                    passengerCount = 14;
                    timeBetweenOrdersMinMax = new Vector2(1210, 1410);
                    timeBetweenLargeOrdersMinMax = new Vector2(1650, 2054);
                    levelPrefabName = "Level_2_4_Objects";
                    planePrefabName = "plane_PAA";

                    nauseaEventInterval = new Vector2(1350, 2700);

                    levelEndBackground = "Helsinki";
                    startAnnouncement = "TakeOffAnnouncement_Helsinki";
                    endAnnouncement = "LandingAnnouncement_Helsinki";

                    loadingScreen = "loadingscrn17_honolulu";

                    scoreMultiplier = 1f;
                    timeLeft = 12600;
                    nextLevels.Add(18);
                    nextLevels.Add(19);
                    nextLevels.Add(20);


                    worldRotationSpeed = 0.006f;
                    flightPathEarthRotation = new Vector3(-16.771f, -330.085f, 134.450f);
                    flightPathEarthRotation = new Vector3(-18.130f, -339.377f, 210.611f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.76f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.76f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.76f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.39f;

                    twoPlayerBump = 0.21f;

                    slowMusic = "Music/HawaiTiki1_mastered";
                    fastMusic = "Music/HawaiTiki2_mastered";
                    fastestMusic = "Music/HawaiTiki3_mastered";

                    break;

                case 18:
                    showTutorials.Add (15);
                    smallOrders = new Order[6];
                    smallOrders[0] = new Juice();
                    smallOrders[1] = new Coffee();
                    smallOrders[2] = new CoffeeAndJuice();
                    smallOrders[3] = new JuiceAndJuice();
                    smallOrders[4] = new SkewerCucumber();
                    smallOrders[5] = new SkewerPineapple();
                    largeOrders = new Order[4];
                    largeOrders[0] = new SkewerCucumberPineapple();
                    largeOrders[1] = new SkewerPineapplePineapple();
                    largeOrders[2] = new JuiceSkewerCucumber();
                    largeOrders[3] = new CoffeeSkewerPineapple();
                    largeOrderStartTime = 1000;
                    timeLeft = 10800;
                    timeBetweenOrdersMinMax = new Vector2(1500, 1722);
                    timeBetweenLargeOrdersMinMax = new Vector2(1600, 1722);
                    levelPrefabName = "Level_2_8_Objects";
                    planePrefabName = "plane_PAA";

                    loadingScreen = "loadingscrn18_mexicocity";

                    tiltingEvents = new Dictionary<string, float>() { { "down", 50 }, { "up", 50 }};

                    scoreMultiplier = 1.17f;
                    timeLeft = 12600;

                    worldRotationSpeed = 0.006f;
                    flightPathEarthRotation = new Vector3(21.171f, -391.484f, 145.985f);

                    snakeFrequency = new Vector2(60, 90);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.05f;

                    twoPlayerBump = 0.16f;

                    slowMusic = "Music/HawaiTiki1_mastered";
                    fastMusic = "Music/HawaiTiki2_mastered";
                    fastestMusic = "Music/HawaiTiki3_mastered";

                    break;

                case 19:
                    if (!Settings.metagame.shownTutorials.Contains(15)) {
                        Settings.metagame.shownTutorials.Add(15);
                    }
                    smallOrders = new Order[6];
                    smallOrders[0] = new BlueShake();
                    smallOrders[1] = new YellowShake();
                    smallOrders[2] = new BlueShakeFoam();
                    smallOrders[3] = new YellowShakeFoam();
                    smallOrders[4] = new GreenShake();
                    smallOrders[5] = new GreenShakeCream();
                    largeOrders = new Order[4];
                    largeOrders[0] = new SkewerMeatMeat();
                    largeOrders[1] = new SkewerMeatMeatMeat();
                    largeOrders[2] = new SkewerMeat();
                    largeOrders[3] = new BlueShakeSkewerMeat();

                    largeOrderStartTime = 1200;
                    timeLeft = 10800;
                    turbulenceInterval = new Vector2(2350, 1950);
                    timeBetweenOrdersMinMax = new Vector2(1020, 1304);
                    timeBetweenLargeOrdersMinMax = new Vector2(1800, 2424);
                    largeOrderStartTime = 1200;
                    levelPrefabName = "Level_2_3_Objects";
                    planePrefabName = "plane_PAA";

                    loadingScreen = "loadingscrn19_venezuela";

                    scoreMultiplier = 1.45f;
                    timeLeft = 12600;

                    worldRotationSpeed = 0.004f;
                    flightPathEarthRotation = new Vector3(19.197f, -460.764f, 136.528f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.1f;

                    twoPlayerBump = 0.15f;

                    slowMusic = "Music/HawaiTiki1_mastered";
                    fastMusic = "Music/HawaiTiki2_mastered";
                    fastestMusic = "Music/HawaiTiki3_mastered";

                    break;

                case 20:

                    if (!Settings.metagame.shownTutorials.Contains(15)) {
                        Settings.metagame.shownTutorials.Add(15);
                    }

                    smallOrders = new Order[3];
                    smallOrders[0] = new SkewerCucumber();
                    smallOrders[1] = new SkewerMeat();
                    smallOrders[2] = new SkewerPineapple();
                    largeOrders = new Order[4];
                    largeOrders[0] = new SkewerMeatMeat();
                    largeOrders[1] = new SkewerPineappleMeatCucumber();
                    largeOrders[2] = new SkewerCucumberPineapple();
                    largeOrders[3] = new SkewerMeatPineapple();

                    timeLeft = 10800;
                    largeOrderStartTime = 1000;
                    timeBetweenOrdersMinMax = new Vector2(2034, 2240);
                    timeBetweenLargeOrdersMinMax = new Vector2(2510, 2900);
                    levelPrefabName = "Level_2_5_Objects";
                    planePrefabName = "plane_PAA";

                    tiltingEvents = new Dictionary<string, float>() { { "up", 15 }, { "down", 15 }};

                    levelEndBackground = "Sydney";
                    startAnnouncement = "TakeOffAnnouncement_Sydney";
                    endAnnouncement = "LandingAnnouncement_Sydney";

                    loadingScreen = "loadingscrn20_miami";
                nauseaEventInterval = new Vector2(1500, 3000);

                    scoreMultiplier = 1.15f;
                    timeLeft = 12600;
                largeOrderStartTime = 1000;

                    worldRotationSpeed = 0.003f;
                    flightPathEarthRotation = new Vector3(-48.741f, -576.853f, 327.533f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.79f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.79f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.79f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.2f;

                    twoPlayerBump = 0.15f;

                    slowMusic = "Music/HawaiTiki1_mastered";
                    fastMusic = "Music/HawaiTiki2_mastered";
                    fastestMusic = "Music/HawaiTiki3_mastered";

                    break;

                case 21:

                    if (!Settings.metagame.shownTutorials.Contains(15)) {
                        Settings.metagame.shownTutorials.Add(15);
                    }

                    smallOrders = new Order [8];
                    smallOrders[0] = new RedShake();
                    smallOrders[1] = new PurpleShake();
                    smallOrders[2] = new GreenShake();
                    smallOrders[3] = new RedShakeUmbrella();
                    smallOrders[4] = new YellowShakeCherry();
                    smallOrders[5] = new PurpleShakeUmbrella();
                    smallOrders[6] = new GreenShakeUmbrella();
                    smallOrders[7] = new OrangeShakeUmbrella();
                    largeOrders = new Order[3];
                    largeOrders[0] = new BurgerAndRedShake();
                    largeOrders[1] = new FriesAndBlueShake();
                    largeOrders[2] = new BurgerAndYellowShake();
                    
                    timeLeft = 10800;
                    passengerCount = 13;
                    timeBetweenOrdersMinMax = new Vector2(2552, 2864);
                    timeBetweenLargeOrdersMinMax = new Vector2(3822, 5070);
                    largeOrderStartTime = 1200;
                    levelPrefabName = "Level_3_5_Objects";
                    planePrefabName = "Plane_dhull";
                    levelEndBackground = "Sydney";
                    startAnnouncement = "TakeOffAnnouncement_Sydney";
                    endAnnouncement = "LandingAnnouncement_Sydney";
                    loadingScreen = "loadingscrn21_lima";
               
                    scoreMultiplier = 2.2f;
                    timeLeft = 12600;


                    tiltingEvents = new Dictionary<string, float>() { { "up", 15 }, { "down", 15 }};

                    nextLevels.Add(22);

                    worldRotationSpeed = 0.006f;
                    flightPathEarthRotation = new Vector3(47.218f, -493.760f, 458.331f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.82f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.82f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.82f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.1f;

                    twoPlayerBump = 0.14f;

                    cine = "Cinematic3";

                    break;

                case 22:

                    if (!Settings.metagame.shownTutorials.Contains(15)) {
                        Settings.metagame.shownTutorials.Add(15);
                    }

                    smallOrders = new Order [3];
                    smallOrders[0] = new Coffee();
                    smallOrders[1] = new Juice();
                    smallOrders[2] = new IceCream();
                    largeOrders = new Order[5];
                    largeOrders[0] = new JuiceAndPotato();
                    largeOrders[1] = new JuiceAndFries();
                    largeOrders[2] = new CoffeeAndJuice();
                    largeOrders[3] = new JuiceAndJuice();
                    largeOrders[4] = new JuiceAndIceCream();
                
                    timeLeft = 10800;
                    passengerCount = 11;
                    timeBetweenOrdersMinMax = new Vector2(1070, 1304);
                    timeBetweenLargeOrdersMinMax = new Vector2(2084, 2630);
                    levelPrefabName = "Level_4_1_Objects";
                    planePrefabName = "Plane_ufo";
                    levelEndBackground = "Sydney";
                    startAnnouncement = "TakeOffAnnouncement_Sydney";
                    endAnnouncement = "LandingAnnouncement_Sydney";
                    loadingScreen = "loadingscrn22_capetown";

                    tiltingEvents = new Dictionary<string, float>() { { "up", 25 }, { "down", 25 },{ "left", 25 }, { "right", 25 } };

                    scoreMultiplier = 1.05f;
                    timeLeft = 12600;
                    nextLevels.Add(23);
                    nextLevels.Add(24);
                    nextLevels.Add(25);

                    worldRotationSpeed = 0.0085f;
                    flightPathEarthRotation = new Vector3(35.386f, -503.810f, 505.852f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.15f;

                    twoPlayerBump = 0.15f;

                    slowMusic = "Music/UFO1mastered";
                    fastMusic = "Music/UFO2mastered";
                    fastestMusic = "Music/UFO3mastered";

                    break;

                case 23:

                    if (!Settings.metagame.shownTutorials.Contains(15)) {
                        Settings.metagame.shownTutorials.Add(15);
                    }

                    smallOrders = new Order [6];
                    smallOrders[0] = new GreenShake();
                    smallOrders[1] = new YellowShakeCherry();
                    smallOrders[2] = new GreenShakeUmbrella();
                    smallOrders[3] = new BlueShakeFoam();
                    smallOrders[4] = new YellowShakeCherry();
                    smallOrders[5] = new YellowShakeFoam();
                    largeOrders = new Order[5];
                    largeOrders[0] = new YellowShakeYellowShake();
                    largeOrders[1] = new SkewerPineapplePineappleMeat();
                    largeOrders[2] = new SkewerMeatMeat();
                    largeOrders[3] = new SkewerMeatPineapple();
                    largeOrders[4] = new SkewerPineapple();

                    timeLeft = 10800;
                    passengerCount = 10;
                    timeBetweenOrdersMinMax = new Vector2(1950, 2450);
                    timeBetweenLargeOrdersMinMax = new Vector2(3950, 4250);
                    levelPrefabName = "Level_4_2_Objects";
                    planePrefabName = "Plane_ufo";
                    levelEndBackground = "Sydney";
                    startAnnouncement = "TakeOffAnnouncement_Sydney";
                    endAnnouncement = "LandingAnnouncement_Sydney";
                    loadingScreen = "loadingscrn23_nigeria";
                    scoreMultiplier = 1.58f;
                    timeLeft = 12600;
                    specialPassengers.Add(Passenger.PassengerType.kid);

                    worldRotationSpeed = 0.002f;
                    flightPathEarthRotation = new Vector3(7.190f, -503.013f, 277.893f);
                    flightPathEarthRotation = new Vector3(35.386f, -503.810f, 505.852f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.74f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.74f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.74f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.32f;

                    twoPlayerBump = 0.24f;

                    slowMusic = "Music/UFO1mastered";
                    fastMusic = "Music/UFO2mastered";
                    fastestMusic = "Music/UFO3mastered";

                    break;

                case 24:

                    if (!Settings.metagame.shownTutorials.Contains(15)) {
                        Settings.metagame.shownTutorials.Add(15);
                    }

                    smallOrders = new Order [3];
                    smallOrders[0] = new CoffeeAndJuice();
                    smallOrders[1] = new JuiceAndJuice();
                    smallOrders[2] = new IceCreamAndIceCream();
                    paraOrders = new Order[1];
                    paraOrders[0] = new Paradrop();
                    largeOrders = new Order[3];
                    largeOrders[0] = new PotatoAndPotato();
                    largeOrders[1] = new PotatoAndFries();
                    largeOrders[2] = new FriesAndFries();

                    timeBetweenParaOrdersMinMax = new Vector2(2250, 3150);
                    paraOrderStartTime = 1640;

                    timeLeft = 10800;
                    passengerCount = 8;
                    tiltingEvents = new Dictionary<string, float>() { { "left", 22 }, { "up", 22 }, { "down", 22 }, { "right", 22 }};
                    timeBetweenOrdersMinMax = new Vector2(1750, 2250);
                    timeBetweenLargeOrdersMinMax = new Vector2(2650, 3250);
                    levelPrefabName = "Level_4_3_Objects";
                    planePrefabName = "Plane_ufo";
                    levelEndBackground = "Sydney";
                    startAnnouncement = "TakeOffAnnouncement_Sydney";
                    endAnnouncement = "LandingAnnouncement_Sydney";
                    loadingScreen = "loadingscrn24_egypt";
                    scoreMultiplier = 1.65f;
                    timeLeft = 12600;
                    largeOrderStartTime = 2500;

                    worldRotationSpeed = 0.002f;
                    flightPathEarthRotation = new Vector3(-12.159f, -547.112f, 220.051f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.76f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.76f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.76f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.25f;

                    twoPlayerBump = 0.16f;

                    slowMusic = "Music/UFO1mastered";
                    fastMusic = "Music/UFO2mastered";
                    fastestMusic = "Music/UFO3mastered";

                    break;

                case 25:

                    if (!Settings.metagame.shownTutorials.Contains(15)) {
                        Settings.metagame.shownTutorials.Add(15);
                    }

                    smallOrders = new Order[6];
                    smallOrders[0] = new RedShake();
                    smallOrders[1] = new OrangeShake();
                    smallOrders[2] = new GreenShake();
                    smallOrders[3] = new YellowShake();
                    smallOrders[4] = new PurpleShake();
                    smallOrders[5] = new BlueShake();
                    largeOrders = new Order[4];
                    largeOrders[0] = new RedShakeSkewerCucumber();
                    largeOrders[1] = new BlueShakeSkewerMeat();
                    largeOrders[2] = new YellowShakeSkewerPineapple();
                    largeOrders[3] = new SkewerPineappleMeatCucumber();
                    
                    timeLeft = 10800;
                    passengerCount = 10;
                    timeBetweenOrdersMinMax = new Vector2(2650, 2850);
                    timeBetweenLargeOrdersMinMax = new Vector2(3450, 3750);
                    levelPrefabName = "Level_4_5_Objects";
                    planePrefabName = "Plane_ufo";
                    levelEndBackground = "Sydney";
                    startAnnouncement = "TakeOffAnnouncement_Sydney";
                    endAnnouncement = "LandingAnnouncement_Sydney";
                    loadingScreen = "loadingscrn25_riodejaneiro";
                    scoreMultiplier = 1.45f;
                    timeLeft = 12600;
                    nauseaEventInterval = new Vector2(1650, 2700);

                    worldRotationSpeed = 0.01f;
                    flightPathEarthRotation = new Vector3(-3.401f, -488.935f, 379.888f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.76f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.76f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.76f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.25f;

                    twoPlayerBump = 0.16f;

                    slowMusic = "Music/UFO1mastered";
                    fastMusic = "Music/UFO2mastered";
                    fastestMusic = "Music/UFO3mastered";

                    break;

                case 26:

                    if (!Settings.metagame.shownTutorials.Contains(15)) {
                        Settings.metagame.shownTutorials.Add(15);
                    }

                    smallOrders = new Order[6];
                    smallOrders[0] = new CoffeeAndJuice();
                    smallOrders[1] = new JuiceAndJuice();
                    smallOrders[2] = new IceCreamAndIceCream();
                    smallOrders[3] = new Coffee();
                    smallOrders[4] = new IceCream();
                    smallOrders[5] = new Juice();
                    largeOrders = new Order[5];
                    largeOrders[0] = new SkewerPineappleMeatCucumber();
                    largeOrders[1] = new SkewerCucumberPineapple();
                    largeOrders[2] = new SkewerMeatPineapple();
                    largeOrders[3] = new JuiceSkewerCucumber();
                    largeOrders[4] = new CoffeeSkewerPineapple();

                    timeLeft = 10800;
                    passengerCount = 9;
                    timeBetweenOrdersMinMax = new Vector2(1350, 1650);
                    timeBetweenLargeOrdersMinMax = new Vector2(2950, 3450);
                    levelPrefabName = "Level_4_7_Objects";
                    planePrefabName = "Plane_ufo";
                    levelEndBackground = "Sydney";
                    startAnnouncement = "TakeOffAnnouncement_Sydney";
                    endAnnouncement = "LandingAnnouncement_Sydney";
                    loadingScreen = "loadingscrn26_kourou";
                    scoreMultiplier = 1.8f;
                    timeLeft = 12600;
                    largeOrderStartTime = 1500;
                    nextLevels.Add(27);
                    worldRotationSpeed = 0.006f;
                    flightPathEarthRotation = new Vector3(-45.222f, -475.922f, 238.464f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.78f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.25f;

                    twoPlayerBump = 0.16f;

                    slowMusic = "Music/UFO1mastered";
                    fastMusic = "Music/UFO2mastered";
                    fastestMusic = "Music/UFO3mastered";

                    break;
                 
                case 27:

                    if (!Settings.metagame.shownTutorials.Contains(15)) {
                        Settings.metagame.shownTutorials.Add(15);
                    }

                    smallOrders = new Order[6];
                    smallOrders[0] = new RedShake();
                    smallOrders[1] = new OrangeShake();
                    smallOrders[2] = new GreenShake();
                    smallOrders[3] = new YellowShake();
                    smallOrders[4] = new PurpleShake();
                    smallOrders[5] = new BlueShake();
                    largeOrders = new Order[4];
                    largeOrders[0] = new BurgerAndRedShake();
                    largeOrders[1] = new FriesAndBlueShake();
                    largeOrders[2] = new FriesAndPurpleShake();
                    largeOrders[3] = new BurgerAndOrangeShake();
                    timeLeft = 10800;
                    passengerCount = 12;
                    timeBetweenOrdersMinMax = new Vector2(1750, 2250);
                    timeBetweenLargeOrdersMinMax = new Vector2(2950, 3150);
                    levelPrefabName = "Level_4_4_Objects";
                    planePrefabName = "Plane_ufo";
                    levelEndBackground = "Sydney";
                    startAnnouncement = "TakeOffAnnouncement_Sydney";
                    endAnnouncement = "LandingAnnouncement_Sydney";
                
                    loadingScreen = "loadingscrn27_area51";
                    scoreMultiplier = 2.25f;
                    timeLeft = 12600;
                    turbulenceInterval = new Vector2(2800, 3800);
                
                cine = "Cinematic4";
                worldRotationSpeed = 0.005f;
                    flightPathEarthRotation = new Vector3(-41.587f, -578.146f, 331.904f);

                    newOrdersTimeMultiplierPerPlayerAfterOne = 0.82f;
                    newLargeOrdersTimeMultiplierPerPlayerAfterOne = 0.82f;
                    newParaOrdersTimeMultiplierPerPlayerAfterOne = 0.82f;

                    vomitTimeMultiplierPerPlayerAfterOne = 1.0f;

                    starScoreMultiplierPerPlayerAfterOne = 1.2f;

                    twoPlayerBump = 0.17f;

                    slowMusic = "Music/UFO1mastered";
                    fastMusic = "Music/UFO2mastered";
                    fastestMusic = "Music/UFO3mastered";

                    break; ;

            }      
        }
    }
}
