/*
 * Builds the Autofac dependency container in two steps: first the builder, then the container from
 * it.
 */
using Autofac;

namespace Shared.Core.Interfaces
{
    public interface IAppSetup
    {
        ContainerBuilder CreateBuilder();
        IContainer CreateContainer(ContainerBuilder containerBuilder);
    }
}
