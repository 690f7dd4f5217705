/*
 * Static string helpers for the expression language: invariant upper-casing, decoding of escaped
 * and verbatim string literals, escaping text back into literal form, converting a one-character
 * literal, and generating numbered names. ParseLiteral walks the text once and passes \x and \U
 * escapes to private helpers. Those helpers return the index of the last character they consumed,
 * so the main loop's single increment moves past the escape. The escape checks report errors as
 * ArgumentException with messages from SR.
 */
using System;
using System.Globalization;

namespace Infragistics.Reports.Expressions
{
	#region Classes

	internal static class StringHelper
	{
		#region Methods

		/// <summary>
		/// Method which transform the source string with the first (internal) argument to upper case using the Invariant Culture.
		/// </summary>
		/// <param name="aString">The string which should be transformed to upper case.</param>
		/// <returns></returns>
		internal static string ToUpperInvariant(this String aString)
		{
			return aString.ToUpper(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Turns each doubled quote into one, so a""b gives a"b. A lone quote followed by another
		/// character is kept and parsing goes on, but a quote as the last character throws.
		/// </summary>
		internal static string ParseVerbatimStringLiteral(string source)
		{
			var result = new System.Text.StringBuilder();

			int i = 0;
			while (i < source.Length)
			{
				char ch = source[i];

				if (ch == '"')
				{
					i++;						// skip for next character
					result.Append(ch);

					if (i >= source.Length)
						throw new ArgumentException(SR.MissingEscapeSequenceErrorMsg);

					ch = source[i];
					if (ch == '"')
					{
						i++;
						continue;				// skip second '"'
					}
				}

				i++;
				result.Append(ch);
			}

			return result.ToString();
		}

		/// <summary>
		/// Escapes special characters in the given string so that they can be use as argument in other expressions. 
		/// </summary>
		/// <param name="source"></param>
		internal static string EscapeLiteral(string source)
		{
			System.Text.StringBuilder escapedString = new System.Text.StringBuilder();

			// Produces backslash escapes that ParseLiteral turns back into the same characters, so
			// a tab becomes \t; every other character, including a single quote, is copied
			// unchanged.
			foreach (var c in source)
			{
				switch (c)
				{
					case '\a':
						escapedString.Append("\\a");
						break;
					case '\b':
						escapedString.Append("\\b");
						break;
					case '\f':
						escapedString.Append("\\f");
						break;
					case '\n':
						escapedString.Append("\\n");
						break;
					case '\r':
						escapedString.Append("\\r");
						break;
					case '\t':
						escapedString.Append("\\t");
						break;
					case '\v':
						escapedString.Append("\\v");
						break;
					case '\"':
						escapedString.Append("\\\"");
						break;
					case '\\':
						escapedString.Append("\\\\");
						break;
					default:
						escapedString.Append(c);
						break;
				}
			}

			return escapedString.ToString();
		}

		/// <summary>
		/// Decodes backslash escapes: the text a\tb (a backslash then t) gives a, a tab, then b. A
		/// lone backslash at the end throws, and so does any escape letter that is not listed.
		/// </summary>
		internal static string ParseLiteral(string source)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(source.Length);

			int i = 0;
			while (i < source.Length)
			{
				char ch = source[i];

				if (ch == '\\')
				{
					i++;						// skip for next character

					if (i >= source.Length)
						throw new ArgumentException(SR.MissingEscapeSequenceErrorMsg);

					switch (source[i])
					{
						case '\'':
							ch = '\'';
							break;
						case '"':
							ch = '"';
							break;
						case '\\':
							ch = '\\';
							break;
						case '0':
							ch = '\0';
							break;
						case 'a':
							ch = '\a';
							break;
						case 'b':
							ch = '\b';
							break;
						case 'f':
							ch = '\f';
							break;
						case 'n':
							ch = '\n';
							break;
						case 'r':
							ch = '\r';
							break;
						case 't':
							ch = '\t';
							break;
						case 'v':
							ch = '\v';
							break;
						case 'x':
							// \x reads one to four hex digits, taking as many as it can; the
							// helper returns the index of the last digit it read.
							i = ParseShortHexEscape(source, i, out ch);
							break;
						case 'u':
							i++;
							if (i + 3 >= source.Length)
								throw new ArgumentException(SR.UnrecognizedEscapeSequenceErrorMsg);

							try
							{
								uint u16char = UInt32.Parse(source.Substring(i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
								ch = (char)u16char;
								i += 3;
							}
							catch (SystemException)
							{
								throw new ArgumentException(SR.UnrecognizedEscapeSequenceErrorMsg);
							}
							break;
						case 'U':
							// \U needs exactly eight hex digits and rejects any value above
							// 0xFFFF, because the result must fit in one UTF-16 char.
							i = ParseLongHexEscape(source, i, out ch);
							break;
						default:
							throw new ArgumentException(SR.UnrecognizedEscapeSequenceErrorMsg);
					}
				}

				// Shared advance, used both for plain characters and for escapes, whose handling
				// leaves i on the last character they consumed.
				i++;
				sb.Append(ch);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Check whether a char is hex digit (0-9, a-f, A-F).    
		/// </summary>
		/// <param name="c"></param>
		internal static bool IsHexDigit(char c)
		{
			if (char.IsDigit(c))
				return true;

			if (c >= 'a' && c <= 'f')
				return true;

			if (c >= 'A' && c <= 'F')
				return true;

			return false;
		}

		internal static char ToChar(string source)
		{
			// Escapes are decoded first, so the two characters \n give a newline; any text that
			// decodes to zero characters or to more than one throws.
			string str = ParseLiteral(source);
			if (str.Length != 1)
				throw new ArgumentException(SR.InvalidCharLiteralErrorMsg);
			return str[0];
		}

		/// <summary>
		/// Guess next name base on input example: aa3 -> aa4, a02 -> a3, a001b -> a001b1, 999b -> 999b1, 9_99 -> 9_100,a -> a1
		/// </summary>
		/// <param name="name"></param>
		internal static string SuggestNextName(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				// Null is treated like empty, which has no digit suffix and so yields "1".
				name = string.Empty;
			}

			int originalNamePartIndex = name.Length;
			// Scans back over trailing digits to split the name into a prefix and a numeric
			// suffix.
			while (originalNamePartIndex > 0 && Char.IsDigit(name[originalNamePartIndex - 1]))
				originalNamePartIndex--;
			string originalNamePart = name.Substring(0, originalNamePartIndex);
			string suffixPart = name.Substring(originalNamePartIndex);

			int increment = 1;
			if (suffixPart.Length > 0)
			{
				// Parsing drops leading zeros, so a007 becomes a8; a suffix too large for int
				// makes int.Parse throw OverflowException.
				increment = int.Parse(suffixPart, System.Globalization.CultureInfo.CurrentCulture) + 1;
			}

			return originalNamePart + increment;
		}

		internal static bool IsValidIdentifier(string identifier)
		{
			return PropertyNameHelper.IsValidPropertyName(identifier);
		}

		static int ParseShortHexEscape(string source, int index, out char c)
		{
			System.Text.StringBuilder hexCharSb = new System.Text.StringBuilder(10);

			index++;
			if (index >= source.Length)
				throw new ArgumentException(SR.MissingEscapeSequenceErrorMsg);
			c = source[index];

			if (IsHexDigit(c))
			{
				hexCharSb.Append(c); index++;
				if (index < source.Length)
				{
					c = source[index];
					if (IsHexDigit(c))
					{
						hexCharSb.Append(c); index++;
						if (index < source.Length)
						{
							c = source[index];
							if (IsHexDigit(c))
							{
								hexCharSb.Append(c); index++;
								if (index < source.Length)
								{
									c = source[index];
									if (IsHexDigit(c))
									{
										hexCharSb.Append(c); index++;
									}
								}
							}
						}
					}
				}
			}

			// Walkthrough for \x41z: the caller's i is on x, the digits 4 and 1 are read, and z
			// stops the scan with index on z. Then index-- puts it back on the 1, so the caller's
			// i++ lands on z.
			c = (char)Int32.Parse(hexCharSb.ToString(), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			index--;
			return index;
		}

		static int ParseLongHexEscape(string source, int index, out char c)
		{
			index++;
			// index now points at the first of the eight digits, and index + 7 must be a valid
			// index.
			if (index + 7 >= source.Length)
				throw new ArgumentException(SR.UnrecognizedEscapeSequenceErrorMsg);

			// The range check's ArgumentException is itself a SystemException, so the catch
			// receives it and rethrows it with the same message.
			try
			{
				uint u32char = UInt32.Parse(source.Substring(index, 8), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				if (u32char > 0xFFFF)
					throw new ArgumentException(SR.UnrecognizedEscapeSequenceErrorMsg);

				c = (char)u32char;
				// Leaves index on the eighth digit for the caller's increment.
				index += 7;
			}
			catch (SystemException)
			{
				throw new ArgumentException(SR.UnrecognizedEscapeSequenceErrorMsg);
			}

			return index;
		}

		#endregion //Methods
	}

	#endregion

}
