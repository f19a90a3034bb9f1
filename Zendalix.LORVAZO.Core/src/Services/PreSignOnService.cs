namespace Zendalix.LORVAZO.Core.Services
{
    using System.Threading.Tasks;

    using Shared.Core.Interfaces;
    using Shared.Core.Service.Request;

    /// <summary>
    /// Class PreSignOnService.
    /// Implements the <see cref="Shared.Core.Services.PreSignOnService" />
    /// </summary>
    /// <seealso cref="Shared.Core.Services.PreSignOnService" />
    public class PreSignOnService : Shared.Core.Services.PreSignOnService
    {
        #region Fields

        /// <summary>
        /// The solvinia service.
        /// </summary>
        private readonly ISolviNiaService _solviNiaService;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PreSignOnService" /> class.
        /// </summary>
        /// <param name="solviNiaService">The solvinia service.</param>
        /// <param name="deviceSettings">The device settings.</param>
        /// <param name="session">The session.</param>
        public PreSignOnService(ISolviNiaService solviNiaService, IDeviceSettings deviceSettings, ISession session)
            : base(session, deviceSettings)
        {
            this._solviNiaService = solviNiaService;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Performs the specified step.
        /// </summary>
        /// <param name="step">The step.</param>
        /// <returns>Task&lt;SignOnStep&gt;.</returns>
        public override async Task<SignOnStep> PerformAsync(SignOnStep step)
        {
            // The step returned by the base replaces the argument, so fingerprinting works on the
            // updated step, not the one passed in.
            step = await base.PerformAsync(step);

            // Any result from this call is ignored and the base step is returned; an exception
            // thrown here propagates and fails the whole pre-sign-on step.
            await this._solviNiaService.PerformAsync(step);

            return step;
        }

        #endregion Methods
    }
}
