/*
 * Wraps Soomla Profile for the game's Facebook features and general sharing. The constructor
 * subscribes to the profile-initialized event and then starts initialization, so IsInitialized
 * turns true only when that event arrives. Share, like and invite each pass their work to
 * LoginToFacebook, which runs it at once if Facebook is already logged in, or otherwise prompts
 * the player and runs it from the login-finished handler. The two login handlers and the closure
 * in m_FacebookLoginDelegate are shared state: each prompt attaches them, and either a finished or
 * a failed login detaches both. Analytics events keyed by the user's unique hash mark the steps
 * before and after login and on completion.
 */
using System;
using UnityEngine;
using Soomla.Profile;

public class JumpySoomlaProfile
{
    /// <summary>
    /// False until the Soomla profile-initialized event has been handled; nothing else in this file
    /// sets it.
    /// </summary>
    public bool IsInitialized;
    /// <summary>
    /// Caption for the screenshot upload in ShareToFacebook; unlike MultiShareMessage it is used as
    /// is, with no format placeholder.
    /// </summary>
    private string FacebookShareMessage = "Hey check out my score!\nHow far can you jump? #Jumpy #PelteNix\nDownload iOS: https://itunes.apple.com/us/app/idYOUR_APP_STORE_ID\nDownload Android: https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME";
    /// <summary>
    /// {0} is filled by MultiShare with Constants.GooglePlayLinkFull.
    /// </summary>
    private string MultiShareMessage = "Hey check out my score!\nHow far can you jump? #Jumpy #PelteNix\nDownload: {0}";
    /// <summary>
    /// Holds the exact closure subscribed to OnLoginFinished, because a lambda can only be
    /// unsubscribed through the same delegate reference; null until the first login prompt.
    /// </summary>
    private Action<UserProfile, bool, string> m_FacebookLoginDelegate;


    #region Constructor

    public JumpySoomlaProfile()
    {
        // Subscribing before Initialize means an initialized event raised during the Initialize
        // call is still caught.
        ProfileEvents.OnSoomlaProfileInitialized += onSoomlaProfileInitialized;
        SoomlaProfile.Initialize();
    }

    private void onSoomlaProfileInitialized()
    {
        GameManager.Instance.LogColor("JumpySoomlaProfile @ Profile Initialized", Color.blue);
        IsInitialized = true;
    }

    #endregion

    #region Login To Facebook

    /// <summary>
    /// i_Success runs synchronously when already logged in, otherwise later from the login-finished
    /// event; it never runs if login fails or the prompt is dismissed.
    /// </summary>
    public void LoginToFacebook(Action i_Success)
    {
        if(SoomlaProfile.IsLoggedIn(Provider.FACEBOOK))
        {
            GameManager.Instance.LogColor("JumpySoomlaProfile @ LoginToFacebook, Facebook already Logged In", Color.green);
            i_Success.InvokeSafe();
        }
        else
        {
            GameManager.Instance.LogColor("JumpySoomlaProfile @ LoginToFacebook, Trying to login to facebook", Color.green);
            // The closure is kept in a field so the same instance can be unsubscribed later. A
            // login still waiting from an earlier call is detached first, so only the latest
            // action runs once the player logs in.
            ProfileEvents.OnLoginFinished -= m_FacebookLoginDelegate;
            // onFacebookLoginFailed is a method group, so removing it works without a stored
            // field, and removing before adding keeps it from being attached twice.
            ProfileEvents.OnLoginFailed -= onFacebookLoginFailed;
            m_FacebookLoginDelegate = (i_UserProfile, autoLogin, payload) =>
            {
                onFacebookLoginFinished(i_UserProfile, autoLogin, payload, i_Success);
            };
            ProfileEvents.OnLoginFinished += m_FacebookLoginDelegate;
            ProfileEvents.OnLoginFailed += onFacebookLoginFailed;
            // Login starts only when the player confirms the message box; if it is dismissed, the
            // handlers stay attached until a later login finishes or fails, or a later call
            // replaces them.
            MessageBox.Instance.ShowMessageBox("Facebook", "Please Login to facebook", MessageBox.eMessageBoxType.FacebookLogin, () => {
                SoomlaProfile.Login(Provider.FACEBOOK);
            }, null);
        }
    }

    /// <summary>
    /// i_SuccessCallback arrives through the closure built in LoginToFacebook. Both handlers are
    /// detached first, so a later login event cannot run this callback again.
    /// </summary>
    private void onFacebookLoginFinished(UserProfile i_UserProfile, bool i_AutoLogin, string i_Payload, Action i_SuccessCallback)
    {
        ProfileEvents.OnLoginFinished -= m_FacebookLoginDelegate;
        ProfileEvents.OnLoginFailed -= onFacebookLoginFailed;
        var key = string.Format("Facebook LoggedIn - {0}", GameManager.Instance.UserUniqueHash);
        // Fields are joined with single spaces, so an empty profile field shows up as two spaces
        // in a row.
        var val = string.Format("{0} {1} {2} {3} {4} {5}", GameManager.Instance.UserUniqueHash, i_UserProfile.Username, i_UserProfile.ProfileId, i_UserProfile.Email, i_UserProfile.Location, i_UserProfile.Language);
        GameManager.Instance.LogAnalyticsEvent(key, val);
        GameManager.Instance.LogColor("JumpySoomlaProfile @ onFacebookLoginFinished, Login Successful", Color.green);
        i_SuccessCallback.InvokeSafe();
    }

