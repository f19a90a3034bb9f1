using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Shared.Core.Models;
using Xamarin.Forms;

namespace Shared.Core.Behaviors
{
	/// <summary>
	/// The field validators of one form. Each validator's binding context is the validation
	/// behavior of its field (set in BaseValidationBehavior.OnModelChanged). Validate runs every
	/// field's rule through that behavior, so each field shows its own error, and Pristine stays
	/// true until a field turns dirty.
	/// </summary>
	public class ValidationGroup : BindableObject
	{
		public static readonly BindableProperty PristineProperty = BindableProperty.Create(nameof(Pristine), typeof(bool), typeof(ValidationGroup), true);

		private readonly List<FieldValidator> _fields = new List<FieldValidator>();
		private readonly Dictionary<FieldValidator, BaseValidationBehavior> _behaviors = new Dictionary<FieldValidator, BaseValidationBehavior>();

		public bool Pristine
		{
			get => (bool)GetValue(PristineProperty);
			set => SetValue(PristineProperty, value);
		}

		public void Add(params FieldValidator[] fields)
		{
			foreach (var field in fields)
			{
				if (field == null || _fields.Contains(field))
				{
					continue;
				}

				_fields.Add(field);
				field.BindingContextChanged += (sender, e) => Watch(field);
				Watch(field);
			}
		}

		/// <summary>
		/// Runs every field's rule, also after the first failure, and is true only when all pass.
		/// A validator not yet attached to a field has nothing to check.
		/// </summary>
		public bool Validate()
		{
			var valid = true;
			foreach (var field in _fields)
			{
				if (field.BindingContext is BaseValidationBehavior behavior && !behavior.Evaluate())
				{
					valid = false;
				}
			}
			return valid;
		}

		private void Watch(FieldValidator field)
		{
			if (_behaviors.TryGetValue(field, out var old))
			{
				old.PropertyChanged -= OnBehaviorPropertyChanged;
				_behaviors.Remove(field);
			}

			if (field.BindingContext is BaseValidationBehavior behavior)
			{
				_behaviors[field] = behavior;
				behavior.PropertyChanged += OnBehaviorPropertyChanged;
			}

			UpdatePristine();
		}

		private void OnBehaviorPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == BaseValidationBehavior.DirtyProperty.PropertyName)
			{
				UpdatePristine();
			}
		}

		private void UpdatePristine()
		{
			Pristine = !_behaviors.Values.Any(behavior => behavior.Dirty);
		}
	}
}
