/*
 * Holds the store, social and ad URLs and the high-score level identifiers as statics. Awake
 * copies the inspector-editable S_ fields into the link statics, so those statics stay null until
 * a Constants component has woken.
 */
using UnityEngine;

public class Constants : MonoBehaviour
{
    public static string AppStoreLinkFull;
    public static string AppStoreLink;
    public static string GooglePlayLinkFull;
    public static string GooglePlayLink;
    public static string FacebookLink;
    public static int HighScoreLevelID = 16;
    /// <summary>
    /// Matches LevelData.Name for ID 16, which is the value of HighScoreLevelID.
    /// </summary>
    public static string HighScoreLevelNameID = "Level16";
    public static string HighScoreLevelName = "HighScore";
    public static string FacebookPageID = "YOUR_FACEBOOK_PAGE_ID";
    /// <summary>
    /// Built once during static initialization, so assigning FacebookPageID later does not change
    /// FacebookPage.
    /// </summary>
    public static string FacebookPage = "http://www.facebook.com/" + FacebookPageID;

    public static string AdsNetworksBitsURL = "http://peltenix.example/AdsNetworks";

    public string S_AppStoreLinkFull = "https://itunes.apple.com/us/app/apple-store/idYOUR_APP_STORE_ID";
    public string S_AppStoreLink = "itms-apps://itunes.apple.com/app/idYOUR_APP_STORE_ID";
    public string S_GooglePlayLinkFull = "http://play.google.com/store/apps/details?id=com.peltenix.jumpy";
    public string S_GooglePlayLink = "market://details?id=com.peltenix.jumpy";
    public string S_FacebookLink = "https://www.facebook.com/peltenix";

    void Awake()
    {
        AppStoreLinkFull = S_AppStoreLinkFull;
        AppStoreLink = S_AppStoreLink;
        GooglePlayLinkFull = S_GooglePlayLinkFull;
        GooglePlayLink = S_GooglePlayLink;
        FacebookLink = S_FacebookLink;
    }

}
