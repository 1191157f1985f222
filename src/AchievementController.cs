/*
 * Reports Google Play Games achievements through Unity's Social API. Start keeps the instance,
 * activates Play Games as Social's backend, then signs in. The static unlock methods do nothing
 * unless the local user is already authenticated, and a failed report is only logged. IsLoggedIn
 * and SignIn also load achievements, and only log their count.
 */
using UnityEngine;
using GooglePlayGames;

public class AchievementController : MonoBehaviour {

    private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

    /// <summary>
    /// Achievement ids that callers pass to UnlockAchievement or UnlockIncrementalAchievement.
    /// </summary>
    public const string A_KILLEDFIRSTENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_FIRST_ENEMY";

    public const string A_KILLED5ENERMY  = "YOUR_ACHIEVEMENT_ID_KILLED_5_ENEMIES";

    public const string A_KILLED10ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_10_ENEMIES";

    public const string A_KILLED20ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_20_ENEMIES";

    public const string A_KILLED50ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_50_ENEMIES";

    public const string A_KILLED100ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_100_ENEMIES";

    public const string A_KILLED250ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_250_ENEMIES";

    public const string A_KILLED500ENERMY = "YOUR_ACHIEVEMENT_ID_KILLED_500_ENEMIES"; 

    public const string FIRST_GUN_BOUGHT = "YOUR_ACHIEVEMENT_ID_FIRST_GUN_BOUGHT";

    public const string ALL_GUN_BOUGHT = "YOUR_ACHIEVEMENT_ID_ALL_GUN_BOUGHT";



    /// <summary>
    /// Static so the static helpers share one component; it is set only once Start has run.
    /// </summary>
    private static AchievementController instance;
    private PlayServicesHandler handler;

    void Start () {
        
        instance = this;
        
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        GooglePlayGames.PlayGamesPlatform.Activate();
        // Activate runs first so that Social.localUser in SignIn is the Play Games user.
        SignIn();
    }

    public static void SignIn (){

    
        try{

            // Authenticate is asynchronous, so SignIn returns before the result and authenticated
            // may still be false right after it.
            Social.localUser.Authenticate ((bool success) => {
                Debug.Log("Authenticated");

                Social.LoadAchievements (achievements => {
                    if (achievements.Length > 0) {
                        Debug.Log("Got " + achievements.Length + " achievement instances");
                        string myAchievements = "My achievements:\n";
                        Debug.Log(myAchievements);
                    }
                    else {
                        Debug.Log("No achievements returned");
                    }
                });
            });
        }catch(UnityException e){
            Debug.Log("achievements unlock error");
        }
    }

    public static void UnlockAchievement(string id){

        
        try{
        // When nobody is signed in, nothing is sent and no callback runs.
        if(Social.localUser.authenticated){
        // A progress of 100.0 fully unlocks a standard achievement in one report.
        Social.ReportProgress(id, 100.0, result =>
        {
            if (result){
                Debug.Log("UnlockAchievement");
            }
            else{
                Debug.Log("UnlockAchievementfailed");
            }
        });
        }
        }catch(UnityException e){
            Debug.Log("achievements unlock error");
        }
    }

    public static void UnlockIncrementalAchievement(string id, int count){

        try{
        if(Social.localUser.authenticated){
        // count is a number of steps, not a percentage, so it goes to Play Games' own increment.
        PlayGamesPlatform.Instance.IncrementAchievement(id, count, result =>
        {
            if(result){
                Debug.Log("UnlockAchievement");
            }
            else{
                Debug.Log("UnlockAchievementfailed");
            }
        });
        }
        }catch(UnityException e){
            Debug.Log("achievements unlock error");
        }
    }

    /// <summary>
    /// Opens the platform's achievement screen directly, without checking sign-in.
    /// </summary>
    public static void DisplayAchievement(){

        Social.ShowAchievementsUI();

    }

    /// <summary>
    /// The return value is the sign-in state at call time; the achievement load it starts finishes
    /// later, only logs, and has no effect on the result.
    /// </summary>
    public static bool IsLoggedIn(){

        if(Social.localUser.authenticated){
        Social.LoadAchievements (achievements => {
            if (achievements.Length > 0) {
                Debug.Log("Got " + achievements.Length + " achievement instances");
                string myAchievements = "My achievements:\n";
                Debug.Log(myAchievements);
            }
            else {
                Debug.Log("No achievements returned");
            }
        });
        
        }
        return Social.localUser.authenticated;
        
    }
}
