using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Net;

namespace Veldedex.Tools
{
    /// <summary>
    /// IE Cookie 操作类
    /// </summary>
    public class CookieManager
    {
        #region 使用wininit.dll中InternetSetCookie和InternetGetCookie操作cookies
        /// <summary>
        /// CharSet.Auto selects the Unicode WinINet entry points on NT-based Windows, so the
        /// strings are passed as UTF-16.
        /// </summary>
        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool InternetSetCookie(string lpszUrl, string lpszCookieName, string lpszCookieData);

        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool InternetGetCookie(string lpszUrl, string lpszCookieName, StringBuilder lpCookieData, ref uint lpdwSize);
        #endregion

        #region 本地测试用
        /// <summary>
        /// 本地测试用
        /// </summary>
        public void Test()
        { 
            setIECookie("http://www.fundsite.example", "veltatralogin", "YOUR_LOGIN_TOKEN");
            setIECookie("http://www.fundsite.example", "LoginInfo", "AdvisorName=demo&Email=demo@fundsite.example&Status=0");
        }
        #endregion 

        #region 获取Cookie

        /// <summary>
        /// 获取IE中Cookie到指定Cookie容器中
        /// </summary>
        /// <param name="url">url</param>
        /// <param name="container">Cookie容器</param>
        public static void getIECookie(string url, CookieContainer container)
        {
            //获取url对应的IE中cookies
            string cookie = getIECookie(url);
            // The WinINet result has the form "a=1; b=2", so splitting on ';' yields one
            // name=value item per cookie.
            string cookieStr = cookie;
            //创建一个cookie数组
            string[] cookItemAry = cookieStr.Split(';');
            foreach (string str in cookItemAry)
            {
                //创建一个cookie对象
                int k = str.IndexOf("=");
                // Items without '=' (for example the unused space padding) are skipped rather than
                // added as empty cookies.
                if (k < 0)
                    continue;
                // Only the first '=' separates name from value, so a value such as "x=1&y=2" stays
                // whole.
                string cookname = str.Substring(0, k).Trim();
                string cookvalue = str.Substring(k + 1).Trim();

                Cookie cook = new Cookie(cookname, cookvalue);
                Uri uri = new Uri(url);
                string domain = "http://" + uri.Host;
                container.Add(new Uri(domain), cook);
            }
        }

        /// <summary>
        /// 从IE中获取指定url对应的Cookie
        /// </summary>
        /// <param name="url">url</param>
        /// <returns>Cookie</returns>
        public static string getIECookie(string url)
        {
            // The buffer starts with 4096 characters and the size passed in is that length;
            // WinINet writes the required size back into output.
            StringBuilder cookie = new StringBuilder(new string(' ', 4096), 4096);
            uint output = (uint)cookie.Length;
            InternetGetCookie(url, null, cookie, ref output);
            // A larger reported size means the first call did not fit, so capacity grows to that
            // size and the call is repeated.
            if (output > 4096)
            {
                cookie.Capacity = (int)output;
                InternetGetCookie(url, null, cookie, ref output);
            }
            return cookie.ToString();
        }
        #endregion

        #region 设置cookie
        /// <summary>
        /// 设置多个cookie到IE中
        /// </summary>
        /// <param name="url">要设置cookie的url</param>
        /// <param name="cookieName">要设置的Cookie集合</param>
        /// <param name="cookieValue">要设置的Cookie对应值集合</param>
        public static void setIECookie(string url, string[] cookieName, string[] cookieValue)
        {
            // cookieValue must be at least as long as cookieName, since each name is paired with
            // the value at the same index.
            int i = cookieName.Length;
            for (int j = 0; j < i; j++)
            {
                string name = cookieName[j];
                string value = cookieValue[j];
                setIECookie(url, name, value);
            }
        }

        /// <summary>
        /// 设置Cookie到IE中
        /// </summary>
        /// <param name="url">要设置Cookie的url</param>
        /// <param name="name">要设置的cookie名称</param>
        /// <param name="value">要设置的cookie对应值</param>
        /// <returns>是否设置成功，成功：true，失败：false</returns>
        public static bool setIECookie(string url, string name, string value)
        {
            //默认过期时间为距离当前日期时间一天以后过期
            DateTime dtEffectiveDate = DateTime.Now.AddDays(1);
            DateTime dtUniversal = dtEffectiveDate.ToUniversalTime();
            // The "r" format gives the RFC 1123 shape "ddd, dd MMM yyyy HH:mm:ss GMT", which is
            // why the time is converted to UTC first.
            string cookieString = string.Format("{0}; expires={1};", value, dtUniversal.ToString("r"));//"r"标准格式

            return InternetSetCookie(url, name, cookieString);
        }

        /// <summary>
        /// 设置Cookie到IE中
        /// </summary>
        /// <param name="url">要设置Cookie的url</param>
        /// <param name="name">要设置的cookie名称</param>
        /// <param name="value">要设置的cookie对应值</param>
        /// <param name="dtEffectiveDate">Cookie有效期</param>
        /// <returns>是否设置成功，成功：true，失败：false</returns>
        public static bool setIECookie(string url, string name, string value, DateTime dtEffectiveDate)
        {
            DateTime dtUniversal = dtEffectiveDate.ToUniversalTime();
            string cookieString = string.Format("{0}; expires={1};", value, dtUniversal.ToString("r"));

            return InternetSetCookie(url, name, cookieString);
        }
        #endregion

        /// <summary>
        /// 设置cookie
        /// </summary>
        /// <param name="response"></param>
        public static void setIECookie(HttpWebResponse response)
        {
            // GetValues returns null when the response has no Set-Cookie header, and then nothing
            // is written.
            var sessionCookieHeaders = response.Headers.GetValues("Set-Cookie");

            if (sessionCookieHeaders != null)
            {
                // There are 50 fixed slots, so a response carrying more than 50 cookies does not
                // fit.
                string[] cname = new string[50];
                string[] cavalue = new string[50];
                int i = 0;

                foreach (Cookie cook in response.Cookies)
                {
                    cname[i++] = cook.Name;
                }

                foreach (var sessionCookieHeader in sessionCookieHeaders)
                {
                    for (int m = 0; m < i; m++)
                    {
                        // The capture runs from "name=" to the end of the header, so attributes
                        // such as path or expires stay in the stored value. Only a header that
                        // matches sets the value.
                        var match = System.Text.RegularExpressions.Regex.Match(
                        sessionCookieHeader,
                        cname[m] + "=(.*?)$",
                        System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        if (match.Success)
                            cavalue[m] = match.Groups[1].ToString();
                    }
                }

                // The loop stops at the first unused slot, which is the count of cookies collected
                // above.
                for (int m = 0; cname[m] != null; m++)
                {
                    // This goes through the overload that sets a one-day expiry.
                    setIECookie(response.ResponseUri.ToString(), cname[m], cavalue[m]);
                }
            }
        }
    }
}
