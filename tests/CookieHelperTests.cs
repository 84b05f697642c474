/*
 * Tests CookieHelper: cookies set for a URI are read back only for that host, the configured
 * cookie is found by name on the configured cookie domain, clearing session cookies empties the
 * store, and a blank cookie domain finds nothing. InternetSetCookie writes a cookie straight into
 * the WinINet store, which shows that cookies set outside CookieHelper are found too.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using Telbeno.Lmo.Common;
using Xunit;

namespace Telbeno.Lmo.Helper.Tests
{
    public class CookieHelperTests
    {
        [DllImport("wininet.dll")]
        private static extern bool InternetSetCookie(string url, string cookieName, string cookieData);

        private static string[] Names(CookieContainer container, Uri uri)
        {
            // Cookies become name=value strings and are sorted, so comparisons ignore the order
            // the container returns them in.
            return container.GetCookies(uri).Cast<Cookie>().Select(cookie => cookie.Name + "=" + cookie.Value).OrderBy(pair => pair).ToArray();
        }

        [Fact]
        public void SetCookiesAreReadBackForTheirHostOnly()
        {
            var uri = new Uri("http://cookies-one.localhost/page");
            // A 300-character value checks that long values come back whole.
            var longValue = new string('v', 300);

            CookieHelper.SetCookies(uri, new CookieCollection { new Cookie("first", "1"), new Cookie("second", longValue) });

            Assert.Equal(new[] { "first=1", "second=" + longValue }, Names(CookieHelper.GetUriCookieContainer(uri), uri));
            // A host with no cookies gives null rather than an empty container.
            Assert.Null(CookieHelper.GetUriCookieContainer(new Uri("http://cookies-other.localhost/")));
            Assert.Throws<ArgumentNullException>(() => CookieHelper.GetUriCookieContainer(null));
        }

        [Fact]
        public void TelbenoCookieIsFoundOnceSetForTheCookieDomain()
        {
            var domain = new Uri(TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("CookieDomainUrl"));
            var name = TelbenoConfiguration.TelbenoConfigurationInstance.GetSingleValue("LNRMCookieName");
            // Clearing first keeps cookies from other tests out. The cookie set through WinINet
            // carries HttpOnly and is still expected to be found.
            CookieHelper.ClearSessionCookies();
            InternetSetCookie(domain.AbsoluteUri, name, "token; HttpOnly");
            Assert.True(CookieHelper.IsTelbenoCookieFound());
            CookieHelper.ClearSessionCookies();
            // A cookie with another name on the same domain does not count.
            CookieHelper.SetCookies(domain, new CookieCollection { new Cookie("other", "x") });
            Assert.False(CookieHelper.IsTelbenoCookieFound());

            CookieHelper.SetCookies(domain, new CookieCollection { new Cookie(name, "token") });

            Assert.True(CookieHelper.IsTelbenoCookieFound());
            // Cleared again so that later tests do not see the cookie.
            CookieHelper.ClearSessionCookies();
        }

        [Fact]
        public void ClearingSessionCookiesDropsThem()
        {
            var uri = new Uri("http://cookies-session.localhost/");
            CookieHelper.SetCookies(uri, new CookieCollection { new Cookie("session", "1") });

            Assert.True(CookieHelper.ClearSessionCookies());

            Assert.Null(CookieHelper.GetUriCookieContainer(uri));
        }

        [Fact]
        public void NoCookieDomainConfiguredMeansNoCookie()
        {
            // The configuration is a singleton read once per application domain, so an edited
            // settings file needs a fresh domain based in a copied folder.
            var folder = Path.Combine(Path.GetTempPath(), "helper-no-cookie-domain");
            Directory.CreateDirectory(folder);
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                // Overwriting lets the test run again over the same folder.
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)), true);
            }
            var settings = Path.Combine(folder, "TelbenoSettings.xml");
            File.WriteAllText(settings, File.ReadAllText(settings).Replace("http://localhost/", ""));
            var domain = AppDomain.CreateDomain("no cookie domain", null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                // The callback runs in the other domain, so its result comes back through that
                // domain's data slot rather than through a captured variable.
                domain.DoCallBack(FindCookieInThisDomain);

                Assert.False((bool)domain.GetData("found"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void FindCookieInThisDomain()
        {
            AppDomain.CurrentDomain.SetData("found", CookieHelper.IsTelbenoCookieFound());
        }
    }
}
