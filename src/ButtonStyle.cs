/*
 * Selects which localized default caption a ButtonState loads for its button.
 */
namespace CylaRix.Components.Windows.Wizards
{
    internal enum ButtonStyle
    {
        NextButton = 0,
        BackButton = 1,
        CancelButton = 2
    }
}
