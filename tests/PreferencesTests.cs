/*
 * Tests the Preferences.Current instance against the files that the UserFolder helper writes:
 * stored user preferences, defaults, entitlement, client data and an LSA config. Each test first
 * signs in or out through UserFolder and only then reads Preferences.Current, so the asserted
 * values come from the files of that state. Saving goes through SavePreferences,
 * SaveEntitlementXml and the other Save methods; the tests then check the properties and, where
 * values are stored encrypted, decrypt the files with CommonFunctions.Decrypt. Handlers added to
 * the shared instance are removed in finally blocks so they don't fire during later tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using LN.LMO.Shared.Contracts.Data;
using Telbeno.Lmo.Common;
using Xunit;

namespace Telbeno.Lmo.Helper.Tests
{
    public class PreferencesTests
    {
        [Fact]
        public void LoadsTheStoredPreferencesOfTheSignedInUser()
        {
            UserFolder.SignIn();
            var preferences = Preferences.Current;

            // The user id matches the signed-in user, and the entitlement fields (Matters,
            // CustomerId "C-7") come from the stored entitlement.
            Assert.Equal(UserFolder.UserId, preferences.CurrentTelbenoUserId);
            Assert.True(preferences.TelbenoUserEntitlement.Matters);
            Assert.Equal("C-7", preferences.TelbenoUserEntitlement.CustomerId);
            Assert.True(preferences.IsCcfShepSignal);
            Assert.True(preferences.IncludeHyperlinkinGCD);
            Assert.False(preferences.OnlyShowNegativeSignalsGCD);
            Assert.True(preferences.IncludeSignalParentheicalInLinkToCites);
            Assert.True(preferences.CreateLinksonCaseCitations);
            Assert.True(preferences.ShowNotificationMessageBox);
            Assert.Equal(120, preferences.GadgetZoomValue);
            Assert.Equal(100, preferences.CqZoomValue);
            Assert.Equal("a;b", preferences.PracticeAdviceModules);
            Assert.True(preferences.CaseCitationsVisible);
            Assert.True(preferences.Judgesvisible);
            Assert.False(preferences.Companiesvisible);
            // Only "judges" is listed among the background features, which agrees with
            // Judgesvisible being true and Companiesvisible false.
            Assert.Equal(new[] { "judges" }, preferences.EntityBackgroundFeatures.Select(feature => feature.Attribute("value").Value));
            Assert.Equal("All States", preferences.DefaultJurisdiction.JurisdictionTitle);
            Assert.Equal("statutes", preferences.DefaultContentType.ContentTypeId);
            // The stored default jurisdiction list carries both a Federal choice and a tribal
            // court titled "Tribal".
            Assert.NotNull(preferences.DefaultJurisdictionList.Federal);
            Assert.Equal("Tribal", preferences.DefaultJurisdictionList.TribalCourt.Title);
            Assert.Equal("Table", preferences.DefaultGetCitedDocs.Value);
            Assert.Equal("true", preferences.DefaultLinkToCites.Value);
            Assert.Equal("Court Rules", preferences.DefaultCitationFormat.Value);
            Assert.Equal("Cases", preferences.SearchTab.Value);
            Assert.True(preferences.ExcludeCitationsInDocHeading);
            Assert.False(preferences.IsEventLogDisabled);
            Assert.False(preferences.ShowVersionAlert);
            Assert.Contains("Other Authorities", preferences.TableOfAuthoritiesUIXml);
        }

        [Fact]
        public void SignedOutUsesTheFeatureDefaultEntitlementAndTheConfiguration()
        {
            UserFolder.SignOut();
            var preferences = Preferences.Current;

            // Signed out, the user id is Constants.None and the entitlement is a non-null default
            // with Matters false, while the jurisdiction, content type and feature values come
            // from the defaults and the configuration, since there is no user preferences element.
            Assert.Equal(Constants.None, preferences.CurrentTelbenoUserId);
            Assert.NotNull(preferences.TelbenoUserEntitlement);
            Assert.False(preferences.TelbenoUserEntitlement.Matters);
            Assert.Null(preferences.UserPreferencesElement);
            Assert.Equal("All Jurisdictions", preferences.DefaultJurisdiction.JurisdictionTitle);
            Assert.Equal("All Jurisdictions", preferences.DefaultJurisdictionList.AllJurisdiction.Title);
            Assert.Equal("cases", preferences.DefaultContentType.ContentTypeId);
            Assert.True(preferences.Companiesvisible);
            // The signed-out feature list has seven entries, and Companies is visible, unlike for
            // the stored user.
            Assert.Equal(7, preferences.BackgroundFeatures.Count());
            Assert.True(preferences.ShowVersionAlert);
        }

        [Fact]
        public void SavingAppliesTheNewPreferencesAndRaisesTheEvents()
        {
            UserFolder.SignIn();
            var preferences = Preferences.Current;
            UserPreferenceDataResponse updated = null, savedToDb = null;
            Preferences.PreferenceXmlUpdated onUpdated = response => updated = response;
            Preferences.PreferenceXmlUpdatedtoDB onSaved = response => savedToDb = response;
            preferences.OnPreferenceUpdated += onUpdated;
            preferences.OnPreferenceUpdatedSavetoDB += onSaved;
            try
            {
                var user = XElement.Parse(UserFolder.Preferences);
                // Adds a companies checkbox and raises the gadget zoom from 120 to 150, so the
                // assertions after the save show the new XML was applied.
                user.Element("backgroundfeatures").Add(new XElement("checkbox", new XAttribute("value", "companies"), "Companies"));
                user.Element("gadgetzoom").SetAttributeValue("value", "150");
                var response = new UserPreferenceDataResponse { UserPreferenceXml = user.ToString(), DefaultPreferenceXml = UserFolder.DefaultPreferences };

                // Both flags set, so both the update event and the save-to-database event are
                // expected, each with the very same response object.
                preferences.SavePreferences(response, true, true);

                Assert.Same(response, updated);
                Assert.Same(response, savedToDb);
                Assert.True(preferences.Companiesvisible);
                Assert.Equal(150, preferences.GadgetZoomValue);
                // The test leaves the CCF zoom untouched, and it still reads 90 after the save.
                Assert.Equal(90, preferences.CcfZoomValue);
            }
            finally
            {
                preferences.OnPreferenceUpdated -= onUpdated;
                preferences.OnPreferenceUpdatedSavetoDB -= onSaved;
            }
        }

        [Fact]
        public void SavingWithoutUserPreferencesRebuildsThemFromTheDefaultsAndTheConfiguration()
        {
            UserFolder.SignIn();
            // Removes the stored user preferences so that the save below has only the default XML
            // to work from.
            File.Delete(UserFolder.Path + Constants.UserPreferencePath);

            Preferences.Current.SavePreferences(new UserPreferenceDataResponse { DefaultPreferenceXml = UserFolder.DefaultPreferences }, false);

            // Reads Current again after the save; every value checked here comes from the defaults
            // and the configuration, e.g. caseName "Italic" and citation format "Standard".
            var preferences = Preferences.Current;
            Assert.True(preferences.Companiesvisible);
            Assert.True(preferences.Clausesvisible);
            Assert.Equal("Standard", preferences.DefaultCitationFormat.Value);
            Assert.Equal("Italic", preferences.CaseName.Attribute("value").Value);
            Assert.Equal("True", preferences.UseIdInShortFormCitation.Attribute("value").Value);
        }

        [Fact]
        public void SignInStoresTheUserIdAndEntitlementEncrypted()
        {
            UserFolder.SignOut();
            var preferences = Preferences.Current;
            UserEntitlement raised = null;
            Preferences.EntitlementUpdated onEntitlement = entitlement => raised = entitlement;
            preferences.OnEntitlementUpdated += onEntitlement;
            try
            {
                preferences.SaveCurrentTelbenoUserId("new-user");
                // The entitlement is passed wrapped in a <Response> root.
                preferences.SaveEntitlementXml("<Response>" + UserFolder.Entitlement + "</Response>");
            }
            finally
            {
                preferences.OnEntitlementUpdated -= onEntitlement;
            }

            // Reads the common client data file straight from disk to check what was stored, not
            // what the properties return.
            var clientData = XDocument.Load(UserFolder.Path + Constants.CommonClientDataPath).Root;
            var storedUserId = clientData.Element(Constants.CurrentUserIdKey).Attribute(Constants.Value).Value;
            var storedEntitlement = clientData.Element(Constants.EntitlementNode).Attribute(Constants.Value).Value;
            // The stored user id differs from the plain value but decrypts back to "new-user"; the
            // stored entitlement has no readable "Matters" yet decrypts to text with
            // <Matters>true</Matters>.
            Assert.NotEqual("new-user", storedUserId);
            Assert.Equal("new-user", CommonFunctions.Decrypt(storedUserId));
            Assert.DoesNotContain("Matters", storedEntitlement);
            Assert.Contains("<Matters>true</Matters>", CommonFunctions.Decrypt(storedEntitlement));
            // The event hands out the same entitlement object that the property now holds.
            Assert.Same(preferences.TelbenoUserEntitlement, raised);
            Assert.True(raised.LPA);
            Assert.Equal("1000540,1000542", preferences.GetEntitlementMappingForCurrentUser());
        }

        [Fact]
        public void KeepsTheGuidTheSignInDialogSizeAndTheSessionId()
        {
            UserFolder.SignIn();
            var preferences = Preferences.Current;
            var guid = Guid.NewGuid();

            preferences.SaveCurrentGuid(guid.ToString());
            // Both sizes are passed as strings: "480.5" reads back as 480.5 and "640" as 640.
            preferences.SaveSignInDialogSize("480.5", "640");

            Assert.Equal(guid, preferences.GetCurrentGuid);
            Assert.Equal(guid.ToString(), preferences.CurrentGuid);
            Assert.Equal(480.5, preferences.SignInDialogHeight);
            Assert.Equal(640, preferences.SignInDialogWidth);

            Directory.CreateDirectory(UserFolder.Path + "LA");
            // The Tokens file holds the session XML escaped as element text, and the id read from
            // it is "S-99".
            File.WriteAllText(UserFolder.Path + "LA/Tokens.xml", "<Tokens>&lt;Session&gt;&lt;SessionId&gt;S-99&lt;/SessionId&gt;&lt;/Session&gt;</Tokens>");
            // Setting null makes the next read look up the session id again; with the tokens file
            // present the result is "LMOLA_" + "S-99".
            preferences.LNSessionId = null;
            Assert.Equal("LMOLA_S-99", preferences.LNSessionId);

            File.Delete(UserFolder.Path + "LA/Tokens.xml");
            // With the tokens file gone, the next read falls back to a newly generated GUID
            // string.
            preferences.LNSessionId = null;
            Guid generated;
            Assert.True(Guid.TryParse(preferences.LNSessionId, out generated));
        }

        [Fact]
        public void LsaFirmDetailsRoundTripThroughTheLsaConfigFile()
        {
            // Writes an LSA config file whose four entries all have empty values before signing
            // in.
            new XElement("lsaconfig",
                new XElement(Constants.LsaFappUrl, new XAttribute(Constants.Value, "")),
                new XElement(Constants.CustomerId, new XAttribute(Constants.Value, "")),
                new XElement(Constants.CategoryName, new XAttribute(Constants.Value, "")),
                new XElement(Constants.ResultsName, new XAttribute(Constants.Value, "")))
                .Save(UserFolder.Path + Constants.LsaConfigPath);
            UserFolder.SignIn();
            var preferences = Preferences.Current;
            preferences.LsaFappUrl = "https://localhost/fapp";
            preferences.CategoryName = "Litigation";
            preferences.ResultsName = "Briefs";

            preferences.SaveLsaFappDetails();
            // Clears the three fields and the customer id, so the values seen after
            // SetLsaFappDetails can only come from the file saved just before.
            preferences.LsaFappUrl = preferences.CategoryName = preferences.ResultsName = null;
            preferences.TelbenoUserEntitlement.CustomerId = null;
            preferences.SetLsaFappDetails();

            Assert.Equal("https://localhost/fapp", preferences.LsaFappUrl);
            Assert.Equal("Litigation", preferences.CategoryName);
            Assert.Equal("Briefs", preferences.ResultsName);
            Assert.Equal("C-7", preferences.TelbenoUserEntitlement.CustomerId);
            // The customer id is stored encrypted in the LSA config file and decrypts to "C-7".
            var storedCustomerId = XDocument.Load(UserFolder.Path + Constants.LsaConfigPath).Root.Element(Constants.CustomerId).Attribute(Constants.Value).Value;
            Assert.Equal("C-7", CommonFunctions.Decrypt(storedCustomerId));

            preferences.LocalLsaState = LSAState.LSAIsEnabled;
            // Saving with true while the state is enabled leaves an empty URL and category after
            // reloading and turns the state to disabled; ResultsName is not checked in this case.
            preferences.SaveLsaFappDetails(true);
            preferences.SetLsaFappDetails();

            Assert.Equal(string.Empty, preferences.LsaFappUrl);
            Assert.Equal(string.Empty, preferences.CategoryName);
            Assert.Equal(LSAState.LSAIsDisabled, preferences.LocalLsaState);
            File.Delete(UserFolder.Path + Constants.LsaConfigPath);
        }

        [Fact]
        public void CitationFormatIsUpdatedOnlyWhenItDiffersFromTheDefaults()
        {
            UserFolder.SignIn();
            var preferences = Preferences.Current;
            var user = XElement.Parse(UserFolder.Preferences);

            // Saving the unchanged stored preferences gives false; the second save differs only in
            // the caseName value, and that alone gives true.
            preferences.SavePreferences(new UserPreferenceDataResponse { UserPreferenceXml = user.ToString(), DefaultPreferenceXml = UserFolder.DefaultPreferences }, false);
            Assert.False(preferences.IsCitationFormatSettingUpdated());

            user.Element("citationformat").Element("caseName").SetAttributeValue("value", "Italic");
            preferences.SavePreferences(new UserPreferenceDataResponse { UserPreferenceXml = user.ToString(), DefaultPreferenceXml = UserFolder.DefaultPreferences }, false);
            Assert.True(preferences.IsCitationFormatSettingUpdated());
        }

        [Fact]
        public void StoredClientIdHidesTheClientIdPromptForMattersUsers()
        {
            // For the signed-in user, a stored client id "CLIENT-1" hides the client id prompt
            // even with displayClientId set, while an empty one shows it.
            UserFolder.SignIn(clientIdValue: "CLIENT-1", displayClientId: true);
            Assert.False(Preferences.Current.DisplayClientID);

            UserFolder.SignIn(clientIdValue: "", displayClientId: true);
            Assert.True(Preferences.Current.DisplayClientID);
        }

        [Fact]
        public void AnEntitlementThatCannotBeReadGivesNoneAndTheRestStillLoads()
        {
            // Decrypt gives an empty string both for plain text and for a well-formed base64
            // string that does not decrypt.
            Assert.Equal(string.Empty, CommonFunctions.Decrypt("not protected"));
            Assert.Equal(string.Empty, CommonFunctions.Decrypt(Convert.ToBase64String(new byte[] { 1, 2, 3, 4 })));

            UserFolder.SignIn(entitlement: "not an entitlement");

            // An unreadable entitlement leaves TelbenoUserEntitlement null, yet the user
            // preferences still load, e.g. the default jurisdiction "All States".
            Assert.Null(Preferences.Current.TelbenoUserEntitlement);
            Assert.NotNull(Preferences.Current.UserPreferencesElement);
            Assert.Equal("All States", Preferences.Current.DefaultJurisdiction.JurisdictionTitle);
        }
    }
}