    /// <summary>
    /// Failure only detaches and logs; the pending success action is dropped, so share, like or
    /// invite simply do not happen.
    /// </summary>
    private void onFacebookLoginFailed(Provider i_Provider, string i_ErrorMessage, bool i_AutoLogin, string i_Payload)
    {
        ProfileEvents.OnLoginFailed -= onFacebookLoginFailed;
        ProfileEvents.OnLoginFinished -= m_FacebookLoginDelegate;
        GameManager.Instance.LogColor("JumpySoomlaProfile @ onFacebookLoginFailed, Error: " + i_ErrorMessage, Color.green);
        var key = string.Format("Facebook Login Failed - {0}", GameManager.Instance.UserUniqueHash);
        GameManager.Instance.LogAnalyticsEvent(key);
    }

    #endregion

    #region Multi Share

    /// <summary>
    /// Needs no login. The analytics event is logged right after the share call is made, with no
    /// check of its outcome.
    /// </summary>
    public void MultiShare()
    {
        var link = Constants.GooglePlayLinkFull;
        var multiShareMessage = string.Format(MultiShareMessage, link);
        SoomlaProfile.MultiShare(multiShareMessage);
        var key = string.Format("MultiShare - {0}", GameManager.Instance.UserUniqueHash);
        GameManager.Instance.LogAnalyticsEvent(key);
    }

    #endregion

    #region FaceBook - Share
    
    public void ShareToFacebook(Action i_Success)
    {
        // The try covers the login call and, when already logged in, the callback that runs inside
        // it; work run later from the login-finished event is outside this try.
        try
        {
            GameManager.Instance.LogColor("JumpySoomlaProfile @ ShareToFacebook BeforeLogin", Color.green);
            var key = string.Format("Facebook ShareToFacebook BeforeLogin - {0}", GameManager.Instance.UserUniqueHash);
            GameManager.Instance.LogAnalyticsEvent(key);
            LoginToFacebook(() =>
            {
                var key1 = string.Format("Facebook ShareToFacebook AfterLogin - {0}", GameManager.Instance.UserUniqueHash);
                GameManager.Instance.LogAnalyticsEvent(key1);
                // Captured only after login, at full screen size, from Camera.main.
                Texture2D image = TakeScreenshot(Screen.width, Screen.height);        
                // The last lambda is the completion callback; the thank-you box and i_Success run
                // only from there.
                SoomlaProfile.UploadImage(Provider.FACEBOOK, 
                FacebookShareMessage,
                "Jumpy.jpg",
                image, 
                string.Empty,
                null,
                ()=> {

                    // Read after login, so the stored Facebook profile supplies the name, id and
                    // email for the analytics key.
                    var storedUserProfile = SoomlaProfile.GetStoredUserProfile(Provider.FACEBOOK);
                    var analysticsKey = string.Format("Shared HighScore (Facebook) - {0} {1} {2} {3}", GameManager.Instance.UserUniqueHash, storedUserProfile.Username, storedUserProfile.ProfileId, storedUserProfile.Email);
                    var levelData = GameManager.Instance.CurrentLevelData;
                    // The current and high scores are the level's completion percentages.
                    var analysticsValue = string.Format("Level: {0} Total Attempts: {1} Current Score: {2} High Score: {3}", levelData.ID, levelData.TotalAttempts, levelData.CurrentLevelCompletePrecentage , levelData.MaxLevelCompletePrecentage);
                    GameManager.Instance.LogAnalyticsEvent(analysticsKey, analysticsValue);
                    MessageBox.Show("Facebook Share", "Thank you for sharing!", MessageBox.eMessageBoxType.Ok);
                    i_Success.InvokeSafe();
                });
            });

        }
        catch (System.Exception e)
        {
            GameManager.Instance.LogColor("JumpySoomlaProfile @ ShareToFacebook, Exception: " + e.Message, Color.green);
        }
    }
    
    #endregion      

    #region Facebook - Like

    /// <summary>
    /// Unlike share and invite, no analytics event is logged, and the thank-you box appears
    /// straight after Like is called, without waiting for a result.
    /// </summary>
    public void LikeFacebookPage()
    {
        try
        {
            GameManager.Instance.LogColor("JumpySoomlaProfile @ LikeFacebookPage", Color.green);
            LoginToFacebook(() =>
            {
                SoomlaProfile.Like(Provider.FACEBOOK, Constants.FacebookPageID);
                MessageBox.Show("Facebook Like", "Thank you for liking!", MessageBox.eMessageBoxType.Ok);
            });
        }
        catch (System.Exception e)
        {
            GameManager.Instance.LogColor("JumpySoomlaProfile @ LikeFacebookPage, Exception: " + e.Message, Color.green);
        }
    }

    #endregion

    #region Facebook - Invite Friends

