/*
 * Adds a help action to the disposable partial status view interface.
 */
using System;

namespace Nortadex.Drivers.FusionGC.Views.Status
{
    public partial interface IStatusView : IDisposable
    {
        void ShowHelp();
    }
}
