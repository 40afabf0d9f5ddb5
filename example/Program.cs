/*
 * Builds a window with a WizardHostControl filling its top 210 pixels and three buttons in the
 * strip below, then creates three label-only pages and links them through their click events.
 * NextClicked names the following page as the target, or closes the form on the last page.
 * BackClicked names the previous page, and CancelClicked closes the form. Button states are set on
 * the pages before the first page is activated and the message loop starts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CylaRix.Components.Windows.Wizards;

namespace WizardExample
{
    /// <summary>
    /// A three-page wizard: Next and Back move between the pages, Finish and Cancel close it.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Form form = new Form();
            form.Text = "Wizard example";
            form.ClientSize = new Size(420, 260);

            WizardHostControl host = new WizardHostControl();
            host.Location = new Point(0, 0);
            host.Size = new Size(420, 210);
            // The tests expect the host to show this form while it changes pages and to hide it
            // once the new page is active.
            host.SmokeForm = new Form();
            host.SmokeForm.BackColor = Color.DimGray;

            Button back = NewButton(form, 170);
            Button next = NewButton(form, 255);
            Button cancel = NewButton(form, 340);
            host.BackButton = back;
            host.NextButton = next;
            host.CancelButton = cancel;
            form.Controls.Add(host);

            WizardPage[] pages = { NewPage("Page 1 of 3: Welcome"), NewPage("Page 2 of 3: Options"), NewPage("Page 3 of 3: Done") };
            for (int i = 0; i < pages.Length; i++)
            {
                // A for loop's variable is one variable shared by all iterations, so capturing i
                // directly would leave every handler seeing 3 after the loop.
                int index = i;
                pages[i].NextClicked += delegate(object sender, WizardButtonClickedEventArgs e)
                {
                    // On the last page, index 2 of 3, Next acts as Finish and closes the form
                    // instead of naming a target.
                    if (index == pages.Length - 1)
                        form.Close();
                    else
                        e.TargetPage = pages[index + 1];
                };
                pages[i].BackClicked += delegate(object sender, WizardButtonClickedEventArgs e)
                {
                    // On page 1 no target is set, so Back keeps that page active; its button is
                    // also disabled below.
                    if (index > 0)
                        e.TargetPage = pages[index - 1];
                };
                pages[i].CancelClicked += delegate { form.Close(); };
            }
            pages[0].BackButtonState.Enabled = false;
            pages[pages.Length - 1].NextButtonState.Text = "Finish";

            host.ActivePage = pages[0];
            Application.Run(form);
        }

        /// <summary>
        /// Each button is 75 by 26 at top 222, below the host's 210-pixel height and inside the
        /// 260-pixel client area; only its left edge varies.
        /// </summary>
        private static Button NewButton(Form form, int left)
        {
            Button button = new Button();
            button.Location = new Point(left, 222);
            button.Size = new Size(75, 26);
            form.Controls.Add(button);
            return button;
        }

        private static WizardPage NewPage(string caption)
        {
            WizardPage page = new WizardPage();
            Label label = new Label();
            label.Text = caption;
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            page.Controls.Add(label);
            return page;
        }
    }
}
