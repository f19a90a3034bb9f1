using System;

namespace Shared.Core.Behaviors
{
	/// <summary>
	/// Carries a field's new input value to BaseValidationBehavior.OnInputChanged.
	/// </summary>
	public class ValidationInputEventArgs : EventArgs
	{
		public object NewValue { get; set; }
	}
}
