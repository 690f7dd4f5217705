using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Infragistics.Win.GarnoZoReportViewer
{
	/// <summary>
	/// This assembly's localized strings (strings.resx).
	/// </summary>
	internal static class SR
	{
		private static readonly ResourceManager Resources = new ResourceManager("Infragistics.Win.GarnoZoReportViewer.strings", typeof(SR).Assembly);

		/// <summary>
		/// Returns the string of that name for the current UI culture, or the name itself when there is none.
		/// </summary>
		public static string GetString(string name)
		{
			return Resources.GetString(name, CultureInfo.CurrentUICulture) ?? name;
		}
	}

	/// <summary>
	/// A category whose text is read from this assembly's strings.
	/// </summary>
	internal sealed class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string category)
			: base(category)
		{
		}

		protected override string GetLocalizedString(string value)
		{
			return SR.GetString(value);
		}
	}

	/// <summary>
	/// A description whose text is read from this assembly's strings.
	/// </summary>
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private bool _localized;

		public LocalizedDescriptionAttribute(string description)
			: base(description)
		{
		}

		public override string Description
		{
			get
			{
				if (!this._localized)
				{
					this._localized = true;
					this.DescriptionValue = SR.GetString(base.Description);
				}

				return base.Description;
			}
		}
	}
}
