/*
 * Maps each concrete service to the interface callers resolve from the Autofac container that this
 * builder produces. The session's properties are filled in after it is built, while every other
 * service gets its dependencies through its constructor, Autofac's default. Register must run
 * before the builder is built, since a container built earlier lacks these mappings.
 */
using Autofac;
using Shared.Core.Interfaces;

namespace Shared.Core.Services
{
    /// <summary>
    /// Registers the shared services; only the session is a singleton, every other service gets a
    /// new instance per resolution.
    /// </summary>
    public static class ServiceRegistrar
    {
        public static void Register(ContainerBuilder builder)
        {
            // Property injection with circular dependencies allowed lets the session take services
            // that themselves depend on the session.
            builder.RegisterType<Session>().As<ISession>().PropertiesAutowired(PropertyWiringOptions.AllowCircularDependencies).SingleInstance();
            // Because As<> exposes only the interface, resolving a concrete type such as
            // PosPayService fails; callers must ask for the interface.
            builder.RegisterType<PosPayService>().As<IPosPayService>();
            builder.RegisterType<PosPayDecisionItemsService>().As<IPosPayDecisionItemsService>();
            builder.RegisterType<AchPosPayService>().As<IAchPosPayService>();
            builder.RegisterType<AchPosPayDecisionItemsService>().As<IAchPosPayDecisionItemsService>();
            builder.RegisterType<AchPosPayPreAuthService>().As<IAchPosPayPreAuthService>();
            builder.RegisterType<PosPayIssuedItemsService>().As<IPosPayIssuedItemsService>();
            builder.RegisterType<PosPayIssuedItemsSummaryService>().As<IPosPayIssuedItemsSummaryService>();
            builder.RegisterType<PosPayIssuedItemsBatchService>().As<IPosPayIssuedItemsBatchService>();
            builder.RegisterType<DailySummaryService>().As<IDailySummaryService>();
            builder.RegisterType<ReturnItemsService>().As<IReturnItemsService>();
            builder.RegisterType<InitializeService>().As<IInitializeService>();
            builder.RegisterType<PreSignOnService>().As<IPreSignOnService>();
            builder.RegisterType<PostSignOnService>().As<IPostSignOnService>();
            builder.RegisterType<AchPosPayAccountService>().As<IAchPosPayAccountService>();
            builder.RegisterType<PosPayAccountService>().As<IPosPayAccountService>();
            // Resolving this works at any time, but PushAsync reads Application.Current.MainPage,
            // so the main page must be set before anything is pushed.
            builder.RegisterType<NavigationService>().As<INavigationService>();
            builder.RegisterType<DialogService>().As<IDialogService>();
            builder.RegisterType<AccountService>().As<IAccountService>();
            builder.RegisterType<CheckDepositService>().As<ICheckDepositService>();
            builder.RegisterType<DiagnosticsService>().As<IDiagnosticsService>();
            // If another registration of one of these interfaces follows, Autofac resolves the
            // last one registered.
            builder.RegisterType<ReviewService>().As<IReviewService>();
        }
    }
}
