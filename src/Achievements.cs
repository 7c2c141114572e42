/*
 * Awards Steam achievements by polling game state on a throttle. FixedUpdate counts a 30-step
 * counter down, and once Steam is initialized it advances achievementSet through 2, 1, 0 and
 * checks one of three achievement groups. The group is checked with the in-game checks on the
 * "level_01" scene and with the progress checks on the "globe" scene. Each check reads flags from
 * Settings.level and Settings.metagame, sets the matching metagame flag first so later passes skip
 * it, then calls SteamUserStats.SetAchievement and StoreStats. The in-game checks read the Control
 * component captured in Start, so they rely on Start having run in the level scene.
 */
using UnityEngine;
using Steamworks;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using InControl;

public class Achievements : MonoBehaviour
{

    /// <summary>
    /// Scene controller read by the in-game checks; it is only looked up when Start runs in
    /// "level_01", otherwise it stays null.
    /// </summary>
    Control control;
    /// <summary>
    /// Throttle countdown: it is decremented every FixedUpdate and reset to 30 once it drops below
    /// zero, so a pass runs every 31 fixed steps.
    /// </summary>
    int counter = 30;
    /// <summary>
    /// Group (0 to 2) to check on the next pass; it is decremented before use, so the first pass
    /// checks group 1, then 0, then 2, and so on.
    /// </summary>
    int achievementSet = 2;
    // Use this for initialization
    public void Start()
    {
        if (SceneManager.GetActiveScene().name == "level_01")
        {
            control = Camera.main.GetComponent<Control>();
        }
    }

    void FixedUpdate()
    {
        counter--;
        if (counter < 0)
        {
            counter = 30;
            // The counter is already reset here, so when Steam is not ready the pass is skipped
            // without advancing the group, and the same group is tried 31 steps later.
            if (!SteamManager.Initialized)
            {
                return;
            }
            // Cycles 2, 1, 0, 2, ..., so each group is examined once every three passes, which is
            // every 93 fixed steps.
            achievementSet--;
            if (achievementSet < 0)
            {
                achievementSet = 2;
            }
            // In any other scene no checks run, though the counters keep cycling.
            switch (SceneManager.GetActiveScene().name)
            {
                case "globe":
                    CheckProgressAchievements();
                    break;
                case "level_01":
                    CheckIngameAchievements();
                    break;
            }
        }
    }

