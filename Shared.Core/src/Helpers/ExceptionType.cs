/*
 * Names exception categories; Argument is the zero value, so an unset field reads as Argument
 * rather than Generic.
 */
namespace Shared.Core.Helpers
{
    public enum ExceptionType
    {
        Argument,
        ArgumentNull,
        ArgumentOutOfRange,
        ArrayTypeMismatch,
        CultureNotFound,
        FileNotFound,
        Generic,
        InvalidCast,
        InvalidOperation,
        NotImplemented,
        NotSupported,
        NullReference,
        System,
        Timeout,
        TaskCanceled
    }
}