    /// <summary>
    /// i_Success is optional and runs only when the invite finishes.
    /// </summary>
    public void InviteFacebookFriends(Action i_Success = null)
    {
        try
        {
            GameManager.Instance.LogColor("JumpySoomlaProfile @ InviteFacebookFriends", Color.green);
            var key = string.Format("Facebook Invite BeforeLogin - {0}", GameManager.Instance.UserUniqueHash);
            GameManager.Instance.LogAnalyticsEvent(key);
            LoginToFacebook(() =>
            {
                var key1 = string.Format("Facebook Invite AfterLogin - {0}", GameManager.Instance.UserUniqueHash);
                GameManager.Instance.LogAnalyticsEvent(key1);
                // These handlers are assigned with = rather than +=, so each call replaces
                // whatever was set before and they stay in place after the invite ends.
                ProfileEvents.OnInviteFailed = (provider, errorMessage, payload) =>
                {
                    GameManager.Instance.LogColor("JumpySoomlaProfile @ InviteFacebookFriends - OnInviteFailed", Color.blue);
                    var key2 = string.Format("Facebook Invite Failed - {0} {1}", GameManager.Instance.UserUniqueHash, errorMessage);
                    GameManager.Instance.LogAnalyticsEvent(key2);
                };

                ProfileEvents.OnInviteStarted = (provider, payload) =>
                {
                    GameManager.Instance.LogColor("JumpySoomlaProfile @ InviteFacebookFriends - OnInviteStarted", Color.blue);
                    var key2 = string.Format("Facebook Invite Started - {0}", GameManager.Instance.UserUniqueHash);
                    GameManager.Instance.LogAnalyticsEvent(key2);
                };

                ProfileEvents.OnInviteCancelled = (provider, payload) =>
                {
                    GameManager.Instance.LogColor("JumpySoomlaProfile @ InviteFacebookFriends - OnInviteCancelled", Color.blue);
                    var key2 = string.Format("Facebook Invite Cancelled - {0}", GameManager.Instance.UserUniqueHash);
                    GameManager.Instance.LogAnalyticsEvent(key2);
                };
                
                ProfileEvents.OnInviteFinished = (provider, requestId, recipients, payload) =>
                { 

                    var storedUserProfile = SoomlaProfile.GetStoredUserProfile(Provider.FACEBOOK);
                    var key2 = string.Format("Facebook Invite - {0} {1} {2} {3} - Invited: {4}", GameManager.Instance.UserUniqueHash, storedUserProfile.Username, storedUserProfile.ProfileId, storedUserProfile.Email, recipients.Count);
                    GameManager.Instance.LogColor(("JumpySoomlaProfile @ InviteFacebookFriends - OnInviteFinished, Friends Invited: " + recipients.Count), Color.blue);
                    GameManager.Instance.LogAnalyticsEvent(key2);
                    // Base reward of 10 coins. For one recipient it stays 10; otherwise the
                    // recipient count is added, for example 3 recipients give 13, and 0 recipients
                    // also take the else branch and give 10.
                    int coins = 10;
                    if(recipients.Count == 1)
                    {
                        MessageBox.Show("Facebook Share", "Thank you for inviting your friend! You received " + coins + " Coins", MessageBox.eMessageBoxType.Ok);
                        ScoreManager.Instance.UpdateCoinHighScoreLevel(coins);
                    }
                    else
                    {
                        coins += recipients.Count;
                        MessageBox.Show("Facebook Share", "Thank you for inviting " + recipients.Count + " friends! You received " + coins + " Coins", MessageBox.eMessageBoxType.Ok);
                        ScoreManager.Instance.UpdateCoinHighScoreLevel(coins);
                    }
                    i_Success.InvokeSafe();
                };

                // Called only after all four handlers are set, so events from this invite reach
                // them.
                SoomlaProfile.Invite(Provider.FACEBOOK, "Invite Friends", "Invite Friends To Play Jumpy", string.Empty);

            });
        }
        catch (System.Exception e)
        {
            GameManager.Instance.LogColor("JumpySoomlaProfile @ InviteFacebookFriends, Exception: " + e.Message, Color.green);
        }
    }

    #endregion


    /// <summary>
    /// Returns null for a zero or negative size, and falls back to Camera.main when no camera is
    /// given. The caller owns the returned texture.
    /// </summary>
    public static Texture2D TakeScreenshot(int width, int height, Camera screenshotCamera = null)
    {
        if(width <= 0 || height <= 0) return null;
        if(screenshotCamera == null) screenshotCamera = Camera.main;
        RenderTexture rt = new RenderTexture(width, height, 24);
        // Redirects the camera into the off-screen target for one Render call; it is reset to null
        // below so the camera draws to the screen again.
        screenshotCamera.targetTexture = rt;
        Texture2D image = new Texture2D(width, height, TextureFormat.RGB24, false);
        screenshotCamera.Render();
        // ReadPixels copies from whichever render texture is active, so rt has to be made active
        // before the read and cleared afterwards.
        RenderTexture.active = rt;
        image.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        screenshotCamera.targetTexture = null;
        RenderTexture.active = null;
        UnityEngine.Object.Destroy(rt);
        return image;
    }
}