    /// <summary>
    /// Checks one group of level-related achievements per call, chosen by achievementSet. Each
    /// achievement's guard flag is tested first, so one already granted is not sent to Steam again.
    /// </summary>
    public void CheckIngameAchievements()
    {
        switch (achievementSet)
        {
            case 0:
                if (!Settings.metagame.germanicEfficiency && Settings.level.hoarderMet)
                {
                    // The flag is set before reporting so every later pass treats this achievement
                    // as granted.
                    Settings.metagame.germanicEfficiency = true;
                    SteamUserStats.SetAchievement("Hoarder");
                    SteamUserStats.StoreStats();
                }
                if (!Settings.metagame.everyoneIsASuper && Settings.metagame.screamUsed && Settings.metagame.boxUsed && Settings.metagame.throwUsed)
                {
                    Settings.metagame.everyoneIsASuper = true;
                    SteamUserStats.SetAchievement("EveryoneSuper");
                    SteamUserStats.StoreStats();
                }
                if (!Settings.metagame.bonVoyage && Settings.metagame.kidDroppedFromPlane)
                {
                    Settings.metagame.bonVoyage = true;
                    SteamUserStats.SetAchievement("BonVoyage");
                    SteamUserStats.StoreStats();
                }
                break;
            case 1:
                if (!Settings.metagame.planeWrong && Settings.level.barfShakeServed)
                {
                    Settings.metagame.planeWrong = true;
                    SteamUserStats.SetAchievement("ExtremeRecycling");
                    SteamUserStats.StoreStats();
                }
                // Needs the level to have ended, at least one special passenger present, no bad
                // behaviour recorded, and lastPlayedLevel above 6, i.e. level 7 onward.
                if (!Settings.metagame.ironNanny && control.ended && control.specialPassengers.Count > 0 && !Settings.level.kidBehavedBadly && Settings.metagame.lastPlayedLevel > 6)
                {
                    Settings.metagame.ironNanny = true;
                    SteamUserStats.SetAchievement("BabySitting");
                    SteamUserStats.StoreStats();
                }
                // Only checked once control.ended is true, so the no-one-down condition covers the
                // whole level.
                if (!Settings.metagame.buckleUp && control.ended && Settings.level.turbulenceInterval.x < 10000f && !Settings.level.somebobyDownInTurbulence)
                {
                    Settings.metagame.buckleUp = true;
                    SteamUserStats.SetAchievement("BuckleUp");
                    SteamUserStats.StoreStats();
                }
                break;
            case 2:
                // Like BabySitting, this also needs lastPlayedLevel above 6.
                if (!Settings.metagame.eliteCrew 
                    && Settings.level.noUnhappyCustomers && Settings.level.noTrashAtTheEnd 
                    && Settings.metagame.lastPlayedLevel > 6)
                {
                    Settings.metagame.eliteCrew = true;
                    SteamUserStats.SetAchievement("EliteCrew");
                    SteamUserStats.StoreStats();
                }
                if (!Settings.metagame.carpetTrashing && Settings.level.allTrashDropped)
                {
                    Settings.metagame.carpetTrashing = true;
                    SteamUserStats.SetAchievement("TrashDrop");
                    SteamUserStats.StoreStats();
                }
                if (!Settings.metagame.snakeCharmer && Settings.level.noSnakeAlarms)
                {
                    Settings.metagame.snakeCharmer = true;
                    SteamUserStats.SetAchievement("SnakeCharmer");
                    SteamUserStats.StoreStats();
                }
                break;
        }
    }
    /// <summary>
    /// Checks one group of star-progress achievements per call. starsCollected is indexed by level
    /// number starting at 1, and index 0 is never read.
    /// </summary>
    public void CheckProgressAchievements()
    {
        int stars = 0;
        bool allStarred = true;
        switch (achievementSet)
        {
            case 0:
                if (!Settings.metagame.wellDoneJunior)
                {
                    // Levels 1 to 10 must each have at least one star; setting i to 100 ends the
                    // loop at the first level without one.
                    for (int i = 1; i < 11; i++)
                    {
                        if (Settings.metagame.starsCollected[i] < 1)
                        {
                            allStarred = false;
                            i = 100;
                        }
                    }
                    if (allStarred == true)
                    {
                        Settings.metagame.wellDoneJunior = true;
                        SteamUserStats.SetAchievement("Finish10levels");
                        SteamUserStats.StoreStats();
                    }
                }
                if (!Settings.metagame.frequentFliers)
                {
                    // The same scan, extended over levels 1 to 20.
                    for (int i = 1; i < 21; i++)
                    {
                        if (Settings.metagame.starsCollected[i] < 1)
                        {
                            allStarred = false;
                            i = 100;
                        }
                    }
                    if (allStarred == true)
                    {
                        Settings.metagame.frequentFliers = true;
                        SteamUserStats.SetAchievement("Finish20levels");
                        SteamUserStats.StoreStats();
                    }
                }
                if (!Settings.metagame.aViewFromTheTop)
                {
                    // The same scan over levels 1 to 27.
                    for (int i = 1; i < 28; i++)
                    {
                        if (Settings.metagame.starsCollected[i] < 1)
                        {
                            allStarred = false;
                            i = 100;
                        }
                    }
                    if (allStarred == true)
                    {
                        Settings.metagame.aViewFromTheTop = true;
                        SteamUserStats.SetAchievement("FinishTheGame");
                        SteamUserStats.StoreStats();
                    }
                }
                break;
            case 1:
                if (!Settings.metagame.cabinCrew1stClass)
                {
                    // stars is shared by every check in the method, so each sum starts from zero.
                    stars = 0;
                    // Sums levels 1 to 27 and skips zero or negative entries; the target of 81
                    // equals three stars on each of those 27 levels.
                    for (int i = 1; i < 28; i++)
                    {
                        if (Settings.metagame.starsCollected[i] > 0)
                        {
                            stars += Settings.metagame.starsCollected[i];
                        }
                    }
                    if (stars == 27 * 3)
                    {
                        Settings.metagame.cabinCrew1stClass = true;
                        SteamUserStats.SetAchievement("All3stars");
                        SteamUserStats.StoreStats();
                    }
                }


                if (!Settings.metagame.chickenWingsOfGold)
                {
                    stars = 0;
                    // Levels 1 to 6 give six levels, so the target is 6 × 3 = 18.
                    for (int i = 1; i < 7; i++)
                    {
                        if (Settings.metagame.starsCollected[i] > 0)
                        {
                            stars += Settings.metagame.starsCollected[i];
                        }
                    }

                    if (stars == 6 * 3)
                    {
                        Settings.metagame.chickenWingsOfGold = true;
                        SteamUserStats.SetAchievement("ChickenPlane3stars");
                        SteamUserStats.StoreStats();
                    }
                }
                if (!Settings.metagame.redStar)
                {
                    stars = 0;
                    // Levels 7 to 14 plus level 21 make nine levels, so the target is 27; level 21
                    // is added below without the positive check.
                    for (int i = 7; i < 15; i++)
                    {
                        if (Settings.metagame.starsCollected[i] > 0)
                        {
                            stars += Settings.metagame.starsCollected[i];
                        }
                    }
                    stars += Settings.metagame.starsCollected[21];
                    if (stars == 9 * 3)
                    {
                        Settings.metagame.redStar = true;
                        SteamUserStats.SetAchievement("DoublehullPlane3stars");
                        SteamUserStats.StoreStats();
                    }
                }
                break;
            case 2:
                if (!Settings.metagame.turboPropTeamwork)
                {
                    stars = 0;
                    // Levels 15 to 20 give six levels, so the target is 18.
                    for (int i = 15; i < 21; i++)
                    {
                        if (Settings.metagame.starsCollected[i] > 0)
                        {
                            stars += Settings.metagame.starsCollected[i];
                        }
                    }
                    if (stars == 6 * 3)
                    {
                        Settings.metagame.turboPropTeamwork = true;
                        SteamUserStats.SetAchievement("AirlinerPlane3stars");
                        SteamUserStats.StoreStats();
                    }
                }

                if (!Settings.metagame.whereNoManHasServedBefore)
                {
                    stars = 0;
                    // Levels 21 to 27 give seven levels, so the target is 21.
                    for (int i = 21; i < 28; i++)
                    {
                        if (Settings.metagame.starsCollected[i] > 0)
                        {
                            stars += Settings.metagame.starsCollected[i];
                        }
                    }
                    if (stars == 7 * 3)
                    {
                        Settings.metagame.whereNoManHasServedBefore = true;
                        SteamUserStats.SetAchievement("UfoPlane3stars");
                        SteamUserStats.StoreStats();
                    }
                }
                break;
        }
    }
}
