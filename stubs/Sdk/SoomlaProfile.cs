// Stand-in for the Soomla Profile social plug-in (Soomla.Profile, Facebook sign-in and posting), which is not
// available here: it signs in a stand-in user and prints what the real service would post.
using System;
using System.Collections.Generic;
using DG.Tweening;
using Sdk;
using Soomla;
using UnityEngine;

namespace Soomla.Profile
{
    /// <summary>The social networks.</summary>
    public enum Provider
    {
        FACEBOOK
    }

    /// <summary>A signed-in user of a social network.</summary>
    public class UserProfile
    {
        internal UserProfile(Provider i_Provider, string i_ProfileId, string i_Username, string i_Email, string i_Location, string i_Language)
        {
            Provider = i_Provider;
            ProfileId = i_ProfileId;
            Username = i_Username;
            Email = i_Email;
            Location = i_Location;
            Language = i_Language;
        }

        public Provider Provider { get; private set; }

        public string ProfileId { get; private set; }

        public string Username { get; private set; }

        public string Email { get; private set; }

        public string Location { get; private set; }

        public string Language { get; private set; }
    }

    /// <summary>
    /// The profile's events: the initialization and login ones are events (+= / -=); the invite ones are plain
    /// delegate fields, which the game assigns with =.
    /// </summary>
    public static class ProfileEvents
    {
        public static event Action OnSoomlaProfileInitialized;
        public static event Action<UserProfile, bool, string> OnLoginFinished;
        public static event Action<Provider, string, bool, string> OnLoginFailed;

        public static Action<Provider, string> OnInviteStarted;
        public static Action<Provider, string, List<string>, string> OnInviteFinished;
        public static Action<Provider, string, string> OnInviteFailed;
        public static Action<Provider, string> OnInviteCancelled;

        static ProfileEvents()
        {
            Host.Resetting += () =>
            {
                OnSoomlaProfileInitialized = null;
                OnLoginFinished = null;
                OnLoginFailed = null;
                OnInviteStarted = null;
                OnInviteFinished = null;
                OnInviteFailed = null;
                OnInviteCancelled = null;
            };
        }

        internal static void RaiseSoomlaProfileInitialized() => OnSoomlaProfileInitialized?.Invoke();

        internal static void RaiseLoginFinished(UserProfile i_UserProfile, bool i_AutoLogin, string i_Payload) => OnLoginFinished?.Invoke(i_UserProfile, i_AutoLogin, i_Payload);
    }

    /// <summary>Sign-in and posting to a social network (stand-in).</summary>
    public static class SoomlaProfile
    {
        /// <summary>How many friends the stand-in picks in the invite dialog.</summary>
        private const int k_InvitedFriendsCount = 3;

        private static UserProfile m_User;
        private static int m_InviteRequests;

        static SoomlaProfile()
        {
            Host.Resetting += () =>
            {
                m_User = null;
                m_InviteRequests = 0;
            };
        }

        /// <summary>Starts the profile service; OnSoomlaProfileInitialized is raised at the next frame.</summary>
        public static void Initialize()
        {
            DOTween.CallLater(ProfileEvents.RaiseSoomlaProfileInitialized);
        }

        /// <summary>Signs in the stand-in user and raises OnLoginFinished (not an auto login, empty payload).</summary>
        public static void Login(Provider i_Provider)
        {
            m_User = new UserProfile(i_Provider, "standin-user-1", "StandInPlayer", "player@example.com", "Nowhere", "en");
            ServiceLine.Say("[" + name(i_Provider) + "] signed in as " + m_User.Username);
            ProfileEvents.RaiseLoginFinished(m_User, false, string.Empty);
        }

        /// <summary>Whether a user is signed in to that network.</summary>
        public static bool IsLoggedIn(Provider i_Provider)
        {
            return m_User != null && m_User.Provider == i_Provider;
        }

        /// <summary>The signed-in user, null when nobody is signed in.</summary>
        public static UserProfile GetStoredUserProfile(Provider i_Provider)
        {
            return IsLoggedIn(i_Provider) ? m_User : null;
        }

        /// <summary>Posts an image with a message, then calls i_Success (the stand-in gives no reward).</summary>
        public static void UploadImage(Provider i_Provider, string i_Message, string i_FileName, Texture2D i_Texture, string i_Payload, Reward i_Reward, Action i_Success)
        {
            ServiceLine.Say("[" + name(i_Provider) + "] image posted: " + i_FileName + " \"" + i_Message + "\"");
            i_Success?.Invoke();
        }

        /// <summary>Likes a page.</summary>
        public static void Like(Provider i_Provider, string i_PageId)
        {
            ServiceLine.Say("[" + name(i_Provider) + "] page liked: " + i_PageId);
        }

        /// <summary>Shares a text through the device's share dialog.</summary>
        public static void MultiShare(string i_Text)
        {
            ServiceLine.Say("[Share] shared: \"" + i_Text + "\"");
        }

        /// <summary>
        /// Opens the invite dialog: OnInviteStarted, then OnInviteFinished with the friends the stand-in picked.
        /// </summary>
        public static void Invite(Provider i_Provider, string i_InviteMessage, string i_DialogTitle, string i_Payload)
        {
            ProfileEvents.OnInviteStarted?.Invoke(i_Provider, i_Payload);
            var recipients = new List<string>();
            for (int i = 1; i <= k_InvitedFriendsCount; i++)
            {
                recipients.Add("standin-friend-" + i);
            }

            m_InviteRequests++;
            ServiceLine.Say("[" + name(i_Provider) + "] invite \"" + i_InviteMessage + "\" sent to " + recipients.Count + " friends");
            ProfileEvents.OnInviteFinished?.Invoke(i_Provider, "standin-invite-" + m_InviteRequests, recipients, i_Payload);
        }

        private static string name(Provider i_Provider)
        {
            return i_Provider == Provider.FACEBOOK ? "Facebook" : i_Provider.ToString();
        }
    }
}
