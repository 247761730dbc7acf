/*
 * Static settings read by platform code. They cover the identity pool, push application ARNs and
 * console project identifiers returned as fixed strings, AWS region names for the identity and SNS
 * services, a notification icon name, and switches for rating and install tracking.
 */
using UnityEngine;
using Amazon;

public class GKPlatformConsts {
	public static string IDENTITY_POOL_ID
	{
		get{ return "YOUR_IDENTITY_POOL_ID"; }
	}

	/*开发环境的套餐*/
	public static string IOS_PLATFORM_APPLICATION_ARN
	{
		get{ return "YOUR_IOS_SANDBOX_PLATFORM_APPLICATION_ARN"; }
	}

	/*release环境的证书*/
	public static string IOS_PLATFORM_APPLICATION_ARN_RELEASE
	{
		get{ return "YOUR_IOS_PLATFORM_APPLICATION_ARN"; }
	}

	public static string ANDROID_PLATFORM_APPLICATION_ARN
	{
		get{ return "YOUR_ANDROID_PLATFORM_APPLICATION_ARN"; }
	}

	public static string GOOGLE_CONSOLE_PROJECT_ID
	{
		get{ return "YOUR_GOOGLE_CONSOLE_PROJECT_ID"; }
	}

	/// <summary>
	/// Both region getters return the AWS SDK system name of the EU West 1 endpoint, so identity
	/// and SNS calls share one region.
	/// </summary>
	public static string CognitoIdentityRegion
	{
		get{ return Amazon.RegionEndpoint.EUWest1.SystemName; }
	}

	public static string SNSRegion
	{
		get{ return Amazon.RegionEndpoint.EUWest1.SystemName; }
	}

    // 引导5星好评
	public static bool isHelpshiftRate{
        get{return false;}
    }

	public static string RATEAPPWITHURL_IOS{
        get{
         return string.Empty;
        }
    }

	public static string RATEAPPWITHURL_ANDROID{
        get{ return string.Empty; }
    }


	public static string APPSFLYER_KEY{
		get{
			return string.Empty;
		}
	}

	public static string APPSFLYER_APPID_IOS{
		get{
			return string.Empty;
		}
	}

	public static string APPSFLYER_APPID_ANDROID{
		get{
			return string.Empty;
		}
	}

	public static string ANDROID_NOTIFICATION_ICON{
		get{
			return "notify_icon_large";
		}
	}

    public static bool isAppsFlayerOpen
    {
        get
        {
            return false;
        }
    }
}
