/*
 * Tests CustomMessageBox by showing it through its Show overloads and answering it as a user
 * would. ShowAndAnswer starts a timer before the blocking Show call; the timer finds the open box
 * and hands it to a callback that reads or changes its controls and then clicks or closes it,
 * after which Show returns its result. The tests cover captions, icons, button texts and results,
 * buttons that are never shown, and the don't-show-again check boxes, which are offered and saved
 * to the preferences only under some adaptations.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LN.LMO.Shared.Contracts.Data;
using Telbeno.Lmo.Common;
using Xunit;

namespace Telbeno.Lmo.Helper.Tests
{
    public class CustomMessageBoxTests
    {
        /// <summary>
        /// Shows a message box on a UI thread and, once it is up, reads it and then acts on it as
        /// the user would.
        /// </summary>
        private static CustomMessageReturn ShowAndAnswer(Func<CustomMessageReturn> show, Action<CustomMessageBox> answer)
        {
            // Stays NotSet if Show returns without a button being clicked.
            var result = CustomMessageReturn.NotSet;
            Ui.Run(() =>
            {
                // The Windows Forms timer ticks on this thread's message loop, which keeps running
                // while Show blocks. It polls every 100 ms until the box is visible.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    var box = Application.OpenForms.OfType<CustomMessageBox>().FirstOrDefault();
                    if (box != null && box.Visible)
                    {
                        // Stopped before answering, so the box is answered only once even if
                        // answering takes longer than a tick.
                        timer.Stop();
                        answer(box);
                    }
                };
                timer.Start();
                // If Show returns without showing a box, the callback never runs and the timer is
                // simply disposed.
                result = show();
                timer.Dispose();
            });
            return result;
        }

        private static T Control<T>(Form box, string name) where T : Control
        {
            // Searches child controls too; Single throws unless exactly one control has the name.
            return (T)box.Controls.Find(name, true).Single();
        }

        private static void Click(Form box, string name)
        {
            Control<Button>(box, name).PerformClick();
        }

        [Fact]
        public void ShowsTheMessageAndReturnsTheButtonClicked()
        {
            string caption = null, message = null, continueText = null, cancelText = null;
            bool iconShown = true;

            // The three-argument overload with OkCancel shows no icon, and Continue returns
            // Continue.
            var continued = ShowAndAnswer(() => CustomMessageBox.Show("Check the whole document?", "Check", CustomMessageButtons.OkCancel), box =>
            {
                caption = box.Text;
                message = Control<Label>(box, "lblMessage").Text;
                iconShown = Control<PictureBox>(box, "pictureIcon").Visible;
                Click(box, "Continue");
            });
            // With GcdRangeContinueCancel, the two buttons are relabelled for choosing either the
            // selected text or the full document.
            var cancelled = ShowAndAnswer(() => CustomMessageBox.Show("Warning text", "Check", CustomMessageButtons.GcdRangeContinueCancel, CustomMessageIcons.Warning), box =>
            {
                continueText = Control<Button>(box, "Continue").Text;
                cancelText = Control<Button>(box, "Cancel").Text;
                Assert.NotNull(Control<PictureBox>(box, "pictureIcon").Image);
                Click(box, "Cancel");
            });
            // Closing the box without a button leaves the result NotSet.
            var closed = ShowAndAnswer(() => CustomMessageBox.Show("Info", "Check", CustomMessageButtons.OkCancel, CustomMessageIcons.Information, false, false), box => box.Close());

            Assert.Equal(CustomMessageReturn.Continue, continued);
            Assert.Equal("Check", caption);
            Assert.Equal("Check the whole document?", message);
            Assert.False(iconShown);
            Assert.Equal(CustomMessageReturn.Cancel, cancelled);
            Assert.Equal("Use Selected Text", continueText);
            Assert.Equal("Use Full Document", cancelText);
            Assert.Equal(CustomMessageReturn.NotSet, closed);
        }

        [Fact]
        public void RakeCheckBoxLeavesOneOkButtonThatCancels()
        {
            bool continueShown = true;
            string okText = null;

            // A true sixth argument hides Continue and turns Cancel into a single OK button, whose
            // click still returns Cancel.
            var result = ShowAndAnswer(() => CustomMessageBox.Show("Summary", "Rake", CustomMessageButtons.OkCancel, CustomMessageIcons.None, false, true), box =>
            {
                continueShown = Control<Button>(box, "Continue").Visible;
                okText = Control<Button>(box, "Cancel").Text;
                Click(box, "Cancel");
            });

            Assert.False(continueShown);
            Assert.Equal("OK", okText);
            Assert.Equal(CustomMessageReturn.Cancel, result);
        }

        [Fact]
        public void UnlistedButtonsReturnNotSetWithoutShowing()
        {
            var shown = false;

            // The three-argument overload does not show GcdRangeContinueCancel, although the
            // overload with an icon in the first test does.
            var result = ShowAndAnswer(() => CustomMessageBox.Show("Message", "Caption", CustomMessageButtons.GcdRangeContinueCancel), box =>
            {
                shown = true;
                box.Close();
            });

            Assert.Equal(CustomMessageReturn.NotSet, result);
            Assert.False(shown);
        }

        [Theory]
        [InlineData(TelbenoAdaptation.Canada)]
        [InlineData(TelbenoAdaptation.CRC)]
        public void DontShowAgainIsSavedInTheNotifications(TelbenoAdaptation adaptation)
        {
            // Signing in and saving the user's preferences gives the box preferences to write to.
            UserFolder.SignIn();
            Preferences.Current.SavePreferences(new UserPreferenceDataResponse { UserPreferenceXml = UserFolder.Preferences, DefaultPreferenceXml = UserFolder.DefaultPreferences }, false);
            // The configuration is one shared instance, so the changed adaptation is put back in
            // the finally block.
            TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation = adaptation;
            try
            {
                var shown = false;
                // A true fifth argument offers the general check box and not the rake one.
                // Checking it and continuing saves showswitchingpanebox as False.
                ShowAndAnswer(() => CustomMessageBox.Show("Switching panes", "Pane", CustomMessageButtons.OkCancel, CustomMessageIcons.Information, true, false), box =>
                {
                    shown = Control<CheckBox>(box, "DonotShowCheckBox").Visible && !Control<CheckBox>(box, "DonotShowCheckBoxForRake").Visible;
                    Control<CheckBox>(box, "DonotShowCheckBox").Checked = true;
                    Click(box, "Continue");
                });
                Assert.True(shown);
                Assert.False(Preferences.Current.ShowNotificationMessageBox);
                Assert.Equal("False", Preferences.Current.UserPreferencesElement.Element("notifications").Element("showswitchingpanebox").Attribute("value").Value);

                // The rake check box is saved even when the box is left through its OK button,
                // which returns Cancel.
                ShowAndAnswer(() => CustomMessageBox.Show("Summary", "Rake", CustomMessageButtons.OkCancel, CustomMessageIcons.None, false, true), box =>
                {
                    Control<CheckBox>(box, "DonotShowCheckBoxForRake").Checked = true;
                    Click(box, "Cancel");
                });
                Assert.False(Preferences.Current.ShowWordRakeMessageBox);
            }
            finally
            {
                // Later tests then see ZalsaRen rather than Canada or CRC.
                TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation = TelbenoAdaptation.ZalsaRen;
            }
        }

        [Fact]
        public void OtherAdaptationsDoNotOfferDontShowAgain()
        {
            UserFolder.SignIn();
            var offered = true;

            // Both the fifth and sixth arguments are true, yet under the adaptation the
            // configuration now holds, neither check box is expected to show.
            ShowAndAnswer(() => CustomMessageBox.Show("Switching panes", "Pane", CustomMessageButtons.OkCancel, CustomMessageIcons.Information, true, true), box =>
            {
                offered = Control<CheckBox>(box, "DonotShowCheckBox").Visible || Control<CheckBox>(box, "DonotShowCheckBoxForRake").Visible;
                Click(box, "Cancel");
            });

            Assert.False(offered);
        }
    }
}
