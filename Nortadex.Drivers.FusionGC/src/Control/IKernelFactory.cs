using Persistent.Drivers.Libraries.RCnet.Notification;

namespace Nortadex.Drivers.FusionGC.Control
{
    /// <summary>
    /// Builds the kernel and wires it to the dispatcher that carries kernel events back to the
    /// control interface.
    /// </summary>
    public interface IKernelFactory
    {
        /// <summary>
        /// Creates the driver kernel.
        /// </summary>
        /// <param name="kernelToControlIFEventsDispatcher">The kernel to control if events dispatcher.</param>
        /// <returns></returns>
        IKernel CreateDriverKernel(KernelToControlIFEventsDispatcher kernelToControlIFEventsDispatcher);
    }
}
