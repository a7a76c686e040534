/*
 * Static helpers shared across the game: Unix-time conversion, Base64 and MD5 text encoding,
 * device identifiers, reflection over subclasses, random strings, money rounding and clock-style
 * time formatting. The methods keep no state beyond the Epoch constant and do not call each other.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

namespace ObtaBex
{
    /// <summary>
    /// 游戏框架相关的公共类
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Unix epoch in UTC; every timestamp conversion below measures from it.
        /// </summary>
        static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// UnixTime 时间戳转 DateTime 时间
        /// </summary>
        /// <param name="unixTimeStamp">时间戳</param>
        /// <returns>时间</returns>
        public static DateTime UnixTimeStampToDateTime(long unixTimeStamp)
        {
            // This overload reads the value as milliseconds, while the int overload reads seconds:
            // 1000L is one second past the epoch, but 1000 as an int is 1000 seconds past it.
            return Epoch.AddMilliseconds(unixTimeStamp).ToUniversalTime();
        }

        /// <summary>
        /// UnixTime 时间戳转 DateTime 时间
        /// </summary>
        /// <param name="unixTimeStamp">时间戳</param>
        /// <returns>时间</returns>
        public static DateTime UnixTimeStampToDateTime(this int unixTimeStamp)
        {
            // An extension on int, so it can be called as seconds.UnixTimeStampToDateTime().
            return Epoch.AddSeconds(unixTimeStamp).ToUniversalTime();
        }
        /// <summary>
        /// DateTime 时间 转 UnixTime 时间戳
        /// </summary>
        /// <param name="time">时间</param>
        /// <returns>时间戳</returns>
        public static int DateTimeToUnixTimeStamp(DateTime time)
        {
            // Converts to UTC first, so a Local or Unspecified DateTime is shifted by the
            // machine's offset; the cast drops fractional seconds, so 90.7 seconds past the epoch
            // gives 90.
            return (int)(time.ToUniversalTime() - Epoch).TotalSeconds;
        }

        /// <summary>
        /// Base64加密
        /// </summary>
        /// <param name="s">加密前字符串内容</param>
        public static string Base64Encode(string s)
        {
            // Encodes as UTF-8 first so non-ASCII text round-trips through Base64Decode.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
        }
        /// <summary>
        /// Base64解密
        /// </summary>
        /// <param name="s">解密后字符串内容</param>
        public static string Base64Decode(string s)
        {
            // Input must be valid Base64 or Convert throws FormatException; the bytes are read as
            // UTF-8 to match Base64Encode.
            byte[] b = Convert.FromBase64String(s);
            return Encoding.UTF8.GetString(b);
        }
        //设备唯一标识码
        
        public static string GetDeviceId()
        {
            // On Android the raw identifier is returned; other platforms get a fixed suffix
            // appended to it.
            if(Application.platform == RuntimePlatform.Android)
            {
                return SystemInfo.deviceUniqueIdentifier;
            }else
            {
                return SystemInfo.deviceUniqueIdentifier + "nasa18";
            }
        }
        public static string GetNumberWithDot(float number,bool showFloatValue = false)
         {
             // Always formats with exactly two decimals, rounding 3.14159 to 3.14 and padding 2 to
             // 2.00; the decimal separator follows the current culture.
             return string.Format("{0:0.00}",number);
         }
         public static string GetMd5Hash(string input)
         {
             // Null input returns null instead of a hash.
             if (input == null)
             {
                 return null;
             }
 
             MD5 md5 = MD5.Create();
             // Convert the input string to a byte array and compute the hash.
             byte[] data = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
 
             // Create a new Stringbuilder to collect the bytes
             // and create a string.
             StringBuilder sBuilder = new StringBuilder();
 
             // Loop through each byte of the hashed data
             // and format each one as a hexadecimal string.
             for (int i = 0; i < data.Length; i++)
             {
                 // Two lowercase hex digits per byte, giving a 32-character string for the 16-byte
                 // MD5 hash.
                 sBuilder.Append(data[i].ToString("x2"));
             }
 
             // Return the hexadecimal string.
             return sBuilder.ToString();
         }
        /// <summary>
        /// 根据Type获取程序中类名的集合
        /// </summary>
        public static List<string> GetSubClassName(Type superClassType)
        {
            List<string> classNameList = new List<string>();
            // Only the assembly that defines superClassType is searched, so subclasses in other
            // assemblies are not listed.
            var typeList = Assembly.GetAssembly(superClassType).GetTypes();
            foreach (var type in typeList)
            {
                // IsSubclassOf also matches indirect descendants and excludes the type itself;
                // only short names are collected, without their namespace.
                if (type.IsClass && type.IsSubclassOf(superClassType))
                {
                    classNameList.Add(type.Name);
                }
            }
            return classNameList;
        }
        /// <summary>
        /// 保留数值最后两位小数(因为钱换算为字符串存入存档有精度问题)
        /// </summary>
        public static float FloorFloatLastTwoPlace(float number)
        {
            // Rounds down to two places: 3.456 becomes 345.6, floors to 345, then gives 3.45.
            // Negative values move away from zero, so -1.234 becomes -1.24.
            return Mathf.Floor(number * 100) / 100;
        }

        //----------------------------
        //获取随机字符串方法
        /// <param name="length">获取字符串个数</param>
        /// <param name="useNum">是否包含数字</param>
        /// <param name="useLow">是否包含小写</param>
        /// <param name="useUpp">是否包含大写</param>
        /// <param name="useSpe">是否包含特殊字符，自定义特殊字符内容"!\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~"</param>
        /// <param name="custom">要包含自定义的字符串内容，自动添加到字母前面</param>
        //------------------------------
        public static string GetRandomString(int length, bool useNum, bool useLow, bool useUpp, bool useSpe, string custom = "")
        {
            // Four bytes from the cryptographic generator only seed System.Random, which then
            // picks every character.
            byte[] b = new byte[4];
            new System.Security.Cryptography.RNGCryptoServiceProvider().GetBytes(b);
            System.Random r = new System.Random(BitConverter.ToInt32(b, 0));
            // s starts as null, so a length of 0 or less returns null rather than an empty string.
            string s = null,str= custom;
            // The pool holds custom first, then each enabled set in this order, and a character
            // that appears twice is picked twice as often. At least one source must be non-empty,
            // because an empty pool makes Substring throw.
            if (useNum == true) { str += "0123456789"; }
            if (useLow == true) { str += "abcdefghijklmnopqrstuvwxyz"; }
            if (useUpp == true) { str += "ABCDEFGHIJKLMNOPQRSTUVWXYZ"; }
            if (useSpe == true) { str += "!\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~"; }
            for (int i = 0; i < length; i++)
            {
                s += str.Substring(r.Next(0, str.Length), 1);
            }
            return s;
        }

        //-------------------------------
        //获取设备的AndroidID方法
        //------------------------------
        public static string GetAndroidID()
        {
            // Calls Java through AndroidJavaClass, so it needs the Android player to run.
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
            AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
            // Reads Settings.Secure's android_id through the current activity's ContentResolver.
            string androidID = secure.CallStatic<string>("getString", contentResolver, "android_id");
            Debug.Log("[EQ]Android id " + androidID);
            return androidID;
        }

        /// 转换时间
        /// <summary>
        /// 转换时间
        /// </summary>
        /// <param name="second"></param>
        /// <returns></returns>
        public static string TransTimeSecondIntToString(int second)
        {
            string result = "";
            try
            {
                // 3725 seconds gives hour 1, min 2 and sec 5, formatted as 01:02:05; hours of 100
                // or more print all their digits.
                int hour = second / 3600;
                int min = second % 3600 / 60;
                int sec = second % 60;
                if (hour < 10)
                {
                    result = result + "0" + hour.ToString();
                }
                else
                {
                    result += hour.ToString();
                }
                result += ":";
                if (min < 10)
                {
                    result = result + "0" + min.ToString();
                }
                else
                {
                    result += min.ToString();
                }
                result += ":";
                if (sec < 10)
                {
                    result = result + "0" + sec.ToString();
                }
                else
                {
                    result += sec.ToString();
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("Catch:" + e.Message);
            }
            return result;
        }
        public static string TransTimeSecondIntToStringWithMin(int second)
        {
            string result = "";
            try
            {
                // The modulo drops whole hours, so 3725 seconds gives 02:05, the same as 125
                // seconds.
                int min = second % 3600 / 60;
                int sec = second % 60;
                if (min < 10)
                {
                    result = result + "0" + min.ToString();
                }
                else
                {
                    result += min.ToString();
                }
                result += ":";
                if (sec < 10)
                {
                    result = result + "0" + sec.ToString();
                }
                else
                {
                    result += sec.ToString();
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("Catch:" + e.Message);
            }
            return result;
        }
    }
}
