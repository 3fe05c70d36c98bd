namespace Nortadex.Drivers.FusionGC.Control
{
    using Persistent.Drivers.Libraries.RCnet.Notification;
    using Persistent.Drivers.Utilities;
    using Nortadex.Drivers.FusionGC.Logs;
    using Nortadex.Drivers.FusionGC.Control.Hardware;
    using Nortadex.Drivers.FusionGC.BusinessObjects;

    /// <summary>The factory of driver kernel.</summary>
    internal class KernelFactory : IKernelFactory
    {
        /// <summary>Create driver kernel object to link driver and RCIF.</summary>
        /// <param name="kernelToControlIFEventsDispatcher">The kernel to control if events dispatcher.</param>
        /// <returns>Kernel compatible to RCIF.</returns>
        public IKernel CreateDriverKernel(KernelToControlIFEventsDispatcher kernelToControlIFEventsDispatcher)
        {
            // Each call builds a new kernel with its own service provider and run state proxy.
            return new Kernel(kernelToControlIFEventsDispatcher);
        }
    }
}
