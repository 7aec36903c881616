using System.Globalization;
using System.Text;
using UnityEngine;

namespace DraviBex.Utils
{
    /// <summary>One shared builder for texts made each frame, and number texts.</summary>
    public static class StringCache
    {
        public static readonly StringBuilder builder = new StringBuilder();

        public static string ToStringFast(this int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Appends the time left as hours, minutes and seconds to the builder.</summary>
        public static void ConcatTime(System.TimeSpan time, DraviBex.Localization.LocalizationData localization)
        {
            builder.Append(' ').Append((int) time.TotalHours).Append(localization.Get("h"))
                .Append(' ').Append(time.Minutes).Append(localization.Get("m"))
                .Append(' ').Append(time.Seconds).Append(localization.Get("s"));
        }
    }

    public static class ColorUnitls
    {
        /// <summary>The color as RRGGBBAA hex digits, as rich text takes it.</summary>
        public static string ColorToHex(Color color)
        {
            return string.Concat(Byte(color.r), Byte(color.g), Byte(color.b), Byte(color.a));
        }

        private static string Byte(float channel)
        {
            return Mathf.RoundToInt(Mathf.Clamp01(channel) * 255f).ToString("X2");
        }
    }
}

public static class StringBuilderExtensions
{
    /// <summary>Appends the format filled with the values and hands the builder back.</summary>
    public static StringBuilder ConcatFormat(this StringBuilder builder, string format, params object[] values)
    {
        return builder.AppendFormat(CultureInfo.InvariantCulture, format, values);
    }
}

public static class GameObjectExtensions
{
    /// <summary>SetActive that does nothing when the object already is in that state.</summary>
    public static void SetActiveFast(this GameObject gameObject, bool value)
    {
        if (gameObject.activeSelf != value)
            gameObject.SetActive(value);
    }

    /// <summary>The first object under this one, at any depth, that has the name.</summary>
    public static GameObject FindInChildren(this GameObject gameObject, string name)
    {
        foreach (Transform child in gameObject.transform)
        {
            var found = child.gameObject.name == name ? child.gameObject : child.gameObject.FindInChildren(name);
            if (found != null)
                return found;
        }
        return null;
    }
}
