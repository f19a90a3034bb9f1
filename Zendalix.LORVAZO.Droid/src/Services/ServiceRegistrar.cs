using Autofac;
using Shared.Core.ViewModels;
using Shared.Droid.Services;
using SolviNia.Droid;
using Shared.Core.Interfaces;

namespace Zendalix.LORVAZO.Droid.Services
{
    public static class ServiceRegistrar
    {
        public static void Register(ContainerBuilder builder)
        {
            // SingleInstance means every resolve of ISolviNiaService shares one
            // SolviNiaService for the container's lifetime.
            builder.RegisterType<SolviNiaService>().As<ISolviNiaService>().SingleInstance();
        }
    }
}
