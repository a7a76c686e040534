/*
 * Fallback support implementation that never touches native code: getters return fixed placeholder
 * strings or empty strings, and every action is a no-op.
 */
using System;

namespace Bramero.Sdk
{
	class SupportDefaultManager : ISupport
	{
		public string GetCountryCode()
		{
			return "US";
		}

		public string GetChannel()
		{
			return "organic";
		}

		public string GetSystemVersion()
		{
            return "unkonwn";
        }

		/// <summary>
		/// The callback is never invoked, so callers waiting on a login result here never receive
		/// one.
		/// </summary>
		public void FacebookLogin(Action<FbLoginResult> onMessageCallBack)
		{
		}

		public void AppleLogin(Action<AppleLoginResult> onMessageCallBack)
		{
		}

		public string GetAppVersionName()
		{
            // Hard-coded version string, not read from the build.
            return "1.0.1";
        }

		public string GetDeviceId()
		{
            return "";
        }

		public void RateUs()
		{
        }

		public string GetDeepLinkUrlScheme()
		{
            return "";
        }

		public string getKeychainValueWithKey(string key)
		{
            return "";
        }

		public void setKeychainValue(string key, string value)
		{
        }

		public void FacebookLogout()
		{
        }

		public string GetConversionData()
		{
            return "";
        }

		public string GetiOSIDFA()
		{
            return "";
        }

		public string GetiOSIDFV()
		{
            return "";
        }
    }
}
