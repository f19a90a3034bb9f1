/*
 * Declares a two-call setup contract: Initialize reports success as a bool, and Configure returns
 * nothing.
 */
namespace Shared.Core.Interfaces
{
    public interface IInitializeService
    {
        bool Initialize();

        void Configure();
    }
}
