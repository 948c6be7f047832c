namespace Wpf.Controls.RoundCornerButton
{
    using System.Windows.Controls;
    using System.Windows.Input;


    /// <summary>
    /// Button that clicks when the left mouse button is released over it, also when the press began elsewhere.
    /// </summary>
    public class OnMouseUpClickButton : Button
    {
        /// <summary>
        /// Clicks on a release that the base button ignores.
        /// </summary>
        /// <param name="e"><see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // A press that began elsewhere never captured the mouse, so the base button would not
            // click; a captured press is clicked by the base button itself.
            if (!this.IsMouseCaptured)
            {
                this.OnClick();
            }

            base.OnMouseLeftButtonUp(e);
        }
    }
}
