/*
 * Holds the caption, enabled flag and visible flag that one wizard button should show. The caption
 * defaults to a localized string chosen by the button's style. Each property setter raises the
 * internal ValuesChanged event only when the value really changes, so an owner can push the new
 * state to the real button. ShouldSerializeText and ResetText let the designer treat the localized
 * default caption as the unchanged value.
 */
using System;
using System.ComponentModel;

namespace CylaRix.Components.Windows.Wizards
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid show Text, Enabled and Visible as nested
    /// entries under the owning property.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ButtonState
    {
        internal ButtonState(bool enabled, bool visible, ButtonStyle style)
        {
            // Style must be assigned before the default text is looked up, because getDefaultText
            // switches on it. An unknown style makes the constructor throw.
            this.style = style;
            this.text = this.getDefaultText();
            this.enabled = enabled;
            this.visible = visible;
        }

        #region Member variables

        private EventHandler valuesChanged;
        private ButtonStyle style;
        private string text = String.Empty;
        private bool enabled = true;
        private bool visible = true;

        #endregion

        #region Events

        internal event EventHandler ValuesChanged
        {
            add { this.valuesChanged += value; }
            remove { this.valuesChanged -= value; }
        }

        #endregion

        [EditorBrowsable(EditorBrowsableState.Always)]
        public string Text
        {
            get { return this.text; }
            set
            {
                // Assigning the same string again is ignored, so listeners hear only real changes.
                if (this.text != value)
                {
                    this.text = value;
                    this.OnValuesChanged();
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(true)]
        public bool Enabled
        {
            get { return this.enabled; }
            set
            {
                if (this.enabled != value)
                {
                    this.enabled = value;
                    this.OnValuesChanged();
                }
            }
        }


        [DefaultValue(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public bool Visible
        {
            get { return this.visible; }
            set
            {
                if (this.visible != value)
                {
                    this.visible = value;
                    this.OnValuesChanged();
                }
            }
        }

        /// <summary>
        /// The designer finds this method by its name. A caption equal to the current localized
        /// default is not written out.
        /// </summary>
        private bool ShouldSerializeText()
        {
            if (this.text == this.getDefaultText())
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Sets the field directly, so restoring the default raises no ValuesChanged.
        /// </summary>
        private void ResetText()
        {
            this.text = this.getDefaultText();
        }

        protected internal virtual void OnValuesChanged()
        {
            if (this.valuesChanged != null)
            {
                this.valuesChanged(this, EventArgs.Empty);
            }
        }

        #region Utility functions

        /// <summary>
        /// Each call asks the resource lookup again, so the result follows the UI culture current
        /// at that moment.
        /// </summary>
        private string getDefaultText()
        {
            switch (this.style)
            {
                case ButtonStyle.NextButton:
                    return ResourceHelpers.GetResourceString("NextButtonDefaultText");

                case ButtonStyle.BackButton:
                    return ResourceHelpers.GetResourceString("BackButtonDefaultText");

                case ButtonStyle.CancelButton:
                    return ResourceHelpers.GetResourceString("CancelButtonDefaultText");

                default:
                    throw ButtonState.NewInvalidButtonStyleValue(this.style);
            }
        }

        private static InvalidOperationException NewInvalidButtonStyleValue(ButtonStyle style)
        {
            return new InvalidOperationException(
                String.Format(System.Globalization.CultureInfo.InvariantCulture,
                "The style field is set to an unknown value of <{0}>.", style));
        }

        #endregion
    }
}
