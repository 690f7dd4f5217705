// Stands in for the value helpers of the report parameter definition that no file of the first
// commit holds: converting the text of selected values (or of a default) to the parameter type,
// normalizing dates and validating the values a caller selected.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Infragistics.Reports.Engine;

namespace Infragistics.Reports
{
	internal partial class Parameter
	{
		/// <summary>The separator of several selected values in one text.</summary>
		internal const char ValuesSeparator = ',';

		/// <summary>The selected values in the text, converted (invariant culture) to the parameter type.</summary>
		public static IEnumerable<object> GetParameterSelectedValuesList(Type dataType, string values)
		{
			if (values == null)
				return null;
			var converter = TypeDescriptor.GetConverter(dataType ?? typeof(string));
			return values.Split(ValuesSeparator).Select(v => dataType == null || dataType == typeof(string) ? v : converter.ConvertFromInvariantString(v.Trim())).ToList();
		}

		/// <summary>A single value converted (invariant culture) to the System type of the short name; the text itself when empty or of another type.</summary>
		public static object DeserializeValue(string value, string typeName)
		{
			Type type = Type.GetType("System." + typeName, false);
			if (string.IsNullOrEmpty(value) || type == null)
				return value ?? string.Empty;
			return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
		}

		/// <summary>Rewrites the values of date parameters in the invariant round-trip form.</summary>
		public static void NormalizeDateParameters(IEnumerable<Parameter> definitions, IDictionary<string, string> values)
		{
			if (definitions == null || values == null)
				return;
			foreach (var definition in definitions.Where(d => d.DataType == typeof(DateTime)))
			{
				string text;
				DateTime date;
				if (values.TryGetValue(definition.Name, out text) && !string.IsNullOrEmpty(text)
					&& DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
					values[definition.Name] = date.ToString("o", CultureInfo.InvariantCulture);
			}
		}

		/// <summary>Throws when a selected value is missing for a parameter that needs one, or does not convert to its type.</summary>
		public static void ValidateParametersSelectedValues(IDictionary<string, string> values, IEnumerable<Parameter> definitions)
		{
			Validate(values, definitions.Select(d => Tuple.Create(d.Name, d.DataType, d.Nullable, d.AllowBlank, d.DefaultValue)));
		}

		public static void ValidateParametersSelectedValues(IDictionary<string, string> values, IEnumerable<Engine.Parameter> parameters)
		{
			Validate(values, parameters.Select(p => Tuple.Create(p.Name, p.ParameterType, p.Nullable, p.AllowBlank, p.DefaultValue)));
		}

		private static void Validate(IDictionary<string, string> values, IEnumerable<Tuple<string, Type, bool, bool, string>> parameters)
		{
			var errors = new List<EngineError>();
			foreach (var parameter in parameters)
			{
				string text = null;
				if (values == null || !values.TryGetValue(parameter.Item1, out text))
					text = parameter.Item5;
				if (string.IsNullOrEmpty(text))
				{
					if (!parameter.Item3 && !(parameter.Item4 && text != null))
						errors.Add(new ParameterValueEngineError(parameter.Item1, ErrorSeverity.Error));
					continue;
				}
				try
				{
					GetParameterSelectedValuesList(parameter.Item2, text);
				}
				catch (Exception)
				{
					errors.Add(new ParameterValueEngineError(parameter.Item1, ErrorSeverity.Error));
				}
			}
			if (errors.Count > 0)
			{
				var exception = new EngineException(errors[0].Message);
				exception.AddErrorRange(errors);
				throw exception;
			}
		}
	}
}
