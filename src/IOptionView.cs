/*
 * Option page contract: apply or cancel changes, and handle a click given its screen host.
 */
using System.Windows.Forms;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.RateThings
{
    internal interface IOptionView
    {
        void Apply();
        void OnClicked(IScreenHost host, IScreen screen);
        void Cancel();
    }
}
