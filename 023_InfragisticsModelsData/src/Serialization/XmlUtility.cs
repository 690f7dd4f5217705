/*
 * Escapes strings for XML output by appending them to a StringBuilder the caller owns, in element
 * form, attribute form, or an attribute form that also doubles curly braces. Each entry point
 * picks an EncodeFormat and calls XmlEncode. XmlEncode uses IndexOfXmlEncodingChar to find the
 * first character that needs escaping, copies the untouched prefix in one append, then walks the
 * rest. It flushes each run of plain characters through AppendBlockAndSkipChar before writing the
 * replacement. RemoveDoubleBraces collapses doubled braces back to single ones.
 */
using System.Text;

namespace Infragistics.Models.Data.Serialization
{
    /// <summary>
    /// Utility functions that handle common XML encoding across the Models.Data serialization
    /// engine.
    /// </summary>
    internal static class XmlUtility
    {
        /// <summary>
        /// Element escapes only &amp;, &lt; and &gt;; Attribute also turns double quote, carriage
        /// return, line feed and tab into character references; AttributeNoBraces does all of that
        /// and doubles { and }.
        /// </summary>
        private enum EncodeFormat
        {
            Attribute,
            AttributeNoBraces,
            Element
        }

        
        internal static void XmlEncodeAttribute( string value, StringBuilder builder )
        {
            XmlUtility.XmlEncode( value, EncodeFormat.Attribute, builder );
        }

        internal static void XmlEncodeAttributeNoBraces( string value, StringBuilder builder )
        {
            XmlUtility.XmlEncode( value, EncodeFormat.AttributeNoBraces, builder );
        }

        internal static void XmlEncodeElement( string value, StringBuilder builder )
        {
            XmlUtility.XmlEncode( value, EncodeFormat.Element, builder );
        }

        /// <summary>
        /// Returns value itself when it holds no adjacent pair of equal braces; otherwise every
        /// "{{" becomes "{" and every "}}" becomes "}", so "a{{b}}" yields "a{b}". Strings shorter
        /// than two characters skip the loop and come back unchanged.
        /// </summary>
        internal static string RemoveDoubleBraces( string value )
        {
            for ( int i = 0; i < value.Length - 1; i++ )
            {
                char c = value[ i ];
                if ( ( c == '{' && value[ i + 1 ] == '{' ) || ( c == '}' && value[ i + 1 ] == '}' ) )
                {
                    return value.Replace( "{{", "{" ).Replace( "}}", "}" );
                }
            }

            return value;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private static void XmlEncode(string value, EncodeFormat format, StringBuilder builder)
        {
			// In AttributeNoBraces the scan also looks for braces, so a value whose only
			// special characters are braces still reaches the loop below.
			int index = XmlUtility.IndexOfXmlEncodingChar( value, 0, format );
			if ( index == -1 )
			{
				builder.Append( value );
				return;
			}
			else
			{
				builder.Append( value, 0, index );
			}
			for ( int i = index; i < value.Length; ++i )
			{
				char ch = value[ i ];
				// Every character the switch below escapes has a code point no higher than '>', so
				// this one comparison lets letters pass untouched; braces lie above '>' and are
				// handled in the else branch.
				if ( ch <= '>' )
				{
					switch ( ch )
					{
						case '&':
							AppendBlockAndSkipChar( value, builder, i, ref index );
							builder.Append( "&amp;" );
							break;
						case '<':
							AppendBlockAndSkipChar( value, builder, i, ref index );
							builder.Append( "&lt;" );
							break;
						case '>':
							AppendBlockAndSkipChar( value, builder, i, ref index );
							builder.Append( "&gt;" );
							break;
						// In Element mode these four characters are left alone: index does not
						// move, so they stay in the pending block and are copied later as they
						// are.
						case '"':
							if (format == EncodeFormat.Attribute || format == EncodeFormat.AttributeNoBraces )
							{
								AppendBlockAndSkipChar( value, builder, i, ref index );
								builder.Append( "&quot;" );
							}
							break;
						case '\r':
							if (format == EncodeFormat.Attribute || format == EncodeFormat.AttributeNoBraces )
							{
								AppendBlockAndSkipChar( value, builder, i, ref index );
								builder.Append( "&#xD;" );
							}
							break;
						case '\n':
							if (format == EncodeFormat.Attribute || format == EncodeFormat.AttributeNoBraces )
							{
								AppendBlockAndSkipChar( value, builder, i, ref index );
								builder.Append( "&#xA;" );
							}
							break;
						case '\t':
							if ( format == EncodeFormat.Attribute || format == EncodeFormat.AttributeNoBraces )
							{
								AppendBlockAndSkipChar( value, builder, i, ref index );
								builder.Append( "&#x9;" );
							}
							break;
						default:
							{
								break;
							}
					}
				}
                else if (format == EncodeFormat.AttributeNoBraces)
                {
                    switch (ch)
                    {
                        // For example, "x{y" becomes "x{{y": the block "x" is flushed, the brace
                        // is skipped, and the doubled form is appended.
                        case '{':
                            if (format == EncodeFormat.AttributeNoBraces)
                            {
                                AppendBlockAndSkipChar(value, builder, i, ref index);
                                builder.Append("{{");
                            }
                            break;
                        case '}':
                            if (format == EncodeFormat.AttributeNoBraces)
                            {
                                AppendBlockAndSkipChar(value, builder, i, ref index);
                                builder.Append("}}");
                            }
                            break;
                        default:
                            break;
                    }
                }
			}
			if ( index < builder.Length )
			{
				// Copies the last plain block, which runs from the character after the final
				// escaped one to the end of value.
				builder.Append( value, index, ( value.Length - index ) );
			}
        }

        /// <summary>
        /// Appends the string block from the last value of start to k and then skips over the character at k+1.
        /// </summary>
        /// <param name="value">The string that the k offset in indexing into.</param>
        /// <param name="builder">The builder that the substring should be appended to.</param>
        /// <param name="k">The current index that is rejected.</param>
        /// <param name="start">The ordinal index that the current block starts at; that will be reset for the next block from after the skipped character.</param>
        static void AppendBlockAndSkipChar( string value, StringBuilder builder, int k, ref int start )
        {
            // Appends value[start..k), the plain characters not yet copied, then moves start past
            // k so the character being replaced is never copied itself.
            builder.Append( value, start, ( k - start ) );
            start = k + 1;

        }

        /// <summary>
        /// Returns the index of the first character at or after startPos that XmlEncode would
        /// escape in this format, or -1; on -1 XmlEncode appends the whole value in one call.
        /// </summary>
        static int IndexOfXmlEncodingChar(string s, int startPos, EncodeFormat format)
		{
			for( int i = startPos; i < s.Length; i++ )
			{
				char ch = s[i];
				if ( ch <= '>' )
				{
					switch ( ch )
					{
						case '&':
						case '<':
						case '>':
							return i;
						case '"':
						case '\r':
						case '\n':
						case '\t':
							if ( format == EncodeFormat.Attribute || format == EncodeFormat.AttributeNoBraces )
							{
								return i;
							}
							break;
						default:
							{
								break;
							}
					}
				}
				else if ( format == EncodeFormat.AttributeNoBraces && ( ch == '{' || ch == '}' ) )
				{
					return i;
				}
			}
			return -1;
		}

    }
}
