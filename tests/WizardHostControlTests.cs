/*
 * xUnit tests drive a WizardHostControl that is wired to three plain buttons, and move it between
 * two pages. Each test subscribes page events, activates a page, then clicks with PerformClick or
 * calls the host's Perform methods. It then asserts on ActivePage, the host's Controls, the page's
 * ActiveHost and the buttons' Text, Enabled and Visible. One shared helper checks the same
 * target-and-cancel rules for both Next and Back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CylaRix.Components.Windows.Wizards;
using Xunit;

namespace CylaRix.Components.Windows.Wizards.Tests
{
    public class WizardHostControlTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every Fact, so each test gets a fresh host,
        /// fresh buttons and fresh pages, and no event subscription carries over into another test.
        /// </summary>
        private readonly WizardHostControl host = new WizardHostControl();
        private readonly Button next = new Button();
        private readonly Button back = new Button();
        private readonly Button cancel = new Button();
        private readonly WizardPage first = new WizardPage();
        private readonly WizardPage second = new WizardPage();

        public WizardHostControlTests()
        {
            this.host.NextButton = this.next;
            this.host.BackButton = this.back;
            this.host.CancelButton = this.cancel;
        }

        [Fact]
        public void ActivatingAPageShowsItAndTakesItsButtonStates()
        {
            int entered = 0;
            this.first.PageEntered += (s, e) => entered++;

            this.host.ActivePage = this.first;

            Assert.Same(this.first, this.host.ActivePage);
            Assert.True(this.host.Controls.Contains(this.first));
            Assert.Equal(DockStyle.Fill, this.first.Dock);
            Assert.Equal(1, entered);
            // These are the texts a page supplies when none of its button states were changed.
            Assert.Equal("Next >", this.next.Text);
            Assert.Equal("< Back", this.back.Text);
            Assert.Equal("Cancel", this.cancel.Text);
        }

        [Fact]
        public void NextMovesToTheTargetPageUnlessNoneIsNamedOrCancelIsSet()
        {
            this.AssertClickMovesToTargetPage(this.next, this.first, this.second, h => this.first.NextClicked += h);
        }

        [Fact]
        public void BackMovesToTheTargetPageUnlessNoneIsNamedOrCancelIsSet()
        {
            this.AssertClickMovesToTargetPage(this.back, this.second, this.first, h => this.second.BackClicked += h);
        }

        /// <summary>
        /// The handler copies TargetPage and Cancel from answer on every click, so one subscription
        /// lets the test change the reply between clicks. With no target the page stays, and with a
        /// target plus Cancel it also stays. With a target and no Cancel the host moves, removes
        /// the old page from its Controls and clears that page's ActiveHost.
        /// </summary>
        private void AssertClickMovesToTargetPage(Button button, WizardPage from, WizardPage to,
            Action<WizardButtonClickedEventHandler> subscribe)
        {
            WizardButtonClickedEventArgs answer = new WizardButtonClickedEventArgs();
            subscribe((s, e) => { e.TargetPage = answer.TargetPage; e.Cancel = answer.Cancel; });
            this.host.ActivePage = from;

            button.PerformClick();
            Assert.Same(from, this.host.ActivePage);

            answer.TargetPage = to;
            answer.Cancel = true;
            button.PerformClick();
            Assert.Same(from, this.host.ActivePage);

            answer.Cancel = false;
            button.PerformClick();
            Assert.Same(to, this.host.ActivePage);
            Assert.False(this.host.Controls.Contains(from));
            Assert.Null(from.ActiveHost);
        }

        [Fact]
        public void CancelRaisesCancelClickedAndReportsWhetherItWasAllowed()
        {
            int clicked = 0;
            bool veto = false;
            this.first.CancelClicked += (s, e) => { clicked++; e.Cancel = veto; };
            this.host.ActivePage = this.first;

            this.cancel.PerformClick();
            Assert.Equal(1, clicked);
            // PerformCancel returns true here because no handler set Cancel.
            Assert.True(this.host.PerformCancel());

            veto = true;
            Assert.False(this.host.PerformCancel());
            // A vetoed cancel leaves the current page active.
            Assert.Same(this.first, this.host.ActivePage);
        }

        [Fact]
        public void PageLeavingCanKeepTheCurrentPage()
        {
            bool veto = true;
            // The lambda reads veto through its closure, so flipping the local later changes what
            // the handler answers.
            this.first.PageLeaving += (s, e) => e.Cancel = veto;
            this.first.NextClicked += (s, e) => e.TargetPage = this.second;
            this.host.ActivePage = this.first;

            this.next.PerformClick();
            Assert.Same(this.first, this.host.ActivePage);
            // After a vetoed leave the page stays attached, and ActiveHost still points at the
            // host.
            Assert.Same(this.host, this.first.ActiveHost);

            veto = false;
            this.next.PerformClick();
            Assert.Same(this.second, this.host.ActivePage);
        }

        [Fact]
        public void ButtonStatesFollowOnlyTheActivePage()
        {
            // This is set before the second page is active, so it shows only when the host
            // switches to that page.
            this.second.BackButtonState.Visible = false;
            this.host.ActivePage = this.first;

            // Changes to the active page's states show on the buttons at once.
            this.first.NextButtonState.Text = "Finish";
            this.first.BackButtonState.Enabled = false;
            this.first.CancelButtonState.Visible = false;
            Assert.Equal("Finish", this.next.Text);
            Assert.False(this.back.Enabled);
            Assert.False(this.cancel.Visible);

            this.host.ActivePage = this.second;
            // The second page's states replace all of the first page's, including its hidden Back
            // button with Enabled left at its default of true.
            Assert.Equal("Next >", this.next.Text);
            Assert.True(this.back.Enabled);
            Assert.False(this.back.Visible);
            Assert.True(this.cancel.Visible);

            // Editing a page that is no longer active leaves the buttons unchanged.
            this.first.NextButtonState.Text = "Done";
            Assert.Equal("Next >", this.next.Text);
        }

        [Fact]
        public void WithHandleButtonsOffClicksAreIgnoredButPerformStillNavigates()
        {
            int cancelled = 0;
            this.first.NextClicked += (s, e) => e.TargetPage = this.second;
            this.first.CancelClicked += (s, e) => cancelled++;
            this.second.BackClicked += (s, e) => e.TargetPage = this.first;
            this.host.ActivePage = this.first;
            // HandleButtons is turned off after the page is active, so button clicks do nothing,
            // while PerformNext and PerformBack still raise the page events and navigate.
            this.host.HandleButtons = false;

            this.next.PerformClick();
            this.cancel.PerformClick();
            Assert.Same(this.first, this.host.ActivePage);
            Assert.Equal(0, cancelled);

            this.host.PerformNext();
            Assert.Same(this.second, this.host.ActivePage);
            this.back.PerformClick();
            Assert.Same(this.second, this.host.ActivePage);
            this.host.PerformBack();
            Assert.Same(this.first, this.host.ActivePage);
        }

        [Fact]
        public void AReplacedButtonNoLongerNavigates()
        {
            Button other = new Button();
            this.first.NextClicked += (s, e) => e.TargetPage = this.second;
            this.host.ActivePage = this.first;

            // Once NextButton is replaced, clicks on the old button no longer reach the host, and
            // clicks on the new one do.
            this.host.NextButton = other;
            this.next.PerformClick();
            Assert.Same(this.first, this.host.ActivePage);

            other.PerformClick();
            Assert.Same(this.second, this.host.ActivePage);
        }

        [Fact]
        public void APageChangeFadesTheSmokeFormInAndOut()
        {
            // The host is placed on a shown form so the smoke form has something to cover; both
            // forms are disposed at the end.
            using (Form form = new Form())
            using (Form smoke = new Form())
            {
                bool shown = false;
                // The flag records whether the smoke form was ever visible, because it is hidden
                // again by the time the ActivePage setter returns.
                smoke.VisibleChanged += (s, e) => shown |= smoke.Visible;
                form.Controls.Add(this.host);
                this.host.SmokeForm = smoke;
                this.host.SmokeTime = 20;
                form.Show();
                this.host.ActivePage = this.first;
                // The first activation has no previous page, and the smoke form never appears.
                Assert.False(shown);

                this.host.ActivePage = this.second;

                Assert.True(shown);
                Assert.False(smoke.Visible);
                // After the fade the smoke form is not left owned by the host's form.
                Assert.DoesNotContain(smoke, form.OwnedForms);
                Assert.Same(this.second, this.host.ActivePage);
            }
        }

        [Fact]
        public void ButtonTextSerializesOnlyWhenChangedAndResetsToItsDefault()
        {
            // TypeDescriptor's descriptor reports whether the designer would save Text and can
            // reset it. The test expects the default "Next >" not to be saved, a changed value to
            // be saved, and a reset to bring back the default.
            PropertyDescriptor text = TypeDescriptor.GetProperties(this.first.NextButtonState)["Text"];
            Assert.False(text.ShouldSerializeValue(this.first.NextButtonState));

            this.first.NextButtonState.Text = "Finish";
            Assert.True(text.ShouldSerializeValue(this.first.NextButtonState));

            text.ResetValue(this.first.NextButtonState);
            Assert.Equal("Next >", this.first.NextButtonState.Text);
            Assert.False(text.ShouldSerializeValue(this.first.NextButtonState));
        }
    }
}
