using System;
using UnityEngine;

/// <summary>
/// The account this device signs in with, kept in PlayerPrefs: the user id the line server gave
/// it, this device's mobile id and the mobile id the account was first made on. Used statically,
/// never registered.
/// </summary>
public class AccountProxy
{
    const string USER_ID = "GK_ACCOUNT_USER_ID";
    const string MOBILE_ID = "GK_ACCOUNT_MOBILE_ID";
    const string ORG_MOBILE_ID = "GK_ACCOUNT_ORG_MOBILE_ID";

    /// <summary>
    /// 0 while the device has no account yet. A developer's test account (DevLogin) comes first.
    /// </summary>
    public static int UserID
    {
        get
        {
            int test;
            if (int.TryParse(Settings.testUserId, out test))
            {
                return test;
            }
            return PlayerPrefs.GetInt(USER_ID, 0);
        }
        set { PlayerPrefs.SetInt(USER_ID, value); }
    }

    /// <summary>
    /// This device's id, made on first use and kept from then on; a developer's test account's id
    /// (DevLogin) comes first.
    /// </summary>
    public static string MobileID
    {
        get
        {
            if (!string.IsNullOrEmpty(Settings.testMobileId))
            {
                return Settings.testMobileId;
            }
            if (!PlayerPrefs.HasKey(MOBILE_ID))
            {
                PlayerPrefs.SetString(MOBILE_ID, Guid.NewGuid().ToString("N"));
            }
            return PlayerPrefs.GetString(MOBILE_ID);
        }
    }

    /// <summary>
    /// Empty while the account has no original device.
    /// </summary>
    public static string OrgMobileID
    {
        get { return PlayerPrefs.GetString(ORG_MOBILE_ID, string.Empty); }
        set { PlayerPrefs.SetString(ORG_MOBILE_ID, value); }
    }

    /// <summary>
    /// Forgets the account, so the next sign-in starts from this device alone.
    /// </summary>
    public static void ResetAccountInfo()
    {
        PlayerPrefs.DeleteKey(USER_ID);
        PlayerPrefs.DeleteKey(ORG_MOBILE_ID);
    }
}
