// Stands in for helper types of the reports assembly that no file of the first commit holds
// (expression error plumbing, culture resolver, type helpers, property-name escaping, DPI, merge
// visitors); written for real from their callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Infragistics.Models.Data;

namespace Infragistics.Reports.Expressions
{
	/// <summary>An error found while parsing or evaluating an expression.</summary>
	internal class ExpressionError
	{
		public ExpressionError(string message)
			: this(message, null)
		{
		}

		public ExpressionError(string message, Exception innerException)
		{
			this.Message = message;
			this.InnerException = innerException;
		}

		public string Message { get; private set; }
		public Exception InnerException { get; private set; }

		public override string ToString() { return this.Message; }
	}

	/// <summary>Collects the errors of a parse or an evaluation.</summary>
	internal class ErrorManager
	{
		public ErrorManager()
		{
			this.Errors = new List<ExpressionError>();
		}

		public List<ExpressionError> Errors { get; private set; }

		/// <summary>Records a semantic error.</summary>
		public void SemErr(string message)
		{
			this.Errors.Add(new ExpressionError(message));
		}
	}

	/// <summary>A token of the expression scanner: its text and position.</summary>
	internal class Token
	{
		public int line;
		public int col;
		public string val;
	}

	/// <summary>The kind of parse error the migration looks for; the parser reports none of this kind.</summary>
	internal class SyntaxError
	{
	}

	/// <summary>
	/// The culture expressions format with: the culture of the item being evaluated when it has
	/// a language, the current culture otherwise.
	/// </summary>
	internal class CultureResolver
	{
		public CultureResolver(Report report)
		{
		}

		/// <summary>The item being evaluated.</summary>
		public object CurrentItem { get; set; }

		public CultureInfo Culture
		{
			get
			{
				var item = this.CurrentItem as ILocalizableItem;
				if (item != null && item.Language != null && !string.IsNullOrEmpty(item.Language.Value))
					return CultureInfo.GetCultureInfo(item.Language.Value);
				return CultureInfo.CurrentCulture;
			}
		}
	}
}

namespace Infragistics.Reports
{
	/// <summary>
	/// Turns column names into valid property names of the generated record types, and reports
	/// names that clash after escaping.
	/// </summary>
	internal class PropertyNameHelper
	{
		private readonly Dictionary<string, string> _originalByEscaped = new Dictionary<string, string>();
		private readonly List<string> _clashes = new List<string>();

		/// <summary>Letters, digits and '_' stay; other characters become '_'; a leading digit gets a '_' before it.</summary>
		public string GetEscapedName(string name)
		{
			return this.GetEscapedName(name, true);
		}

		public string GetEscapedName(string name, bool register)
		{
			if (string.IsNullOrEmpty(name))
				return name;
			var sb = new StringBuilder(name.Length + 1);
			if (char.IsDigit(name[0]))
				sb.Append('_');
			foreach (char c in name)
				sb.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
			string escaped = sb.ToString();
			if (register)
			{
				string original;
				if (_originalByEscaped.TryGetValue(escaped, out original))
				{
					if (original != name)
						_clashes.Add(original + ", " + name);
				}
				else
					_originalByEscaped.Add(escaped, name);
			}
			return escaped;
		}

		/// <summary>True when the text is a name a generated property can carry unchanged.</summary>
		public static bool IsValidPropertyName(string name)
		{
			return !string.IsNullOrEmpty(name) && (char.IsLetter(name[0]) || name[0] == '_') && name.All(c => char.IsLetterOrDigit(c) || c == '_');
		}

		/// <summary>False when two names escaped to the same property name; the message names them.</summary>
		public bool IsValidPropertySet(out string errorMessage)
		{
			errorMessage = string.Join("; ", _clashes);
			return _clashes.Count == 0;
		}
	}

}

namespace Infragistics.Reports.Engine.Data
{
	/// <summary>The basic CLR types object data sources take as parameters, and their conversion from text.</summary>
	internal static class TypesHelper
	{
		private static readonly Type[] _BasicTypes =
		{
			typeof(string), typeof(bool), typeof(byte), typeof(sbyte), typeof(char), typeof(short), typeof(ushort),
			typeof(int), typeof(uint), typeof(long), typeof(ulong), typeof(float), typeof(double), typeof(decimal),
			typeof(DateTime), typeof(Guid), typeof(TimeSpan),
		};

		public static bool IsBasicType(string typeFullName)
		{
			return _BasicTypes.Any(t => t.FullName == typeFullName);
		}

		public static Type GetBasicType(string typeFullName)
		{
			return _BasicTypes.FirstOrDefault(t => t.FullName == typeFullName) ?? LoadType(typeFullName);
		}

		/// <summary>Finds a type by (assembly qualified) name in the loaded assemblies.</summary>
		public static Type LoadType(string typeName)
		{
			if (string.IsNullOrEmpty(typeName))
				return null;
			Type type = Type.GetType(typeName, false);
			if (type != null)
				return type;
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = assembly.GetType(typeName, false);
				if (type != null)
					return type;
			}
			return null;
		}

		/// <summary>The text converted (invariant culture) to the type named.</summary>
		public static object GetValue(string typeFullName, string value)
		{
			Type type = GetBasicType(typeFullName);
			if (type == null || type == typeof(string))
				return value;
			return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
		}
	}
}

namespace Infragistics.Reports.Engine
{
	/// <summary>The screen DPI the engine measures with.</summary>
	internal class DpiProvider
	{
		public static readonly DpiProvider Instance = new DpiProvider();

		private DpiProvider()
		{
			this.SystemDpi = 96;
		}

		public double SystemDpi { get; set; }
	}
}
