namespace Zendalix.LORVAZO.Core.Services
{
    using Autofac;

    using Shared.Core.Interfaces;

    /// <summary>
    /// Class ServiceRegistrar.
    /// </summary>
    public static class ServiceRegistrar
    {
        /// <summary>
        /// Registers the specified builder.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public static void Register(ContainerBuilder builder)
        {
            // Resolving IPreSignOnService yields this subclass, which adds fingerprinting to the
            // shared pre-sign-on step.
            builder.RegisterType<PreSignOnService>().As<IPreSignOnService>();
        }
    }
}
