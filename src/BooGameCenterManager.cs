/*
 * Connects to Google Play Games at Start and loads achievements once connected. While connected,
 * Update submits the score to the leaderboard whenever it rises above the best value seen this
 * session, and unlocks ACHIEVEMENT_HAPPY_OWNER once. The static SubmitAchievement is the route
 * AchievementHelper uses to unlock achievements. The Show methods open the Google Play screens or,
 * when not connected, a Dialog asking the player to sign in.
 */
using UnityEngine;

public class BooGameCenterManager : MonoBehaviour {

	public const string ACHIEVEMENT_HAPPY_OWNER = "YOUR_ACHIEVEMENT_ID_HAPPY_OWNER";
	public const string ACHIEVEMENT_FASHION_ROOKY = "YOUR_ACHIEVEMENT_ID_FASHION_ROOKY";
	public const string ACHIEVEMENT_FASHION_FREAK = "YOUR_ACHIEVEMENT_ID_FASHION_FREAK";
	public const string ACHIEVEMENT_FASHION_GURU = "YOUR_ACHIEVEMENT_ID_FASHION_GURU";
	public const string ACHIEVEMENT_SHOE_MANIAC = "YOUR_ACHIEVEMENT_ID_SHOE_MANIAC";
	public const string ACHIEVEMENT_EXPLORER = "YOUR_ACHIEVEMENT_ID_EXPLORER";
	public const string ACHIEVEMENT_BACKPACKER = "YOUR_ACHIEVEMENT_ID_BACKPACKER";
	public const string ACHIEVEMENT_GLOBETROTTER = "YOUR_ACHIEVEMENT_ID_GLOBETROTTER";
	public const string ACHIEVEMENT_URBAN_EXPLORER = "YOUR_ACHIEVEMENT_ID_URBAN_EXPLORER";
	public const string ACHIEVEMENT_CITY_FREAK = "YOUR_ACHIEVEMENT_ID_CITY_FREAK";
	public const string ACHIEVEMENT_FANCIFUL_FOOD = "YOUR_ACHIEVEMENT_ID_FANCIFUL_FOOD";
	public const string ACHIEVEMENT_HEALTHY_EATER = "YOUR_ACHIEVEMENT_ID_HEALTHY_EATER";
	public const string ACHIEVEMENT_SWEET_TONGUE = "YOUR_ACHIEVEMENT_ID_SWEET_TONGUE";
	public const string ACHIEVEMENT_BOO_IS_NOT_A_CAT = "YOUR_ACHIEVEMENT_ID_BOO_IS_NOT_A_CAT";
	public const string ACHIEVEMENT_GOURMET = "YOUR_ACHIEVEMENT_ID_GOURMET";
	public const string ACHIEVEMENT_YUMMY = "YOUR_ACHIEVEMENT_ID_YUMMY";
	public const string ACHIEVEMENT_BOO_LOVER = "YOUR_ACHIEVEMENT_ID_BOO_LOVER";
	public const string ACHIEVEMENT_DOGS_DREAM = "YOUR_ACHIEVEMENT_ID_DOGS_DREAM";
	public const string ACHIEVEMENT_BOO_LOVES_YOU = "YOUR_ACHIEVEMENT_ID_BOO_LOVES_YOU";
	public const string ACHIEVEMENT_CUTIE = "YOUR_ACHIEVEMENT_ID_CUTIE";
	public const string ACHIEVEMENT_HANDSOME = "YOUR_ACHIEVEMENT_ID_HANDSOME";
	public const string ACHIEVEMENT_STAR = "YOUR_ACHIEVEMENT_ID_STAR";
	public const string ACHIEVEMENT_SOCIAL_DOGGIE = "YOUR_ACHIEVEMENT_ID_SOCIAL_DOGGIE";
	public const string ACHIEVEMENT_SOCIAL_FREAK = "YOUR_ACHIEVEMENT_ID_SOCIAL_FREAK";
	public const string ACHIEVEMENT_SOCIAL_CELEBRITY = "YOUR_ACHIEVEMENT_ID_SOCIAL_CELEBRITY";
	public const string ACHIEVEMENT_DOC_SISTER = "YOUR_ACHIEVEMENT_ID_DOC_SISTER";
	public const string ACHIEVEMENT_MEDIC = "YOUR_ACHIEVEMENT_ID_MEDIC";
	public const string ACHIEVEMENT_DR_HOUSE = "YOUR_ACHIEVEMENT_ID_DR_HOUSE";

	public const string ANDROID_LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

    public Dialog dialog;

    /// <summary>
    /// Holds the best score seen this session. Start seeds it with the current score so an
    /// unchanged score is not submitted again.
    /// </summary>
    long maxScore = 0;
    bool happyOwnerAchieved = false;

	void Start () {
        
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
        SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.Connect();

        maxScore = getScore();
    }

    void OnDestroy() {
        // The event is static, so the handler is removed here; otherwise it would keep pointing at
        // this destroyed component.
        GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
    }

    void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		if(result.IsSuccess){
            SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.LoadAchievements();
		} else {
            // A failed connection is only logged, and Update does nothing until a connection
            // exists.
            Debug.Log("Connection failed with code: " + result.code.ToString());
        }
	}

    /// <summary>
    /// Example: a Score of 12 is submitted as 120.
    /// </summary>
    static long getScore() {
        return (long) (SerializableSingleton<GameState>.instance.Score * 10);
    }

	void Update () {
	    if (SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.IsConnected) {
            long score = getScore();
            // Submitting only on a new maximum avoids a call every frame.
            if (score > maxScore) {
                maxScore = score;
                SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.SubmitScoreById(ANDROID_LEADERBOARD_ID, score);
            }
        
            // The flag makes this fire once per session, on the first connected frame after three
            // seconds of unscaled time.
            if (!happyOwnerAchieved && Time.unscaledTime > 3) {
                happyOwnerAchieved = true;
                BooGameCenterManager.SubmitAchievement(ACHIEVEMENT_HAPPY_OWNER, 100);
            }
        }
    }

    public void ShowLeaderBoards() {
        if (SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.IsConnected) {
            SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(ANDROID_LEADERBOARD_ID);
        } else {
            // The OK handler just hides the dialog again.
            UnityEngine.Events.UnityAction onOk = () => {
                dialog.Hide();
            };
            dialog.ShowDialog("Please sign in to Google Play.", "OK", onOk, null, null);
        }
    }
    
    public void ShowAchievements() {
        // Uses the same connection check and sign-in dialog as ShowLeaderBoards.
        if (SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.IsConnected) {
            SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.ShowAchievementsUI();
        } else {
            UnityEngine.Events.UnityAction onOk = () => {
                dialog.Hide();
            };
            dialog.ShowDialog("Please sign in to Google Play.", "OK", onOk, null, null);
        }
    }

    /// <summary>
    /// Static so it can be called without an instance. Unlocks the achievement by ID through
    /// GooglePlayManager.
    /// </summary>
    public static void SubmitAchievement(string achievement, int progress) {
        SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.UnlockAchievementById(achievement);
    }
}
