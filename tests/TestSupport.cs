/*
 * Test helpers that stage a signed-in or signed-out user by writing client data and preference XML
 * into the configured user folder, then make the shared Preferences singleton reload from those
 * files. SignIn and SignOut both set the adaptation on the configuration singleton before touching
 * any path. LogRecorder captures Trace output for as long as it is registered. Ui.Run executes a
 * delegate on a separate STA thread, waits for it, and rethrows any failure on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml.Linq;
using Telbeno.Lmo.Common;
using Telbeno.Lmo.Helper;
using Xunit;

// The tests share the Preferences and TelbenoConfiguration singletons and the user folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Telbeno.Lmo.Helper.Tests
{
    /// <summary>
    /// Writes the files the sign-in service and the add-in leave in the user folder, and reloads
    /// the preferences from them.
    /// </summary>
    internal static class UserFolder
    {
        public const string UserId = "user-42";

        public const string Entitlement = "<UserEntitlement><Matters>true</Matters><LsaFirm>false</LsaFirm><LPA>true</LPA><LPAOnly>false</LPAOnly><CustomerId>C-7</CustomerId></UserEntitlement>";

        /// <summary>
        /// Single quotes in the literal are replaced by double quotes, so the parsed XML ends up
        /// with ordinary double-quoted attributes.
        /// </summary>
        public static readonly string Preferences = @"<preferences>
  <jurisdiction id='3' code='STA' title='All States' HeaderName='All States'>
    <jurisdiction id='31' code='CA' title='California' />
    <jurisdiction id='32' code='NY' title='New York' />
    <jurisdiction id='33' code='TX' title='Texas' />
  </jurisdiction>
  <contenttype id='statutes' title='Statutes and Regulations' />
  <jurisdictions>
    <jurisdiction id='2' code='FED' title='Federal' HeaderName='Federal' selected='true' tribal='true' />
  </jurisdictions>
  <citationformat>
    <defaultformat value='Court Rules' />
    <caseName value='Underline' />
    <useIdInShortFormatCitation value='True' />
    <CCFWithShepSignal value='true' />
  </citationformat>
  <getciteddocs><defaultformat value='Table' /><includeHyperlinkinGCD value='true' /></getciteddocs>
  <linktocites><includesignalparentheticalsinLTC value='true' /><createlinksoncasecites value='true' /></linktocites>
  <search value='Cases' />
  <gadgetzoom value='120' />
  <practiceadvicemodules><checkbox value='b'>Beta</checkbox><checkbox value='a'>Alpha</checkbox><checkbox value='none' /></practiceadvicemodules>
  <backgroundfeatures><checkbox value='citation'>Case Citations and Names</checkbox><checkbox value='judges'>Judges</checkbox></backgroundfeatures>
  <notifications><showswitchingpanebox value='True' /></notifications>
  <eventsandpins><trackevent value='true' /></eventsandpins>
  <tableofauthorities><excludecitationsindocheading value='true' /></tableofauthorities>
  <suppressalertversion value='true' />
</preferences>".Replace('\'', '"');

        /// <summary>
        /// SignIn stores these defaults under a different user id, next to the signed-in user's
        /// entry, so the preferences file holds two user entries.
        /// </summary>
        public static readonly string DefaultPreferences = @"<preferences>
  <citationformat>
    <defaultformat value='Court Rules' />
    <caseName value='Underline' />
    <useIdInShortFormatCitation value='True' />
    <CCFWithShepSignal value='true' />
  </citationformat>
  <backgroundfeatures />
  <ccfzoom value='90' />
</preferences>".Replace('\'', '"');

        /// <summary>
        /// Read from the configuration singleton on every access rather than cached.
        /// </summary>
        public static string Path
        {
            get { return TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoUserFolderPath; }
        }

        /// <summary>
        /// Stores a signed-in user with the given entitlement and preferences, and reloads.
        /// </summary>
        public static void SignIn(string entitlement = Entitlement, string preferences = null, string clientIdValue = "", bool displayClientId = true)
        {
            // The adaptation is set before Path or any configuration folder is read below.
            TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation = TelbenoAdaptation.ZalsaRen;
            // The encrypted id is computed once and reused as the client data's current user and
            // as the key of the user's preferences entry. This keeps the two files pointing at the
            // same user even if encryption is not repeatable.
            var encryptedUserId = CommonFunctions.Encrypt(UserId);
            new XElement("clientdata",
                new XElement(Constants.CurrentUserIdKey, new XAttribute(Constants.Value, encryptedUserId)),
                new XElement(Constants.EntitlementNode, new XAttribute(Constants.Value, CommonFunctions.Encrypt(entitlement))),
                new XElement(Constants.GUIDNode, new XAttribute(Constants.Value, Guid.Empty.ToString())),
                new XElement("clientid", new XAttribute("value", clientIdValue), new XAttribute("display", displayClientId)))
                .Save(Path + Constants.CommonClientDataPath);
            // The first entry belongs to "someone-else" and holds DefaultPreferences. The second
            // belongs to the signed-in user and holds the given preferences, or the Preferences
            // sample when null is passed.
            new XElement("userpreferences",
                new XElement(Constants.CurrentUserIdKey, new XAttribute(Constants.Value, "someone-else"), XElement.Parse(DefaultPreferences)),
                new XElement(Constants.CurrentUserIdKey, new XAttribute(Constants.Value, encryptedUserId), XElement.Parse(preferences ?? Preferences)))
                .Save(Path + Constants.UserPreferencePath);
            Reload();
        }

        /// <summary>
        /// Puts back the client data template (no user signed in) and reloads.
        /// </summary>
        public static void SignOut()
        {
            TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation = TelbenoAdaptation.ZalsaRen;
            // Overwrites the user's client data with the template from the configuration folder.
            // The user preferences file written by SignIn is left in place.
            File.Copy(TelbenoConfiguration.TelbenoConfigurationInstance.TelbenoFolderPath + Constants.CommonClientDataPath, Path + Constants.CommonClientDataPath, true);
            Reload();
        }

        private static void Reload()
        {
            var preferences = Helper.Preferences.Current;
            // Both cached elements are nulled before ResetPreferences, so neither still holds XML
            // from an earlier sign-in when the reset runs.
            preferences.UserPreferencesElement = null;
            preferences.DefaultPreferencesElement = null;
            preferences.ResetPreferences();
        }
    }

    /// <summary>
    /// Collects what the library logs while it is alive.
    /// </summary>
    internal sealed class LogRecorder : TraceListener
    {
        /// <summary>
        /// Each Write and WriteLine call adds its own entry, so a Write followed by a WriteLine
        /// gives two entries. Text joins the entries with "\n".
        /// </summary>
        public readonly List<string> Lines = new List<string>();

        public LogRecorder()
        {
            // Trace.Listeners is process-wide, so the recorder keeps capturing output across tests
            // until it is disposed.
            Trace.Listeners.Add(this);
        }

        public string Text
        {
            get { return string.Join("\n", Lines); }
        }

        public override void Write(string message)
        {
            Lines.Add(message);
        }

        public override void WriteLine(string message)
        {
            Lines.Add(message);
        }

        protected override void Dispose(bool disposing)
        {
            Trace.Listeners.Remove(this);
            base.Dispose(disposing);
        }
    }

    internal static class Ui
    {
        /// <summary>
        /// Runs a piece of user interface code on its own STA thread, as the add-in's UI thread.
        /// </summary>
        public static void Run(Action action)
        {
            // Set inside the thread and read only after Join, which guarantees the assignment is
            // visible here.
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            });
            // The apartment state must be set before Start. Without STA, code that needs a
            // single-threaded apartment fails on this thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                // The thread's exception becomes the InnerException, so the test still reports the
                // original error and stack trace.
                throw new Exception("UI thread failed", failure);
            }
        }
    }
}
