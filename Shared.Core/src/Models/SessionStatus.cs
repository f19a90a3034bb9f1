namespace Shared.Core.Models
{
    /// <summary>
    /// The session status the server sends as a number (cast straight from the envelope's
    /// Status). The numbers are those of RestResponse.SessionReturnTypes; values from
    /// LoggedInGuid (20) upward count as signed on, so the code compares them with &gt;=.
    /// </summary>
    public enum SessionStatus
    {
        NotLicensed = -40,
        NotAvailable = -35,
        Closed = -30,
        ClosedByAdmin = -29,
        ClosedByNewSession = -28,
        ClosedChangingIp = -27,
        NotValid = -1,
        NotLoaded = 0,
        SignOnEntered = 1,
        SignOnNotSetup = 2,
        PswdChangeRequired = 5,
        SignOnTask = 10,
        TimedOut = 14,
        Valid = 15,
        LoggedInGuid = 20,
        LoggedInSecure = 25
    }

    /// <summary>
    /// Success is the default, left on a response that ends normally.
    /// </summary>
    public enum ResponseErrorType
    {
        Success,
        NetworkTimeout,
        NetworkError,
        FunctionFailed,
        SessionStatus
    }

    public enum SecurityCoverState
    {
        Closed,
        Covered
    }
}
