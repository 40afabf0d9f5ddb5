/*
 * A user control that acts as one wizard page and that the host calls into. It owns three
 * ButtonState objects describing the Next, Back and Cancel buttons, and it raises page and button
 * events. While a host is attached through SetActiveHost, any change to one of the button states
 * is pushed straight back to that host's buttons. Handlers of the click events answer through the
 * event arguments by setting Cancel or a TargetPage.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace CylaRix.Components.Windows.Wizards
{
    public class WizardPage : UserControl
    {
        /// <summary>
        /// Created with each page, so every page starts with all three buttons enabled, visible and
        /// showing the localized default captions.
        /// </summary>
        private ButtonState nextButtonState = new ButtonState(true, true, ButtonStyle.NextButton);
        private ButtonState backButtonState = new ButtonState(true, true, ButtonStyle.BackButton);
        private ButtonState cancelButtonState = new ButtonState(true, true, ButtonStyle.CancelButton);
        private WizardHostControl activeHost;

        public WizardPage()
        {
            // All three states share one handler. Which state changed does not matter, because the
            // host refreshes every button.
            this.backButtonState.ValuesChanged += new EventHandler(this.buttonState_ValuesChanged);
            this.cancelButtonState.ValuesChanged += new EventHandler(this.buttonState_ValuesChanged);
            this.nextButtonState.ValuesChanged += new EventHandler(this.buttonState_ValuesChanged);
        }

        public WizardHostControl ActiveHost
        {
            get { return this.activeHost; }
        }

        /// <summary>
        /// Read-only, with content serialization, so the designer writes the nested Text, Enabled
        /// and Visible values instead of a new object.
        /// </summary>
        [Category("Wizard Framework")]
        [Description("Defines the state of the wizard's Next button while the page is visible")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonState NextButtonState
        {
            get { return this.nextButtonState; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Defines the state of the wizard's Back button while the page is visible")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Category("Wizard Framework")]
        public ButtonState BackButtonState
        {
            get { return this.backButtonState; }
        }

        [Description("Defines the state of the wizard's Cancel button while the page is visible")]
        [Category("Wizard Framework")]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonState CancelButtonState
        {
            get { return this.cancelButtonState; }
        }

        /// <summary>
        /// The host calls this when the page becomes active, and with null when the page leaves.
        /// There is no other way to set ActiveHost.
        /// </summary>
        internal void SetActiveHost(WizardHostControl value)
        {
            this.activeHost = value;
        }

        private void buttonState_ValuesChanged(Object sender, EventArgs e)
        {
            // With no host attached, the change is only stored, and the host reads it the next
            // time the page is made active.
            if (this.ActiveHost != null)
                this.ActiveHost.UpdateButtonStates();
        }

        #region Events

        [Category("Wizard Framework"),
        Description("Occurs when the page has been shown in the wizard")]
        public event EventHandler PageEntered;

        [Category("Wizard Framework"),
        Description("Occurs when the page is about to be hidden in the wizard")]
        public event System.ComponentModel.CancelEventHandler PageLeaving;

        [Category("Wizard Framework"),
        Description("Occurs when the back button has been clicked")]
        public event WizardButtonClickedEventHandler BackClicked;

        [Category("Wizard Framework"),
        Description("Occurs when the next button has been clicked")]
        public event WizardButtonClickedEventHandler NextClicked;

        [Category("Wizard Framework"),
        Description("Occurs when the cancel button has been clicked")]
        public event System.ComponentModel.CancelEventHandler CancelClicked; 

        #endregion

        #region Methods

        protected internal virtual void OnPageEntered(EventArgs e)
        {
            if (this.PageEntered != null)
                this.PageEntered(this, e);
        }

        /// <summary>
        /// Handlers may set Cancel to keep the page active; the host checks it before removing the
        /// page.
        /// </summary>
        protected internal virtual void OnPageLeaving(System.ComponentModel.CancelEventArgs e)
        {
            if (this.PageLeaving != null)
                this.PageLeaving(this, e);
        }

        /// <summary>
        /// From the host, the args arrive with Cancel false and TargetPage null, and handlers fill
        /// them in.
        /// </summary>
        protected internal virtual void OnBackClicked(WizardButtonClickedEventArgs e)
        {
            if (this.BackClicked != null)
                this.BackClicked(this, e);
        }

        protected internal virtual void OnNextClicked(WizardButtonClickedEventArgs e)
        {
            if (this.NextClicked != null)
                this.NextClicked(this, e);
        }

        protected internal virtual void OnCancelClicked(System.ComponentModel.CancelEventArgs e)
        {
            if (this.CancelClicked != null)
                this.CancelClicked(this, e);
        } 

        #endregion
    }
}
