using System;
using System.Data.Linq;
using System.Globalization;

namespace Dratezo.Tools
{
    /// <summary>
    /// Helpers shared by the data layer, the business layer and the program.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Turns a stored row-version text (hex, with or without "0x", or a plain number) into
        /// the 8-byte timestamp the parameter procedures compare with. Empty text gives zero, so
        /// every row counts as newer.
        /// </summary>
        public static Binary StringToTimestamp(this string text)
        {
            ulong stamp = 0;
            if (!string.IsNullOrEmpty(text))
            {
                string s = text.Trim();
                if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                    stamp = ulong.Parse(s.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                else if (!ulong.TryParse(s, NumberStyles.None, CultureInfo.InvariantCulture, out stamp))
                    stamp = ulong.Parse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            byte[] bytes = BitConverter.GetBytes(stamp);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            return new Binary(bytes);
        }
    }
}
