using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// Static helpers: wire strings, time, the data folder, MD5, logging and struct marshalling.
/// </summary>
public class Utility
{
    private static System.Random random = new System.Random();
    private const string RANDOM_CHARS = "abcdefghijklmnopqrstuvwxyz0123456789";

    /// <summary>
    /// A fixed-width UTF-8 wire string: the text ends at the first NUL.
    /// </summary>
    public static string BytesToString(byte[] bytes)
    {
        if (bytes == null)
        {
            return string.Empty;
        }
        int len = Array.IndexOf(bytes, (byte)0);
        return Encoding.UTF8.GetString(bytes, 0, len < 0 ? bytes.Length : len);
    }

    public static byte[] StringToBytes(string str)
    {
        return Encoding.UTF8.GetBytes(str ?? string.Empty);
    }

    public static void DebugStr(string str)
    {
        UnityEngine.Debug.Log(str);
    }

    public static void WarnStr(string str)
    {
        UnityEngine.Debug.LogWarning(str);
    }

    public static void ErrorStr(string str)
    {
        UnityEngine.Debug.LogError(str);
    }

    /// <summary>
    /// The writable data folder, ending with '/': GAME_DATA_PATH if set, else "data/" under the
    /// current directory. Created when missing.
    /// </summary>
    public static string GetDataPath()
    {
        string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
        if (string.IsNullOrEmpty(path))
        {
            path = Path.Combine(Directory.GetCurrentDirectory(), "data");
        }
        path = path.Replace('\\', '/');
        if (!path.EndsWith("/"))
        {
            path += "/";
        }
        Directory.CreateDirectory(path);
        return path;
    }

    /// <summary>
    /// Seconds to a "hh:mm:ss" countdown.
    /// </summary>
    public static string IntToTime(int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
    }

    /// <summary>
    /// UTC seconds to local date text in the given format (e.g. Consts.DATE_SECOND).
    /// </summary>
    public static string UTCToTimeString(int utc, string format)
    {
        return DateTimeOffset.FromUnixTimeSeconds(utc).LocalDateTime.ToString(format);
    }

    public static long GetNowUTC()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// Seconds from now until the given hour (local time) the given number of days later.
    /// </summary>
    public static long GetNextDaysTime(int days, int hour)
    {
        DateTime now = DateTime.Now;
        DateTime then = now.Date.AddDays(days).AddHours(hour);
        return (long)(then - now).TotalSeconds;
    }

    /// <summary>
    /// 1234567 to "1,234,567".
    /// </summary>
    public static string UlongToStringComma(ulong value)
    {
        return value.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
    }

    public static ulong StringCommaToUlong(string str)
    {
        ulong value = 0;
        ulong.TryParse(str.Replace(",", string.Empty), out value);
        return value;
    }

    public static void UnloadAndGC()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// Lower-case hex MD5 of the UTF-8 bytes of a string.
    /// </summary>
    public static string MD5Encrypt(string str)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(str));
        return Convert.ToHexString(hash).ToLowerInvariant();
    }

    /// <summary>
    /// A random key for signed web requests.
    /// </summary>
    public static string GetRandomStr()
    {
        return RandomChars(16);
    }

    /// <summary>
    /// A random file name (without extension) for stored images.
    /// </summary>
    public static string CreateRandomString()
    {
        return DateTime.Now.ToString("yyyyMMddHHmmss") + RandomChars(8);
    }

    private static string RandomChars(int count)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < count; i++)
        {
            sb.Append(RANDOM_CHARS[random.Next(RANDOM_CHARS.Length)]);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Decodes "\uXXXX" escapes of a web reply.
    /// </summary>
    public static string GetStringFromUnicode(string str)
    {
        return System.Text.RegularExpressions.Regex.Replace(str, @"\\u([0-9a-fA-F]{4})",
            m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
    }

    /// <summary>
    /// Copies the first bytes into a struct of the given type (its marshalled layout).
    /// </summary>
    public static object BytesToStruct(byte[] bytes, Type type)
    {
        int size = Marshal.SizeOf(type);
        IntPtr buffer = Marshal.AllocHGlobal(size);
        try
        {
            Marshal.Copy(bytes, 0, buffer, size);
            return Marshal.PtrToStructure(buffer, type);
        }
        finally
        {
            Marshal.FreeHGlobal(buffer);
        }
    }
}
