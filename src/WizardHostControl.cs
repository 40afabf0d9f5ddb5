/*
 * Hosts one WizardPage at a time and drives three assigned buttons from it. Button clicks become
 * page events, and the page's answers decide whether the host switches pages. Switching through
 * ActivePage first lets the leaving page cancel, then swaps the page controls and copies the new
 * page's button states onto the buttons. When a SmokeForm is assigned, a borderless top-most form
 * fades in over the host before the swap and fades out after it. The whole fade runs synchronously
 * on the calling thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace CylaRix.Components.Windows.Wizards
{
    public class WizardHostControl : Control
    {
        public WizardHostControl()
        {
        }

        #region Member variables

        private Button nextButton;
        private Button backButton;
        private Button cancelButton;
        private WizardPage activePage;

        private bool handleButtons = true;
        private Form smokeForm = null;
        private int smokeTime = 250;

        #endregion

        [Category("Wizard Framework")]
        [Description("Defines the Next button for this host")]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public Button NextButton
        {
            get { return this.nextButton; }
            set
            {
                // The handler is taken off the old button first. A replaced button then no longer
                // drives this host, and reassigning the same button leaves a single subscription.
                if (this.nextButton != null)
                    this.nextButton.Click -= new EventHandler(this.nextButton_Click);

                this.nextButton = value;

                if (this.nextButton != null)
                    this.nextButton.Click += new EventHandler(this.nextButton_Click);
            }
        }

        [Category("Wizard Framework")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Description("Defines the Back button for this host")]
        [Browsable(true)]
        public Button BackButton
        {
            get { return this.backButton; }
            set
            {
                if (this.backButton != null)
                    this.backButton.Click -= new EventHandler(this.backButton_Click);

                this.backButton = value;

                if (this.backButton != null)
                    this.backButton.Click += new EventHandler(this.backButton_Click);
            }
        }

        [Category("Wizard Framework")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [Description("Defines the Cancel button for this host")]
        public Button CancelButton
        {
            get { return this.cancelButton; }
            set
            {
                if (this.cancelButton != null)
                    this.cancelButton.Click -= new EventHandler(this.cancelButton_Click);

                this.cancelButton = value;

                if (this.cancelButton != null)
                    this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WizardPage ActivePage
        {
            get { return this.activePage; }
            set
            {
                // Decided before anything changes, so the first page assigned, when no page is yet
                // active, is shown without the smoke effect.
                bool useSmoke = (this.activePage != null && this.smokeForm != null);

                if (this.activePage != null)
                {
                    // We only fight for control from the user control if we are to change pages!
                    System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
                    e.Cancel = false;
                    // A handler setting Cancel stops the switch here, before the smoke form or the
                    // controls are touched.
                    this.activePage.OnPageLeaving(e);
                    if (e.Cancel)
                        return;
                }

                if (useSmoke == true)
                {
                    // Needs the host to sit on a form; the smoke form is owned by that form while
                    // it is shown.
                    this.FindForm().AddOwnedForm(this.smokeForm);
                    this.PositionSmokeForm();
                    this.ConfigureSmokeForm();
                    this.smokeForm.Opacity = 0.01;

                    this.smokeForm.Show();
                    // Fades in over half of SmokeTime, covering the page swap that follows.
                    this.FadeOpacity(this.smokeForm, 0.01, 1.0, 100, this.smokeTime / 2);
                }

                if (this.activePage != null)
                {
                    // Detaching the old host first means later ButtonState changes on the leaving
                    // page no longer reach these buttons.
                    this.activePage.SetActiveHost(null);
                    this.Controls.Remove(this.activePage);
                }

                // Assigning the page that is already active still runs it through leaving,
                // removal, re-adding and entering.
                this.activePage = value;

                if (this.activePage != null)
                {
                    this.activePage.SetActiveHost(this);
                    // Runs before the page is added, so the buttons already show the new page's
                    // captions. It needs all three buttons assigned. Assigning null leaves the
                    // buttons as they were.
                    this.UpdateButtonStates();
                    this.activePage.Dock = DockStyle.Fill;
                    this.Controls.Add(this.activePage);
                    Application.DoEvents(); // Give the user control the chance to set it's size
                    this.activePage.OnPageEntered(EventArgs.Empty);
                }

                if (useSmoke == true)
                {
                    // Lets the new page paint under the smoke form before the form is repositioned
                    // and faded out over the other half of SmokeTime.
                    Application.DoEvents();
                    this.PositionSmokeForm();
                    this.FadeOpacity(this.smokeForm, 1.0, 0.01, 100, this.smokeTime / 2);
                    this.smokeForm.Hide();
                    this.FindForm().RemoveOwnedForm(this.smokeForm);
                }
            }
        }

        /// <summary>
        /// When false, clicks on the buttons do nothing, and the caller must invoke PerformNext,
        /// PerformBack or PerformCancel itself.
        /// </summary>
        [DefaultValue(true)]
        [Browsable(true)]
        [Category("Wizard Framework")]
        [Description("Defines whether the host should automatically handle the Button.Click events for the buttons it is assosciated with.")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public Boolean HandleButtons
        {
            get { return this.handleButtons; }
            set { this.handleButtons = value; }
        }

        [BrowsableAttribute(false)]
        [EditorBrowsableAttribute(EditorBrowsableState.Never)]
        [Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Form SmokeForm
        {
            get { return this.smokeForm; }
            set { this.smokeForm = value; }
        }

        [Category("Wizard Framework")]
        [Description("Defines the length of time which smoke effects occur for. To make smoke effect work you must also assign a form to the SmokeForm property.")]
        [Browsable(true)]
        [DefaultValue(250)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public Int32 SmokeTime
        {
            get { return this.smokeTime; }
            set { this.smokeTime = value; }
        }

        /// <summary>
        /// Requires an active page. Its NextClicked handlers pick the next page through TargetPage,
        /// and leaving the target null keeps the current page.
        /// </summary>
        public void PerformNext()
        {
            WizardButtonClickedEventArgs e = new WizardButtonClickedEventArgs();
            this.ActivePage.OnNextClicked(e);

            if (e.Cancel == false && e.TargetPage != null)
                this.ActivePage = e.TargetPage;
        }

        /// <summary>
        /// Same flow as PerformNext, using the page's BackClicked handlers.
        /// </summary>
        public void PerformBack()
        {
            WizardButtonClickedEventArgs e = new WizardButtonClickedEventArgs();
            this.ActivePage.OnBackClicked(e);

            if (e.Cancel == false && e.TargetPage != null)
                this.ActivePage = e.TargetPage;
        }

        /// <summary>
        /// Returns true when no CancelClicked handler set Cancel; the host itself closes nothing.
        /// </summary>
        public Boolean PerformCancel()
        {
            System.ComponentModel.CancelEventArgs e =
                new System.ComponentModel.CancelEventArgs();

            this.ActivePage.OnCancelClicked(e);

            return !e.Cancel;
        }

        internal void UpdateButtonStates()
        {
            this.NextButton.Enabled = this.ActivePage.NextButtonState.Enabled;
            this.NextButton.Text = this.ActivePage.NextButtonState.Text;
            this.NextButton.Visible = this.ActivePage.NextButtonState.Visible;

            this.BackButton.Enabled = this.ActivePage.BackButtonState.Enabled;
            this.BackButton.Text = this.ActivePage.BackButtonState.Text;
            this.BackButton.Visible = this.ActivePage.BackButtonState.Visible;

            this.CancelButton.Enabled = this.ActivePage.CancelButtonState.Enabled;
            this.CancelButton.Text = this.ActivePage.CancelButtonState.Text;
            this.CancelButton.Visible = this.ActivePage.CancelButtonState.Visible;
        }


        #region Event handlers

        private void backButton_Click(object sender, EventArgs e)
        {
            if (this.handleButtons == true)
                this.PerformBack();
        }

        private void nextButton_Click(object sender, EventArgs e)
        {
            if (this.handleButtons == true)
                this.PerformNext();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // The result of PerformCancel is dropped here, so acting on it is left to handlers or
            // direct callers.
            if (this.handleButtons == true)
                this.PerformCancel();
        }

        #endregion


        #region Utility methods

        /// <summary>
        /// Sized to the host and set top-most so it covers the host while pages swap.
        /// </summary>
        private void ConfigureSmokeForm()
        {
            this.smokeForm.FormBorderStyle = FormBorderStyle.None;
            this.smokeForm.Size = this.Size;
            this.smokeForm.Visible = false;
            this.smokeForm.ShowInTaskbar = false;
            this.smokeForm.StartPosition = FormStartPosition.Manual;
            this.smokeForm.TopMost = true;
        }

        private void PositionSmokeForm()
        {
            // Takes the host's Location as a point in the form's client area and converts it to
            // screen coordinates.
            this.smokeForm.Location = this.FindForm().PointToScreen(this.Location);
        }

        private void FadeOpacity(Form form, double start, double finish, int steps, int period)
        {
            // This is integer division. With the default SmokeTime of 250, each half is 125 ms,
            // and 125/100 gives a 1 ms pause per step. Any SmokeTime under 200 gives 0 ms pauses.
            int sleepTime = (period / steps);
            // From 0.01 to 1.0 over 100 steps, the increment is 0.0099, so the last step reaches
            // 1.0.
            double increment = (finish - start) / steps;

            form.Opacity = start;

            for (int i = 0; i < steps; i++)
            {
                form.Opacity += increment;
                Thread.Sleep(sleepTime);
            }
        }

        #endregion
    }
}
