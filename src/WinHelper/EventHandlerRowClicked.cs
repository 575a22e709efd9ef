/*
 * Declares the handler signature for row-click events, taking a sender and an EventArgsDkButton.
 */
namespace Vallevan.WinHelper
{
    public delegate void EventHandlerRowClicked(object sender, EventArgsDkButton e);
}
