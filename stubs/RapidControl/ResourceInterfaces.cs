// Stand-in for the host program's SDK (Agilent.RapidControl.ResourceInterfaces), written from the
// driver's own code: only the types and members that parts 001 and 003 implement, call or name.
namespace Agilent.RapidControl.ResourceInterfaces
{
    /// <summary>
    /// The code names no member.
    /// </summary>
    public enum EResourceResult
    {
    }

    public interface IRCResourceResult
    {
        EResourceResult ResourceResult { get; set; }
        string ResultString { get; set; }
    }
}
