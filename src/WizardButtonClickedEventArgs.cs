/*
 * Carries a page's answer to a Back or Next click. The host moves to TargetPage only when Cancel
 * stays false and TargetPage is set.
 */
using System;

namespace CylaRix.Components.Windows.Wizards
{
    public delegate void WizardButtonClickedEventHandler(object sender, WizardButtonClickedEventArgs e);

    public class WizardButtonClickedEventArgs : EventArgs
    {
        private bool cancel;
        /// <summary>
        /// Null by default, which keeps the current page.
        /// </summary>
        private WizardPage targetPage;

        public WizardButtonClickedEventArgs()
        {
        }

        public Boolean Cancel
        {
            get { return this.cancel; }
            set { this.cancel = value; }
        }

        public WizardPage TargetPage
        {
            get { return this.targetPage; }
            set { this.targetPage = value; }
        }
    }
}
