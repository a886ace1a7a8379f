/*
 * Helpers for showing byte counts, escaping query-string values and fetching a URL's body as text.
 */
using System;
using System.Net;
using System.Text;

namespace Zalnetor.Upgrader.Common
{
    public static class Utils
    {
        private static readonly string[] Units = { "bytes", "KB", "MB", "GB", "TB" };

        public static string FormatBytes(long bytes)
        {
            double size = bytes;
            int unit = 0;
            // Divides by 1024 until the value is below 1024 or the unit is TB. For example, 1536
            // divides once to 1.5 with unit 1 (KB).
            while (size >= 1024 && unit < Units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            // Counts under 1024 print the exact integer. Larger ones round to two decimals with
            // trailing zeros dropped, so 5 MB prints "5 MB".
            return (unit == 0 ? bytes.ToString() : size.ToString("0.##")) + " " + Units[unit];
        }

        public static string UrlEncode(string str)
        {
            // Null becomes "", so a missing field gives an empty parameter instead of an
            // exception.
            return Uri.EscapeDataString(str ?? "");
        }

        /// <summary>HTTP GET of url; the body decoded with the named encoding.</summary>
        public static string DownLoadHtml(string url, string encoding)
        {
            using (WebClient client = new WebClient())
            {
                // An unknown encoding name throws here. Download failures reach the caller as
                // WebException.
                client.Encoding = Encoding.GetEncoding(encoding);
                return client.DownloadString(url);
            }
        }
    }
}
