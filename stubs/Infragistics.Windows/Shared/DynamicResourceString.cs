// Stands in for the control library's DynamicResourceString (core assembly, Infragistics.Shared): a resource string whose text follows the resource customizer; subclassed by each assembly's SR (061's InternalDynamicResourceString) and used by the DataPresenter's group-by values.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Infragistics.Shared
{
	/// <summary>
	/// A named resource string, formatted with its args, whose <see cref="Value"/> changes when the customizer's texts change.
	/// </summary>
	public abstract class DynamicResourceString : INotifyPropertyChanged
	{
		private readonly ResourceCustomizer _customizer;
		private readonly CultureInfo _culture;
		private readonly string _resourceName;
		private readonly object[] _args;
		private string _value;

		protected DynamicResourceString(ResourceCustomizer customizer, CultureInfo cultureInfo, string resourceName, object[] args)
		{
			_customizer = customizer;
			_culture = cultureInfo;
			_resourceName = resourceName;
			_args = args;

			if (_customizer != null)
				_customizer.ResourceCustomizationsChanged += new EventHandler(OnCustomizationsChanged);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The customized text if the customizer has one, else the resource text; formatted with the args.
		/// </summary>
		public string Value
		{
			get
			{
				if (_value == null)
				{
					string s = _customizer != null ? _customizer.GetCustomizedString(_resourceName) : null;

					if (s == null)
						s = this.GetStringFromResource(_resourceName, _culture) ?? string.Empty;

					if (_args != null && _args.Length > 0)
						s = string.Format(_culture, s, _args);

					_value = s;
				}

				return _value;
			}
		}

		/// <summary>
		/// Returns the unformatted resource text of the named string.
		/// </summary>
		protected abstract string GetStringFromResource(string resourceName, CultureInfo culture);

		private void OnCustomizationsChanged(object sender, EventArgs e)
		{
			_value = null;

			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs("Value"));
		}

		public override string ToString()
		{
			return this.Value;
		}

		/// <summary>
		/// Key of a cached dynamic string: culture, name and args.
		/// </summary>
		public struct ID : IEquatable<ID>
		{
			private readonly CultureInfo _culture;
			private readonly string _name;
			private readonly object[] _args;

			public ID(CultureInfo culture, string name, object[] args)
			{
				_culture = culture;
				_name = name;
				_args = args;
			}

			public bool Equals(ID other)
			{
				if (!object.Equals(_culture, other._culture) || _name != other._name)
					return false;

				int count = _args == null ? 0 : _args.Length;
				int otherCount = other._args == null ? 0 : other._args.Length;
				if (count != otherCount)
					return false;

				for (int i = 0; i < count; i++)
				{
					if (!object.Equals(_args[i], other._args[i]))
						return false;
				}

				return true;
			}

			public override bool Equals(object obj)
			{
				return obj is ID && this.Equals((ID)obj);
			}

			public override int GetHashCode()
			{
				int hash = _name == null ? 0 : _name.GetHashCode();

				if (_culture != null)
					hash ^= _culture.GetHashCode();

				if (_args != null)
				{
					foreach (object arg in _args)
						hash = hash * 31 + (arg == null ? 0 : arg.GetHashCode());
				}

				return hash;
			}
		}
	}
}
