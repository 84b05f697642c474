/*
 * Shows a modal, always-on-top message dialog with two buttons, an optional system icon and
 * optional "don't show again" check boxes, and reports which button closed it. A caller uses one
 * of the static Show overloads. Each overload builds the form, places the label and icon, sets the
 * button captions for the chosen button set and runs ShowDialog. The click handlers record the
 * button in ButtonClicked and close the form, and Show maps that field to a CustomMessageReturn
 * once ShowDialog returns. Ticking a check box writes a flag under the notifications element of
 * the user preferences and saves them at once, while the dialog is still open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Telbeno.Lmo.Helper
{
    public partial class CustomMessageBox : Form
    {
        /// <summary>
        /// Holds the last button pressed. It stays notSet if the dialog is closed any other way,
        /// such as the title-bar close box, and Show then returns NotSet.
        /// </summary>
        private EButtonClicked ButtonClicked = EButtonClicked.notSet;
        private enum EButtonClicked { Cancel, Continue, button3, notSet };

        /// <summary>
        /// Sizing runs after InitializeComponent because it resizes controls that the designer code
        /// creates. The CheckedChanged handlers are attached only here.
        /// </summary>
        public CustomMessageBox()
        {
            InitializeComponent();
            ScaleWindowHeight();
            this.DonotShowCheckBox.CheckedChanged += new System.EventHandler(this.DonotShowCheckBox_CheckedChanged);
            this.DonotShowCheckBoxForRake.CheckedChanged += new System.EventHandler(this.DonotShowCheckBoxForRake_CheckedChanged);
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            this.Continue.Click += new System.EventHandler(this.Continue_Click);
            // Keeps the dialog above windows that are not themselves topmost.
            this.TopMost = true;
        }

        /// <summary>
        /// Enlarges the form to 200 pixels and the label to 100 when the screen DPI is above 96,
        /// giving wrapped text more room. At 96 DPI the designer's 117-pixel client height stays. A
        /// failure while reading DPI is logged and leaves the designer sizes.
        /// </summary>
        private void ScaleWindowHeight()
        {
            try
            {
                float dpiX;
                // CreateGraphics needs a window handle, so this call forces the handle to be
                // created. The Graphics object is disposed as soon as DpiX has been read.
                using (Graphics graphics = this.CreateGraphics())
                {
                    dpiX = graphics.DpiX;
                }

                // At 96 DPI or lower the helper returns 1 and the designer sizes stay. Above 96 it
                // returns more than 1.
                if (GetDPIPercentage(dpiX) != 1)
                {
                    Height = 200;
                    this.lblMessage.Height = 100;
                }
            }
            catch (Exception ex)
            {
                Telbeno.Lmo.Logger.AddInTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Returns 1 for dpiX up to 96, otherwise dpiX / 96. For example, 120 gives 1.25,
        /// 144 gives 1.5 and 192 gives 2.0.
        /// </summary>
        private static double GetDPIPercentage(float dpiX)
        {
            // Stays 0 only on the catch path. The caller compares the result with 1, so a failure
            // here leads it to enlarge the form.
            double result = 0;
            try
            {
                double x = dpiX;
                if (x > 96)
                {
                    result = x / 96;
                }
                else
                {
                    result = 1;
                }
                return result;
            }
            catch (Exception ex)
            {
                Telbeno.Lmo.Logger.AddInTrace.WriteException(ex);
                return result;
            }
        }

        /// <summary>
        /// Records Continue before Close, so the Show overload can read ButtonClicked after
        /// ShowDialog returns and map it to CustomMessageReturn.Continue.
        /// </summary>
        private void Continue_Click(object sender, EventArgs e)
        {
            ButtonClicked = EButtonClicked.Continue;
            this.Close();
        }

        /// <summary>
        /// In the rake OK-only mode this is the only visible button, so pressing OK reports Cancel.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {
            ButtonClicked = EButtonClicked.Cancel;
            this.Close();
        }

        /// <summary>
        /// Keeps notifications/showswitchingpanebox in step with the check box. If the element
        /// exists, its value attribute is updated; if only notifications exists, the element is
        /// added; otherwise both are added. The whole preference set is then saved.
        /// </summary>
        private void DonotShowCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Stores the inverted state as text: a ticked box gives "False" (do not show again),
            // and an unticked box gives "True".
            var checkboxvalue = (DonotShowCheckBox.Checked == false).ToString();

            if (Preferences.Current.UserPreferencesElement.Element("notifications") != null && Preferences.Current.UserPreferencesElement.Element("notifications").Element("showswitchingpanebox") != null)
            {
                Preferences.Current.UserPreferencesElement.Element("notifications").Element("showswitchingpanebox").Attribute("value").Value = checkboxvalue;
            }
            else if (Preferences.Current.UserPreferencesElement.Element("notifications") != null && Preferences.Current.UserPreferencesElement.Element("notifications").Element("showswitchingpanebox") == null)
            {
                Preferences.Current.UserPreferencesElement.Element("notifications").Add(new XElement("showswitchingpanebox", new XAttribute("value", checkboxvalue)));
            }
            else
            {
                Preferences.Current.UserPreferencesElement.Add(new XElement("notifications", new XElement("showswitchingpanebox", new XAttribute("value", checkboxvalue))));
            }

            // The preference XML is serialized after the change above, so the saved copy includes
            // it. The save runs on every toggle, so ticking and then unticking saves twice.
            LN.LMO.Shared.Contracts.Data.UserPreferenceDataResponse saveResponse =
                new LN.LMO.Shared.Contracts.Data.UserPreferenceDataResponse();
            saveResponse.UserPreferenceXml = Preferences.Current.UserPreferencesElement.ToString();
            saveResponse.DefaultPreferenceXml = Preferences.Current.DefaultPreferencesElement.ToString();
            Preferences.Current.SavePreferences(saveResponse, true, true);
        }

        /// <summary>
        /// Follows the same three-way add-or-update and save as DonotShowCheckBox_CheckedChanged,
        /// but for showWordRakeSummaryMessageBox. Both flags live side by side under the same
        /// notifications parent.
        /// </summary>
        private void DonotShowCheckBoxForRake_CheckedChanged(object sender, EventArgs e)
        {
            var checkboxvalue = (DonotShowCheckBoxForRake.Checked == false).ToString();

            if (Preferences.Current.UserPreferencesElement.Element("notifications") != null && Preferences.Current.UserPreferencesElement.Element("notifications").Element("showWordRakeSummaryMessageBox") != null)
            {
                Preferences.Current.UserPreferencesElement.Element("notifications").Element("showWordRakeSummaryMessageBox").Attribute("value").Value = checkboxvalue;
            }
            else if (Preferences.Current.UserPreferencesElement.Element("notifications") != null && Preferences.Current.UserPreferencesElement.Element("notifications").Element("showWordRakeSummaryMessageBox") == null)
            {
                Preferences.Current.UserPreferencesElement.Element("notifications").Add(new XElement("showWordRakeSummaryMessageBox", new XAttribute("value", checkboxvalue)));
            }
            else
            {
                Preferences.Current.UserPreferencesElement.Add(new XElement("notifications", new XElement("showWordRakeSummaryMessageBox", new XAttribute("value", checkboxvalue))));
            }

            LN.LMO.Shared.Contracts.Data.UserPreferenceDataResponse saveResponse =
                new LN.LMO.Shared.Contracts.Data.UserPreferenceDataResponse();
            saveResponse.UserPreferenceXml = Preferences.Current.UserPreferencesElement.ToString();
            saveResponse.DefaultPreferenceXml = Preferences.Current.DefaultPreferencesElement.ToString();
            Preferences.Current.SavePreferences(saveResponse, true, true);
        }

        /// <summary>
        /// This overload shows no icon; the form is disposed once the dialog closes, as in the other overloads.
        /// </summary>
        public static CustomMessageReturn Show(string aMessage, string aCaption, CustomMessageButtons eMessageButtons)
        {
            // The object initializer sets text and hides the icon on controls that
            // InitializeComponent already created. The label then moves to x 20, the left margin
            // used whenever no icon is shown.
            using (CustomMessageBox frm = new CustomMessageBox { Text = aCaption, lblMessage = { Text = aMessage }, pictureIcon = { Visible = false } })
            {
                frm.lblMessage.Location = new Point(20, 12);
                    // Only OkCancel shows the dialog. Any other button set returns NotSet without
                    // the form ever appearing.
                    switch (eMessageButtons)
                {
                    case CustomMessageButtons.OkCancel:
                    frm.Cancel.Text = "Cancel";
                    frm.Continue.Text = "Continue";

                        frm.ShowDialog();
                        // If the form was closed without a button, ButtonClicked is still notSet.
                        // No case matches, and execution falls through to the NotSet return.
                        switch (frm.ButtonClicked)
                        {
                            case EButtonClicked.Cancel:
                                return CustomMessageReturn.Cancel;
                            case EButtonClicked.Continue:
                                return CustomMessageReturn.Continue;
                        }
                    break;
                }
                return CustomMessageReturn.NotSet;
            }
        }

        /// <summary>
        /// Show the messagebox based on the argument that are passed in to it
        /// </summary>
        /// <param name="aMessage">Message that is needed to be shown</param>
        /// <param name="aCaption">Title of the messagebox</param>
        /// <param name="eMessageButtons">The buttons that is needed to be shown</param>
        /// <param name="iMessageIcons">The icon indicating if the messagebox is warning or an information</param>
        public static CustomMessageReturn Show(string aMessage, string aCaption, CustomMessageButtons eMessageButtons, CustomMessageIcons iMessageIcons)
        {
            using (CustomMessageBox frm = new CustomMessageBox())
            {
                int labelposition = 12;

                frm.Text = aCaption;
                frm.lblMessage.Text = aMessage;

                // Messages longer than 60 characters keep y 12 so the wrapped lines start higher;
                // shorter or empty messages get y 20. For example, a 45-character message is
                // placed at y 20 and an 80-character one at y 12.
                labelposition = !string.IsNullOrEmpty(aMessage) && aMessage.Length > 60 ? labelposition : 20;

                frm.lblMessage.TabStop = false;
                // Above 200 characters, the form grows to 200 pixels and the label to 100, the
                // same sizes ScaleWindowHeight uses. A null message skips this step.
                if (aMessage != null && aMessage.Length > 200)
                {
                    frm.Height = 200;
                    frm.lblMessage.Height = 100;
                }
                // The icon is made visible first, so the Information and Warning cases only need
                // to set the image, and the None case hides it again. Any other icon value leaves
                // the icon visible with no image and the label at its designer position.
                frm.pictureIcon.Visible = true;

                switch (iMessageIcons)
                {
                    case CustomMessageIcons.Information:

                        frm.pictureIcon.Image = System.Drawing.SystemIcons.Information.ToBitmap();
                        // At x 77 the text starts just right of the 43-pixel-wide icon, which
                        // begins at x 31.
                        frm.lblMessage.Location = new Point(77, labelposition);

                        break;

                    case CustomMessageIcons.Warning:

                        frm.pictureIcon.Image = System.Drawing.SystemIcons.Warning.ToBitmap();
                        frm.lblMessage.Location = new Point(77, labelposition);

                        break;
                    case CustomMessageIcons.None:
                        frm.pictureIcon.Visible = false;
                        frm.lblMessage.Location = new Point(20, labelposition);
                        break;

                }

                // Any button set other than these two returns NotSet without showing the dialog.
                // The using block disposes the form either way.
                switch (eMessageButtons)
                {
                    case CustomMessageButtons.OkCancel:
                        frm.Cancel.Text = "Cancel";
                        frm.Continue.Text = "Continue";
                        frm.ShowDialog();
                        switch (frm.ButtonClicked)
                        {
                            case EButtonClicked.Cancel:
                                return CustomMessageReturn.Cancel;
                            case EButtonClicked.Continue:
                                return CustomMessageReturn.Continue;
                        }

                        break;

                    // Reuses the same two buttons with other captions: Cancel stands for Use Full
                    // Document and Continue for Use Selected Text.
                    case CustomMessageButtons.GcdRangeContinueCancel:

                        frm.Cancel.Text = "Use Full Document";
                        frm.Continue.Text = "Use Selected Text";
                        // Focuses Use Selected Text so that Enter chooses it. The widths grow from
                        // the designer's 87 pixels to fit the longer captions, and the
                        // right-to-left flow panel keeps Cancel at the right edge.
                        frm.ActiveControl = frm.Continue;
                        frm.Cancel.Width = 125;
                        frm.Continue.Width = 140;

                        frm.ShowDialog();
                        switch (frm.ButtonClicked)
                        {
                            case EButtonClicked.Cancel:
                                return CustomMessageReturn.Cancel;
                            case EButtonClicked.Continue:
                                return CustomMessageReturn.Continue;
                        }

                        break;

                }
            } 
            return CustomMessageReturn.NotSet;
        }

        /// <summary>
        /// Show Custom Message Box window with Actions and Icons.
        /// </summary>
        public static CustomMessageReturn Show(string aMessage, string aCaption, CustomMessageButtons eMessageButtons, CustomMessageIcons iMessageIcons, bool showCheckBox, bool showRakeCheckBox)
        {
            // Lays out the dialog like the four-argument overload, and adds the two "don't show"
            // check boxes and an OK-only mode.
            using (CustomMessageBox frm = new CustomMessageBox())
            {
                int labelposition = 12;

                frm.Text = aCaption;
                frm.lblMessage.Text = aMessage;

                labelposition = !string.IsNullOrEmpty(aMessage) && aMessage.Length > 60 ? labelposition : 20;


                frm.lblMessage.TabStop = false;
                if (aMessage != null && aMessage.Length > 200)
                {
                    frm.Height = 200;
                    frm.lblMessage.Height = 100;
                }
                frm.pictureIcon.Visible = true;

                // The check boxes can appear only under the Canada or CRC adaptation. Elsewhere
                // both boxes stay hidden, as the designer set them, so no preference is written
                // from this dialog.
                if (Telbeno.Lmo.Common.TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation == Telbeno.Lmo.Common.TelbenoAdaptation.Canada || Telbeno.Lmo.Common.TelbenoConfiguration.TelbenoConfigurationInstance.Adaptation == Telbeno.Lmo.Common.TelbenoAdaptation.CRC)
                {
                    if (showCheckBox)
                    {
                        frm.DonotShowCheckBox.Visible = true;
                    }
                    if (showRakeCheckBox)
                    {
                        frm.DonotShowCheckBoxForRake.Visible = true;
                    }
                }

                switch (iMessageIcons)
                {
                    case CustomMessageIcons.Information:

                        frm.pictureIcon.Image = System.Drawing.SystemIcons.Information.ToBitmap();
                        frm.lblMessage.Location = new Point(77, labelposition);

                        break;

                    case CustomMessageIcons.Warning:

                        frm.pictureIcon.Image = System.Drawing.SystemIcons.Warning.ToBitmap();
                        frm.lblMessage.Location = new Point(77, labelposition);

                        break;
                    case CustomMessageIcons.None:
                        frm.pictureIcon.Visible = false;
                        frm.lblMessage.Location = new Point(20, labelposition);
                        break;
                }

                switch (eMessageButtons)
                {
                    case CustomMessageButtons.OkCancel:
                        // Asking for the rake check box turns the dialog into a single OK button:
                        // Cancel is relabelled and Continue hidden, so OK returns Cancel. This
                        // follows showRakeCheckBox even when the adaptation kept the box itself
                        // hidden.
                        if (!showRakeCheckBox)
                        {
                            frm.Cancel.Text = "Cancel";
                            frm.Continue.Text = "Continue";
                        }
                        else
                        {
                            frm.Cancel.Text = "OK";
                            frm.Continue.Visible = false;

                        }
                        frm.ShowDialog();
                        switch (frm.ButtonClicked)
                        {
                            case EButtonClicked.Cancel:
                                return CustomMessageReturn.Cancel;
                            case EButtonClicked.Continue:
                                return CustomMessageReturn.Continue;
                        }

                        break;

                    case CustomMessageButtons.GcdRangeContinueCancel:

                        frm.Cancel.Text = "Use Full Document";
                        frm.Continue.Text = "Use Selected Text";
                        frm.ActiveControl = frm.Continue;
                        frm.Cancel.Width = 125;
                        frm.Continue.Width = 140;

                        frm.ShowDialog();
                        switch (frm.ButtonClicked)
                        {
                            case EButtonClicked.Cancel:
                                return CustomMessageReturn.Cancel;
                            case EButtonClicked.Continue:
                                return CustomMessageReturn.Continue;
                        }

                        break;

                }
            } 
            // Reached when the dialog closed without a button press, or when the button set was
            // not one of the handled ones.
            return CustomMessageReturn.NotSet;
        }
    }
}
