using System.Globalization;

namespace Common.Common
{
    /// <summary>
    /// Number text for the inspector fields, read and written the same on any machine.
    /// </summary>
    public static class Tools
    {
        public const string DefaultStringFormat = "0.###";

        /// <summary>
        /// 0 when the text is not a number, as while a number is being typed ("-", "1e").
        /// </summary>
        public static float ToFloat(string text)
        {
            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0f;
        }

        public static string ToString(float value, string format)
        {
            return value.ToString(format, CultureInfo.InvariantCulture);
        }
    }
}
