/*
 * Registers view models, the layout and services on a new Autofac builder that callers can extend
 * before CreateContainer builds it; AppContainer holds a container for global access.
 */
using Autofac;
using Xamarin.Forms;
using Shared.Core.Interfaces;
using Shared.Core.ViewModels;

namespace Shared.Core
{
    public class AppSetup : IAppSetup
    {
        public ContainerBuilder CreateBuilder()
        {
            ContainerBuilder builder = new ContainerBuilder();
            RegisterDependencies(builder);
            return builder;
        }

        public IContainer CreateContainer(ContainerBuilder containerBuilder)
        {
            return containerBuilder.Build();
        }

        protected virtual void RegisterDependencies(ContainerBuilder builder)
        {
            // Picks types whose direct base type is or derives from BaseViewModel; each resolve
            // gives a new instance with its settable properties injected.
            builder.RegisterAssemblyTypes(typeof(App).Assembly)
                .Where(t => typeof(BaseViewModel).IsAssignableFrom(t.BaseType))
                .InstancePerDependency()
                .PropertiesAutowired();

            // One MainLayout instance is shared by every IMainLayout resolve from this container.
            builder.RegisterType<MainLayout> ().As<IMainLayout> ().SingleInstance ();

            Services.ServiceRegistrar.Register(builder);
        }
    }

    public static class AppContainer
    {
        public static IContainer Container { get; set; }
    }
}
