/*
 * Reads, writes and clears cookies in the native cookie store through NativeMethods, and reports
 * whether a configured cookie is present. IsTelbenoCookieFound reads a domain URL and a cookie
 * name from TelbenoConfiguration. It asks GetUriCookieContainer for that URL's cookies and scans
 * them by name. GetUriCookieContainer makes two native reads, each retried once with a larger
 * buffer, turns each cookie string into a CookieContainer and merges the second into the first.
 * SetCookies writes a collection's name/value pairs back, and ClearSessionCookies ends the session
 * in one native call. All members are static and share no state; failures are logged to AddInTrace
 * and become false or null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using Telbeno.Lmo.Common;
using TelbenoLogger = Telbeno.Lmo.Logger;

namespace Telbeno.Lmo.Helper
{
    /// <summary>
    /// CookieHelper class
    /// </summary>
    public static class CookieHelper
    {
        /// <summary>
        /// Determines whether telbeno cookie exists or not
        /// </summary>
        /// <returns>true if successful othewise false</returns>
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "cookiecontainer")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "ccollection")]
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "IsTelbenoCookieFound")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static bool IsTelbenoCookieFound()
        {
            // Only CookieException and ArgumentNullException are caught here; others, such as the
            // UriFormatException that new Uri throws for a malformed domain setting, reach the
            // caller.
            try
            {
                // Load the url
                string telbenoCookiedomain = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("CookieDomainUrl");
                string telbenoCookieName = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("LNRMCookieName");

                // Only the domain is checked; a null cookie name is not rejected and simply never
                // matches in the loop below.
                if (string.IsNullOrEmpty(telbenoCookiedomain))
                {
                    return false;
                }

                // The same URL is used to read and to query, so GetCookies returns the cookies the
                // container holds for that URI's domain and path.
                CookieContainer uriCookieContainer = GetUriCookieContainer(new Uri(telbenoCookiedomain));
                CookieCollection uriCookieCollection = null;
                if (uriCookieContainer != null)
                {
                    uriCookieCollection = uriCookieContainer.GetCookies(new Uri(telbenoCookiedomain));
                    // An empty collection is logged and treated the same as a null one.
                    if (uriCookieCollection != null && uriCookieCollection.Count > 0)
                    {
                        foreach (Cookie uriCookie in uriCookieCollection)
                        {
                            // The stored name is trimmed but the configured name is not, and
                            // string.Equals is ordinal and case-sensitive; the first match returns
                            // true.
                            if (uriCookie.Name.Trim().Equals(telbenoCookieName))
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        TelbenoLogger.AddInTrace.WriteError(Resources.CollectionNullFailureMsg);
                        return false;
                    }
                }
                else
                {
                    TelbenoLogger.AddInTrace.WriteError(Resources.CookieContainerNullFailureMsg);
                    return false;
                }
            }
            catch (CookieException urlError)
            {
                TelbenoLogger.AddInTrace.WriteException(urlError);
                TelbenoLogger.AddInTrace.WriteError(Resources.TelbenoCookieFoundFailureMsg);
                return false;
            }
            catch (ArgumentNullException argNullError)
            {
                TelbenoLogger.AddInTrace.WriteException(argNullError);
                TelbenoLogger.AddInTrace.WriteError(Resources.TelbenoCookieFoundFailureMsg);
                return false;
            }

            // Reached when cookies were found but none had the configured name.
            return false;
        }

        /// <summary>
        /// A null uri becomes an empty URL string and a null collection writes nothing; only each
        /// cookie's Name and Value are passed on, not its domain, path or expiry.
        /// </summary>
        public static void SetCookies(Uri uri, CookieCollection col)
        {
            string urlString = string.Empty;
            if (uri != null)
            {
                urlString = uri.AbsoluteUri;
            }

            if (col != null)
            {
                foreach (Cookie cookie in col)
                {
                    NativeMethods.InternetSetCookie(urlString, cookie.Name, cookie.Value);
                }
            }
        }
        /// <summary>
        /// Returns null when the first read fails or yields nothing; otherwise returns the first
        /// read's container with the second read's cookies added when both produced data.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "GetUriCookieContainer")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static CookieContainer GetUriCookieContainer(Uri uri)
        {
            try
            {
                if (uri == null)
                {
                    throw new ArgumentNullException("uri", "Empty url passed for cookie container location");
                }

                CookieContainer cookies = null;

                // The code treats datasize after a failed call as the size to retry with; a
                // negative value ends the read.
                const int MaxCookieSize = 256;
                int datasize = MaxCookieSize;
                StringBuilder cookieData = new StringBuilder(datasize);
                // The two reads differ: this one passes the flag value 8192 to
                // InternetGetCookieEx, the later one uses InternetGetCookie.
                if (!NativeMethods.InternetGetCookieEx(uri.ToString(), null, cookieData, ref datasize, 8192, IntPtr.Zero))
                {
                    if (datasize < 0)
                    {
                        return null;
                    }

                    // Allocate stringBuilder large enough to hold the cookie
                    cookieData = new StringBuilder(datasize);
                    if (!NativeMethods.InternetGetCookieEx(uri.ToString(), null, cookieData, ref datasize, 8192, IntPtr.Zero))
                    {
                        return null;
                    }
                }

                // Empty data leaves cookies null.
                if (cookieData.Length > 0)
                {
                    // Arguments are capacity 200, per-domain capacity 200 and maximum cookie size
                    // 4096.
                    cookies = new CookieContainer(200, 200, 4096);
                    cookieData.Replace(',', ' ');
                    // CookieContainer.SetCookies expects comma-separated headers, so commas inside
                    // values become spaces first and then the '; ' separators become commas: "a=1;
                    // b=x,y" becomes "a=1; b=x y" and then "a=1, b=x y". A malformed result throws
                    // CookieException, which is not caught here and reaches IsTelbenoCookieFound.
                    cookies.SetCookies(uri, cookieData.ToString().Replace(';', ','));
                }

                CookieContainer httpOnlyCookies = null;
                // datasize goes back to the initial 256 before the second read.
                datasize = MaxCookieSize;
                
                if (!NativeMethods.InternetGetCookie(uri.ToString(), null, cookieData, ref datasize))
                {
                    // Without plain cookies the cookies read above are returned as they are.
                    if (datasize < 0)
                    {
                        return cookies;
                    }

                    // Allocate stringBuilder large enough to hold the cookie
                    cookieData = new StringBuilder(datasize);
                    if (!NativeMethods.InternetGetCookie(uri.ToString(), null, cookieData, ref datasize))
                    {
                        return cookies;
                    }
                }

                if (cookieData.Length > 0)
                {
                    httpOnlyCookies = new CookieContainer(200, 200, 4096);
                    cookieData.Replace(',', ' ');
                    httpOnlyCookies.SetCookies(uri, cookieData.ToString().Replace(';', ','));
                }

                // Merging happens only when both reads produced containers; otherwise cookies from
                // the first read is returned as it stands.
                if (httpOnlyCookies != null && cookies != null)
                {
                    CookieCollection cookiesCol = httpOnlyCookies.GetCookies(uri);
                    foreach (Cookie cookie in cookiesCol)
                    {
                        // CookieContainer.Add replaces a cookie with the same name, domain and
                        // path, so a cookie found by both reads remains once, carrying the second
                        // read's value.
                        cookies.Add(cookie);
                    }
                }

                return cookies;
            }
            catch (ArgumentOutOfRangeException e)
            {
                TelbenoLogger.AddInTrace.WriteException(e);
                TelbenoLogger.AddInTrace.WriteError(Resources.UriCookieContainerFailureMsg);
                return null;
            }
            catch (InsufficientMemoryException e)
            {
                TelbenoLogger.AddInTrace.WriteException(e);
                TelbenoLogger.AddInTrace.WriteError(Resources.UriCookieContainerFailureMsg);
                return null;
            }
            catch (InvalidComObjectException e)
            {
                TelbenoLogger.AddInTrace.WriteException(e);
                TelbenoLogger.AddInTrace.WriteError(Resources.UriCookieContainerFailureMsg);
                return null;
            }
        }

        /// <summary>
        /// Returns the native call's result; any exception is logged and turned into false.
        /// </summary>
        public static bool ClearSessionCookies()
        {
            try
            {
                // Clear the session cookies
                // http://msdn.microsoft.com/en-us/library/windows/desktop/aa384059%28v=vs.85%29.aspx                
                // 42 is the equivalent integer value for INTERNET_OPTION_END_BROWSER_SESSION
                return NativeMethods.InternetSetOption(IntPtr.Zero, 42, IntPtr.Zero, 0);
            }
            catch (Exception ex)
            {
                TelbenoLogger.AddInTrace.WriteException(ex);
                return false;
            }
        }
    }
}
