/*
 * Static helpers shared by the reporting code. They turn color strings into WPF colors and colors
 * back into names, blend translucent colors over an opaque matte, and inspect parsed expressions
 * for references to parameters or fields. They also detect cycles between report parameters and
 * the data sources that supply their values, parse page ranges, walk the WPF visual tree, compare
 * paper sizes within a size-dependent tolerance, and copy a stream into a byte array. The only
 * shared state is a pair of color lookup tables, `_colorByName` and `_nameByColor`. They are built
 * lazily and together on the first call to `GetColorName` or `GetTaggedValue`, and `ParseColor`
 * falls back to `GetTaggedValue` when the platform converter rejects a string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using Infragistics.Reports.Expressions;
using MediaColor = System.Windows.Media.Color;

namespace Infragistics.Reports
{
    /// <summary>
    /// Holds no instance state; everything here is a static member, and the only mutable fields are
    /// the two lazily created color maps.
    /// </summary>
    internal static class Utilities
    {
        #region Const

        /// <summary>
        /// Page-range string meaning the whole document; `ValidatePageRange` accepts it before the
        /// regex is tried, and `RetrieveFromAndToBoundariesFromPageRange` maps it to 1 through
        /// `totalPages`.
        /// </summary>
        public const string AllPages = "*";

        public const int TimeoutInMinutes = 30;
        public const int CleanupIntervalInMinutes = 10;

        public const int ReportLoaderSyncTimeout = 1;

        public const int ThreadPoolSize = 1;

        #endregion

        /// <summary>
        /// Resolves a color string in a fixed order: empty or null gives Transparent; an exact
        /// public property name on `Colors` is read by reflection; anything else goes to the WPF
        /// `ColorConverter`. If the converter throws `ArgumentException`, `FormatException` or
        /// `OverflowException`, the trimmed, upper-cased lookup table is the last resort.
        /// Exceptions of other types are not caught here and reach the caller.
        /// </summary>
        public static MediaColor ParseColor(string value)
        {
            var type = typeof(Colors);
            // Checked before reflection because `GetProperty` would throw on a null name.
            if (string.IsNullOrEmpty(value))
            {
                return Colors.Transparent;
            }
            // `GetProperty` matches names case-sensitively, so "Red" is found here while "red" or
            // " Red" skip this branch and go to the converter or the lookup table.
            if (type.GetProperty(value) != null)
            {
                // The target is null and the flags ask for a property getter, so the static
                // `Colors` property of that name is read; with no arguments it returns the boxed
                // color.
                object obj2 = type.InvokeMember(value, BindingFlags.GetProperty, null, null, new object[0], CultureInfo.InvariantCulture);
                if (obj2 != null)
                {
                    return (MediaColor)obj2;
                }
                throw new InvalidCastException(SR.UndefinedColorErrorMsg(value));
            }
            // The converter accepts the standard hex forms such as "#FF0000" or "#80FF0000" as
            // well as known color names; the result is an object and is unboxed here.
            try
            {
                return (MediaColor)System.Windows.Media.ColorConverter.ConvertFromString(value);
            }
            catch (ArgumentException)
            {
                // All three caught exception types take the same fallback, which returns
                // Transparent for any name not in the table instead of rethrowing.
                return GetTaggedValue(value);
            }
            catch (FormatException)
            {
                return GetTaggedValue(value);
            }
            catch (OverflowException)
            {
                return GetTaggedValue(value);
            }
        }

        /// <summary>
        /// Upper-case color name to color, filled by `CreateColorMappings`; it stays null until
        /// `GetTaggedValue` or `GetColorName` first needs it.
        /// </summary>
        private static Dictionary<string, MediaColor> _colorByName;
        /// <summary>
        /// Reverse of `_colorByName`. Several names share one ARGB value, for example Aqua and
        /// Cyan, so only one name per color is kept here.
        /// </summary>
        private static Dictionary<MediaColor, string> _nameByColor;

        /// <summary>
        /// Walks up the `Parent` chain until it reaches an item that is itself a `Report`. It
        /// returns null when `item` is null, when the chain ends, or when a parent is not a
        /// `ReportItem`.
        /// </summary>
        public static Report GetReport(this ReportItem item)
        {
            if (item == null)
            {
                return null;
            }

            var report = item as Report;

            // Recursion depth equals the distance from the item to its report, so an item directly
            // under the report costs one extra call.
            return report ?? GetReport(item.Parent as ReportItem);
        }

        /// <summary>
        /// Returns the upper-case table name for a color that is in the map, for example opaque
        /// pure red gives "RED". Any other color falls back to the color's own string form, which
        /// for a WPF color is the "#AARRGGBB" hex text.
        /// </summary>
        public static string GetColorName(MediaColor color)
        {
            // Builds both maps on first use; after this call both fields are non-null, because
            // `CreateColorMappings` assigns them together at its end.
            if (_nameByColor == null)
            {
                CreateColorMappings();
            }

            // Lookup is by exact ARGB equality, so a color that differs from a named one in a
            // single channel, or only in alpha, gets the hex form.
            if (!_nameByColor.ContainsKey(color))
            {
                return color.ToString();
            }

            return _nameByColor[color];
        }

        /// <summary>
        /// Extension for the report color type: both values are parsed with `ParseColor`, and the
        /// blended result is wrapped back as the string of the opaque WPF color. An opaque source
        /// is returned as the same instance without parsing the matte.
        /// </summary>
        internal static Infragistics.Reports.Color PerformAlphaBlending(this Infragistics.Reports.Color source, Infragistics.Reports.Color matte)
        {
            MediaColor sourceColor = ParseColor(source.Value);
            // An alpha of 255 means the matte cannot show through, so blending would change
            // nothing.
            if (sourceColor.A == 255)
            {
                return source;
            }
            MediaColor matteColor = Utilities.ParseColor(matte.Value);
            // The blended color always has alpha 255, so its string is "#FF" followed by the three
            // blended channels.
            return new Infragistics.Reports.Color(Utilities.PerformAlphaBlending(sourceColor, matteColor).ToString());
        }

        /// <summary>
        /// Composites a translucent color over the matte and drops the transparency. The matte's
        /// own alpha is ignored; only its R, G and B channels are used.
        /// </summary>
        internal static MediaColor PerformAlphaBlending(MediaColor source, MediaColor matte)
        {
            if (source.A == 255)
            {
                return source;
            }
            // Goes through the dynamic helper, so the R, G and B members of the returned anonymous
            // object are resolved at run time as bytes.
            dynamic blended = PerformDynamicAlphaBlending(source, matte);
            // Fixing alpha at 255 makes the result opaque, so blending it again returns it
            // unchanged through the early exit above.
            return MediaColor.FromArgb(255, blended.R, blended.G, blended.B);
        }

        /// <summary>
        /// Accepts any two objects that expose A, R, G and B members convertible to byte. It
        /// returns an anonymous object with blended R, G and B, each computed by the byte overload
        /// using the source's alpha.
        /// </summary>
        internal static dynamic PerformDynamicAlphaBlending(dynamic source, dynamic matte)
        {
            return new
                {
                    R = PerformAlphaBlending((byte)source.A, (byte)source.R, (byte)matte.R),
                    G = PerformAlphaBlending((byte)source.A, (byte)source.G, (byte)matte.G),
                    B = PerformAlphaBlending((byte)source.A, (byte)source.B, (byte)matte.B)
                };
        }

        /// <summary>
        /// Standard "over" compositing for one channel: result = a·c + (1 − a)·m with a =
        /// alpha/255, all scaled back to 0–255. For alpha 128, color 200 and matte 100 this gives
        /// (128·200 + 127·100)/255 ≈ 150.2, and the cast truncates it to 150. Alpha 0 returns the
        /// matte unchanged and alpha 255 returns the color.
        /// </summary>
        internal static byte PerformAlphaBlending(byte alpha, byte color, byte matte)
        {
            // `Math.Min` keeps floating-point rounding from pushing a full-intensity result just
            // above 255 before the cast; the cast truncates rather than rounds.
            return (byte)Math.Min(255, ((((alpha / 255d) * (color / 255d)) + ((1 - (alpha / 255d)) * (matte / 255d))) * 255));
        }

        /// <summary>
        /// Returns the parameter name when the whole expression is exactly one access to the
        /// Parameters scope, taking the first identifier after the scope. It returns null for no
        /// member access, several accesses, or one access in another scope. The recursion checks
        /// below use this to follow a data source parameter back to the report parameter that feeds
        /// it.
        /// </summary>
        internal static string GetParameterName(string expression, IEvaluationContext evaluationContext)
        {
            var parser = new ExpressionParser(evaluationContext);
            // Parse errors in `ee` are not inspected here; the result rests only on the member
            // accesses the visitor finds.
            var ee = parser.ParseExpression(expression, false);
            var visitor = new RequiredMemberAccessVisitor();
            var members = visitor.Visit(ee.Expression);
            // `Count` is 1 at this point, so `Any` here just tests that single access for the
            // Parameters scope.
            if (members.Count() != 1 || !members.Any(x => WithScope(x.InnerExpression, ContextScope.Parameters)))
            {
                return null;
            }

            var member = members.First();

            // `Members[0]` is read as an `IdentifierLiteral`, so the first segment of the access
            // is taken as the parameter name and any later segments are ignored.
            return ((IdentifierLiteral)member.Members[0]).Value;
        }

        /// <summary>
        /// Entry point that starts each search with an empty, case-insensitive set of visited data
        /// sources, so the results of one call do not affect the next.
        /// </summary>
        internal static bool CheckIfParameterCausesRecursion(
            string parameterNameToCompare,
            IEvaluationContext parseContext,
            IEnumerable<Parameter> parameters,
            IEnumerable<DataSource> dataSources,
            string dataSourceName)
        {
            return CheckIfParameterCausesRecursion(parameterNameToCompare, parseContext, parameters, dataSources, dataSourceName, new HashSet<string>(StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Follows the chain parameter → data source that supplies its valid values → parameters of
        /// that data source → and so on. It returns true as soon as a parameter's valid values come
        /// from `dataSourceName`. For example, with `dataSourceName` DS1, P1 taking values from
        /// DS2, DS2 having a parameter whose value is P2, and P2 taking values from DS1, the second
        /// level returns true.
        /// </summary>
        private static bool CheckIfParameterCausesRecursion(
            string parameterNameToCompare,
            IEvaluationContext parseContext,
            IEnumerable<Parameter> parameters,
            IEnumerable<DataSource> dataSources,
            string dataSourceName,
            HashSet<string> visited)
        {
            // Parameter names are matched case-insensitively, so "p1" finds a parameter declared
            // as "P1".
            var parameterToCompare = parameters.FirstOrDefault(x => x.Name.Equals(parameterNameToCompare, StringComparison.OrdinalIgnoreCase));

            // A parameter with free input, or with a fixed list of valid values, cannot lead to
            // any data source, so it cannot close a cycle.
            if (parameterToCompare == null
                || parameterToCompare.ValidValues == null
                || parameterToCompare.ValidValues.DataSourceReference == null)
            {
                return false;
            }

            // Data source names are matched case-insensitively as well, matching the comparer used
            // by the `visited` set.
            var currentDataSource = dataSources.FirstOrDefault(x => x.Name.Equals(parameterToCompare.ValidValues.DataSourceReference.DataSourceName, StringComparison.OrdinalIgnoreCase));

            // A dangling data source reference is reported as an error here, whereas
            // `CheckIfDataSourceCausesRecursion` treats an unknown data source as "no cycle".
            if (currentDataSource == null)
            {
                throw new ArgumentException(SR.ParameterDataSourceNotFound
                    (
                        parameterToCompare.ValidValues.DataSourceReference.DataSourceName,
                        parameterToCompare.Name
                    )
                );
            }

            // `dataSourceName` must be non-null, since it is the receiver of `Equals`.
            if (!dataSourceName.Equals(currentDataSource.Name, StringComparison.OrdinalIgnoreCase))
            {
                // Every parameter of the data source that references another parameter is checked
                // until one reports a cycle, and the result is false when none does. A data source
                // already visited returns false, so a loop that does not pass through
                // dataSourceName ends.
                if (!visited.Add(currentDataSource.Name))
                {
                    return false;
                }

                // The `visited` set is shared by every branch, so a data source reached through
                // two different parameters is expanded only the first time.
                return currentDataSource.Parameters
                    .Select(dataSourceParameter => GetParameterName(dataSourceParameter.Value, parseContext))
                    .Where(dataSourceParameterName => !string.IsNullOrEmpty(dataSourceParameterName))
                    .Select(dataSourceParameterName => CheckIfParameterCausesRecursion(dataSourceParameterName, parseContext, parameters, dataSources, dataSourceName, visited))
                    .Any(result => result);
            }
            else
            {
                // The parameter's valid values come from the data source under test, which closes
                // the loop.
                return true;
            }
        }

        /// <summary>
        /// Entry point that gives each search a fresh case-insensitive visited set, mirroring
        /// `CheckIfParameterCausesRecursion`.
        /// </summary>
        internal static bool CheckIfDataSourceCausesRecursion(
            string parameterName,
            IEvaluationContext parseContext,
            IEnumerable<Parameter> parameters,
            IEnumerable<DataSource> dataSources,
            string dataSourceNameToCompare)
        {
            return CheckIfDataSourceCausesRecursion(parameterName, parseContext, parameters, dataSources, dataSourceNameToCompare, new HashSet<string>(StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Searches from a data source toward `parameterName`. A parameter of the data source whose
        /// value references `parameterName` gives true. Otherwise, each referenced parameter that
        /// gets its valid values from a data source leads into that data source. For example, with
        /// P1 as the name and DS1 as the start, DS1 referencing P2, P2 taking values from DS2, and
        /// DS2 referencing P1, the result is true.
        /// </summary>
        private static bool CheckIfDataSourceCausesRecursion(
            string parameterName,
            IEvaluationContext parseContext,
            IEnumerable<Parameter> parameters,
            IEnumerable<DataSource> dataSources,
            string dataSourceNameToCompare,
            HashSet<string> visited)
        {
            // The data source is matched case-insensitively by name.
            var currentSource = dataSources.FirstOrDefault(x => x.Name.Equals(dataSourceNameToCompare, StringComparison.OrdinalIgnoreCase));

            // Unlike the parameter-side check, an unknown data source ends the search with false
            // instead of throwing.
            if (currentSource == null)
            {
                return false;
            }

            // A data source already visited returns false, so a loop that does not lead back to
            // parameterName ends.
            if (!visited.Add(currentSource.Name))
            {
                return false;
            }
            // Each data source parameter is checked in declaration order; the direct match is
            // tested before any recursion, so a cycle of length one is found without going deeper.
            foreach (var parameter in currentSource.Parameters)
            {
                // Values that are not a single parameter reference, such as constants or compound
                // expressions, give null and are skipped.
                string dataSourceParameterName = GetParameterName(parameter.Value, parseContext);

                if (string.IsNullOrEmpty(dataSourceParameterName))
                {
                    continue;
                }

                // Case-insensitive comparison, matching how parameter names are found elsewhere in
                // this class.
                if (dataSourceParameterName.Equals(parameterName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                // This lookup uses the default `string.Equals`, which is ordinal and
                // case-sensitive, so it finds a parameter only when the reference has the same
                // casing as the declaration.
                var parameterFound = parameters.FirstOrDefault(x => x.Name.Equals(dataSourceParameterName));
                // Only a parameter whose valid values come from a data source can lead further;
                // other parameters end their branch here.
                if (parameterFound != null && parameterFound.ValidValues != null && parameterFound.ValidValues.DataSourceReference != null)
                {
                    // The loop ends only when this branch finds a cycle. Otherwise the parameters
                    // after it are checked as well.
                    if (CheckIfDataSourceCausesRecursion(parameterName, parseContext, parameters, dataSources, parameterFound.ValidValues.DataSourceReference.DataSourceName, visited))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True only when `value` is a string that parses without errors and contains at least one
        /// member access in the Fields scope. For example, an expression reading a field gives
        /// true, while one reading only parameters, or a non-string value, gives false.
        /// </summary>
        internal static bool ContainsFieldsMemberAccessExpression(object value, IEvaluationContext evaluationContext)
        {
            string expressionText = value as string;
            // Non-string values such as numbers or null are treated as literal values, not
            // expressions.
            if (expressionText == null)
            {
                return false;
            }
            var parser = new ExpressionParser(evaluationContext);
            var ee = parser.ParseExpression(expressionText, false);

            var visitor = new RequiredMemberAccessVisitor();
            var members = visitor.Visit(ee.Expression);

            // With parse errors the method returns false even when a field access was found.
            return !ee.Errors.Any() && members.Any(x => WithScope(x.InnerExpression, ContextScope.Fields));
        }

        /// <summary>
        /// Collects every member access in the Parameters scope, in the order the visitor yields
        /// them, and returns them as a list so the visitor's result is enumerated only once.
        /// </summary>
        internal static IEnumerable<MemberAccessExpression> GetParametersMemberAccessExpression(Expressions.Expression expression)
        {
            var visitor = new RequiredMemberAccessVisitor();
            var members = visitor.Visit(expression);

            // An expression with no parameter access yields an empty list, not null.
            return members.Where(x => WithScope(x.InnerExpression, ContextScope.Parameters)).ToList();
        }

        /// <summary>
        /// Accepts "*" or a comma-separated list of page numbers and hyphenated spans with no
        /// spaces. "3", "2-5" and "1,3-4" pass, while "", " 2", "1, 3", "3-" and "-3" fail. Span
        /// order and the size of the numbers are not checked here.
        /// </summary>
        internal static bool ValidatePageRange(string pageRange)
        {
            if (string.IsNullOrEmpty(pageRange))
            {
                return false;
            }

            if (pageRange.Equals(AllPages))
            {
                return true;
            }

            // Anchored at both ends, so the whole string must match; digits only, so negative or
            // signed numbers cannot appear.
            var re = new Regex(@"^(\d+(-\d+)?)(,\d+(-\d+)?)*$");

            return re.IsMatch(pageRange);
        }

        /// <summary>
        /// Turns a range into 1-based inclusive page bounds. "*" gives 1 to `totalPages`. Otherwise
        /// only a single span "a-b" with a ≥ 1 and b ≥ a succeeds, and b is clamped to
        /// `totalPages`. For example, "2-50" on a 10-page report gives from 2 and to 10. `range`
        /// must be non-null.
        /// </summary>
        internal static bool RetrieveFromAndToBoundariesFromPageRange(string range, int totalPages, out int from, out int to)
        {
            // `AllPages` is accepted even when `totalPages` is 0, giving from 1 and to 0.
            if (range.Equals(AllPages))
            {
                from = 1;
                to = totalPages;
                return true;
            }

            // `GetRequiredPages` rejects single numbers and comma lists, so "5" or "1,3-4" returns
            // false even though `ValidatePageRange` accepts them.
            bool result = GetRequiredPages(range, out from, out to);

            // A start of 0, as in "0-3", passes the regex but is rejected here because pages are
            // 1-based.
            if (!result || from < 1)
            {
                return false;
            }

            // Only the upper bound is clamped; a request past the end is shortened, not refused.
            if (to > totalPages)
            {
                to = totalPages;
            }

            return true;
        }

        /// <summary>
        /// Lazily yields the visual ancestors of `root`, nearest first, ending at the top of the
        /// visual tree. `root` itself is not included.
        /// </summary>
        internal static IEnumerable<DependencyObject> Parents(DependencyObject root)
        {
            var visualParent = VisualTreeHelper.GetParent(root);
            if (visualParent != null)
            {
                yield return visualParent;
                // Each level nests another iterator, so walking n ancestors goes through n nested
                // enumerators.
                foreach (var item in Parents(visualParent))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Depth-first, pre-order walk of all visual descendants that yields each one of type `T`.
        /// It goes on into the subtrees of children that are not `T`, and a null start yields
        /// nothing.
        /// </summary>
        internal static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj)
            where T : DependencyObject
        {
            if (depObj != null)
            {
                // The child count is read again on each pass, so the count reflects the tree as it
                // is during enumeration.
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    var child = VisualTreeHelper.GetChild(depObj, i);
                    // The `is T` test already fails for null; a match is yielded before its own
                    // descendants are visited.
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    // Recursion happens for every child, matched or not, so nested matches are
                    // found as well.
                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the nearest visual ancestor of type `T`, not counting `control` itself, or null
        /// when the top of the tree is reached without a match.
        /// </summary>
        internal static T FindVisualParent<T>(DependencyObject control)
            where T : DependencyObject
        {
            var parent = VisualTreeHelper.GetParent(control);
            if (parent != null)
            {
                // `as T` yields null for a non-matching parent, which moves the search one level
                // up.
                return parent as T ?? FindVisualParent<T>(parent);
            }
            return null;
        }

        /// <summary>
        /// Papers are treated as equal when both dimensions agree within a tolerance chosen from
        /// the size of the first paper. For example, 210×297 mm against 211×296 mm uses 2.01 mm for
        /// both sides, since each of 210 and 297 is in the 150–600 mm band. The argument order
        /// matters, because paper 2's dimensions never pick the tolerance.
        /// </summary>
        internal static bool MeasurePaperEqualsTolerance(Measure paper1Width, Measure paper1Height, Measure paper2Width, Measure paper2Height)
        {
            // Width and height get separate tolerances, so a small width and a large height can
            // fall in different bands.
            Measure tolerance1 = GetToleranceForDimension(paper1Width);
            Measure tolerance2 = GetToleranceForDimension(paper1Height);

            return Measure.EqualsInMillimeters(paper1Height, paper2Height, tolerance2) &&
                   Measure.EqualsInMillimeters(paper1Width, paper2Width, tolerance1);
        }

        /// <summary>
        /// Picks a tolerance band by the dimension's length in millimetres: up to 150 gives 1.51
        /// mm, above 150 up to 600 gives 2.01 mm, and above 600 gives 3.01 mm. For example, 150
        /// gives 1.51 and 150.1 gives 2.01.
        /// </summary>
        private static Measure GetToleranceForDimension(Measure dimension)
        {
            Measure tolerance0001 = new Measure(1.51, Unit.Millimeters);
            Measure tolerance01 = new Measure(2.01, Unit.Millimeters);
            Measure tolerance001 = new Measure(3.01, Unit.Millimeters);
            Measure tolerance;
            double mm = dimension.InMillimeters;
            // The band edges are inclusive at the top, so exactly 150 and exactly 600 fall into
            // the smaller band.
            if (mm <= 150)
            {
                tolerance = tolerance0001;
            }
            else if (mm > 150 && mm <= 600)
            {
                tolerance = tolerance01;
            }
            else
            {
                tolerance = tolerance001;
            }
            return tolerance;
        }

        /// <summary>
        /// Copies everything from the stream's current position to its end into a new array. The
        /// input stream is neither rewound nor disposed; only the temporary memory stream is.
        /// </summary>
        internal static byte[] ReadFully(Stream inputStream)
        {
            // 16 KB per read; the total length is not limited by this size, which only sets how
            // much is copied per pass.
            byte[] buffer = new byte[16384];

            using (var ms = new MemoryStream())
            {
                int read;
                // `Read` may return fewer bytes than asked for before the end, so only `read`
                // bytes are written each time, and the loop stops at the first 0.
                while ((read = inputStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        #region Private Methods

        /// <summary>
        /// Extracts "from-to" from a single span and returns false for anything else. It first runs
        /// `ValidatePageRange`, then splits on '-' and parses the first two pieces. For "2-5" this
        /// gives from 2 and to 5. For "1,3-4" the first piece is "1,3", which `int.TryParse`
        /// rejects, so comma lists fail.
        /// </summary>
        private static bool GetRequiredPages(string range, out int from, out int to)
        {
            from = 0;
            to = 0;

            if (!ValidatePageRange(range))
            {
                return false;
            }

            // "*" passes validation but has no '-', so it ends at the length check below; callers
            // handle `AllPages` before calling this method.
            var fromTo = range.Split(new[] { '-' });

            // A single number such as "7" splits into one piece and is not accepted as a range.
            if (fromTo.Length <= 1)
            {
                return false;
            }

            // On failure `TryParse` leaves its output at 0, so `from` and `to` hold meaningless
            // values whenever the method returns false.
            var resultStrFrom = int.TryParse(fromTo[0], out from);
            var resultStrTo = int.TryParse(fromTo[1], out to);

            // A reversed span such as "5-2" is rejected here rather than swapped.
            return resultStrFrom && resultStrTo && to >= from;
        }

        /// <summary>
        /// Fills a name table with upper-cased names and the standard named colors, then derives
        /// the reverse table from it. Both tables are built in locals and assigned to the fields
        /// only at the end, so neither field is set while its table is still being filled.
        /// </summary>
        private static void CreateColorMappings()
        {
            // Keys are upper-cased with the invariant culture, so lookups in `GetTaggedValue` must
            // upper-case the same way to match.
            var colorByName = new Dictionary<string, MediaColor>();
            // Transparent is stored with alpha 0 over white channels, which equals
            // `Colors.Transparent`, so `GetColorName` returns "TRANSPARENT" for it.
            colorByName["Transparent".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0, 0xFF, 0xFF, 0xFF);
            colorByName["AliceBlue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xF0, 0xF8, 0xFF);
            colorByName["AntiqueWhite".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFA, 0xEB, 0xD7);
            colorByName["Aqua".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x00, 0xFF, 0xFF);
            colorByName["Aquamarine".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x7F, 0xFF, 0xD4);
            colorByName["Azure".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xF0, 0xFF, 0xFF);
            colorByName["Beige".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xF5, 0xF5, 0xDC);
            colorByName["Bisque".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xE4, 0xC4);
            colorByName["Black".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x00, 0x00, 0x00);
            colorByName["BlanchedAlmond".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xEB, 0xCD);
            colorByName["Blue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x00, 0x00, 0xFF);
            colorByName["BlueViolet".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x8A, 0x2B, 0xE2);
            colorByName["Brown".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xA5, 0x2A, 0x2A);
            colorByName["BurlyWood".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xDE, 0xB8, 0x87);
            colorByName["CadetBlue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x5F, 0x9E, 0xA0);
            colorByName["Chartreuse".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x7F, 0xFF, 0x00);
            colorByName["Chocolate".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xD2, 0x69, 0x1E);
            colorByName["Coral".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0x7F, 0x50);
            colorByName["CornflowerBlue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x64, 0x95, 0xED);
            colorByName["Cornsilk".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xF8, 0xDC);
            colorByName["Crimson".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xDC, 0x14, 0x3C);
            colorByName["Cyan".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x00, 0xFF, 0xFF);
            colorByName["DarkBlue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x00, 0x00, 0x8B);
            colorByName["DarkCyan".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x00, 0x8B, 0x8B);
            colorByName["DarkGoldenrod".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xB8, 0x86, 0x0B);
            colorByName["DarkGray".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xA9, 0xA9, 0xA9);
            colorByName["DarkGreen".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x00, 0x64, 0x00);
            colorByName["DarkKhaki".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xBD, 0xB7, 0x6B);
            colorByName["DarkMagenta".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x8B, 0x00, 0x8B);
            colorByName["DarkOliveGreen".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x55, 0x6B, 0x2F);
            colorByName["DarkOrange".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0x8C, 0x00);
            colorByName["DarkOrchid".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x99, 0x32, 0xCC);
            colorByName["DarkRed".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x8B, 0x00, 0x00);
            colorByName["DarkSalmon".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xE9, 0x96, 0x7A);
            colorByName["DarkSeaGreen".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x8F, 0xBC, 0x8B);
            colorByName["DarkSlateBlue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x48, 0x3D, 0x8B);
            colorByName["DarkSlateGray".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x2F, 0x4F, 0x4F);
            colorByName["DarkTurquoise".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x00, 0xCE, 0xD1);
            colorByName["DarkViolet".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x94, 0x00, 0xD3);
            colorByName["DeepPink".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0x14, 0x93);
            colorByName["DeepSkyBlue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x00, 0xBF, 0xFF);
            colorByName["DimGray".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x69, 0x69, 0x69);
            colorByName["DodgerBlue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x1E, 0x90, 0xFF);
            colorByName["Firebrick".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xB2, 0x22, 0x22);
            colorByName["FloralWhite".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xFA, 0xF0);
            colorByName["ForestGreen".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x22, 0x8B, 0x22);
            colorByName["Fuchsia".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0x00, 0xFF);
            colorByName["Gainsboro".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xDC, 0xDC, 0xDC);
            colorByName["GhostWhite".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xF8, 0xF8, 0xFF);
            colorByName["Gold".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xD7, 0x00);
            colorByName["Goldenrod".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xDA, 0xA5, 0x20);
            colorByName["Gray".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x80, 0x80, 0x80);
            colorByName["Green".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x00, 0x80, 0x00);
            colorByName["GreenYellow".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xAD, 0xFF, 0x2F);
            colorByName["Honeydew".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xF0, 0xFF, 0xF0);
            colorByName["HotPink".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0x69, 0xB4);
            colorByName["IndianRed".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xCD, 0x5C, 0x5C);
            colorByName["Indigo".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x4B, 0x00, 0x82);
            colorByName["Ivory".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xFF, 0xF0);
            colorByName["Khaki".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xF0, 0xE6, 0x8C);
            colorByName["Lavender".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xE6, 0xE6, 0xFA);
            colorByName["LavenderBlush".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xF0, 0xF5);
            colorByName["LawnGreen".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x7C, 0xFC, 0x00);
            colorByName["LemonChiffon".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xFA, 0xCD);
            colorByName["LightBlue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xAD, 0xD8, 0xE6);
            colorByName["LightCoral".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xF0, 0x80, 0x80);
            colorByName["LightCyan".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xE0, 0xFF, 0xFF);
            colorByName["LightGoldenrodYellow".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFA, 0xFA, 0xD2);
            colorByName["LightGreen".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x90, 0xEE, 0x90);
            colorByName["LightGray".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xD3, 0xD3, 0xD3);
            colorByName["LightPink".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xB6, 0xC1);
            colorByName["LightSalmon".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xA0, 0x7A);
            colorByName["LightSeaGreen".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x20, 0xB2, 0xAA);
            colorByName["LightSkyBlue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x87, 0xCE, 0xFA);
            colorByName["LightSlateGray".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x77, 0x88, 0x99);
            colorByName["LightSteelBlue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xB0, 0xC4, 0xDE);
            colorByName["LightYellow".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xFF, 0xE0);
            colorByName["Lime".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x00, 0xFF, 0x00);
            colorByName["LimeGreen".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x32, 0xCD, 0x32);
            colorByName["Linen".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFA, 0xF0, 0xE6);
            colorByName["Magenta".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0x00, 0xFF);
            colorByName["Maroon".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x80, 0x00, 0x00);
            colorByName["MediumAquamarine".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x66, 0xCD, 0xAA);
            colorByName["MediumBlue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x00, 0x00, 0xCD);
            colorByName["MediumOrchid".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xBA, 0x55, 0xD3);
            colorByName["MediumPurple".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x93, 0x70, 0xDB);
            colorByName["MediumSeaGreen".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x3C, 0xB3, 0x71);
            colorByName["MediumSlateBlue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x7B, 0x68, 0xEE);
            colorByName["MediumSpringGreen".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x00, 0xFA, 0x9A);
            colorByName["MediumTurquoise".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x48, 0xD1, 0xCC);
            colorByName["MediumVioletRed".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xC7, 0x15, 0x85);
            colorByName["MidnightBlue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x19, 0x19, 0x70);
            colorByName["MintCream".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xF5, 0xFF, 0xFA);
            colorByName["MistyRose".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xE4, 0xE1);
            colorByName["Moccasin".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xE4, 0xB5);
            colorByName["NavajoWhite".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xDE, 0xAD);
            colorByName["Navy".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x00, 0x00, 0x80);
            colorByName["OldLace".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFD, 0xF5, 0xE6);
            colorByName["Olive".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x80, 0x80, 0x00);
            colorByName["OliveDrab".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x6B, 0x8E, 0x23);
            colorByName["Orange".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xA5, 0x00);
            colorByName["OrangeRed".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0x45, 0x00);
            colorByName["Orchid".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xDA, 0x70, 0xD6);
            colorByName["PaleGoldenrod".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xEE, 0xE8, 0xAA);
            colorByName["PaleGreen".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x98, 0xFB, 0x98);
            colorByName["PaleTurquoise".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xAF, 0xEE, 0xEE);
            colorByName["PaleVioletRed".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xDB, 0x70, 0x93);
            colorByName["PapayaWhip".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xEF, 0xD5);
            colorByName["PeachPuff".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xDA, 0xB9);
            colorByName["Peru".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xCD, 0x85, 0x3F);
            colorByName["Pink".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xC0, 0xCB);
            colorByName["Plum".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xDD, 0xA0, 0xDD);
            colorByName["PowderBlue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xB0, 0xE0, 0xE6);
            colorByName["Purple".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x80, 0x00, 0x80);
            colorByName["Red".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0x00, 0x00);
            colorByName["RosyBrown".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xBC, 0x8F, 0x8F);
            colorByName["RoyalBlue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x41, 0x69, 0xE1);
            colorByName["SaddleBrown".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x8B, 0x45, 0x13);
            colorByName["Salmon".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFA, 0x80, 0x72);
            colorByName["SandyBrown".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xF4, 0xA4, 0x60);
            colorByName["SeaGreen".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x2E, 0x8B, 0x57);
            colorByName["SeaShell".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xF5, 0xEE);
            colorByName["Sienna".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xA0, 0x52, 0x2D);
            colorByName["Silver".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xC0, 0xC0, 0xC0);
            colorByName["SkyBlue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x87, 0xCE, 0xEB);
            colorByName["SlateBlue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x6A, 0x5A, 0xCD);
            colorByName["SlateGray".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x70, 0x80, 0x90);
            colorByName["Snow".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xFA, 0xFA);
            colorByName["SpringGreen".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x00, 0xFF, 0x7F);
            colorByName["SteelBlue".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x46, 0x82, 0xB4);
            colorByName["Tan".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xD2, 0xB4, 0x8C);
            colorByName["Teal".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x00, 0x80, 0x80);
            colorByName["Thistle".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xD8, 0xBF, 0xD8);
            colorByName["Tomato".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0x63, 0x47);
            colorByName["Turquoise".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x40, 0xE0, 0xD0);
            colorByName["Violet".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xEE, 0x82, 0xEE);
            colorByName["Wheat".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xF5, 0xDE, 0xB3);
            colorByName["White".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xFF, 0xFF);
            colorByName["WhiteSmoke".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xF5, 0xF5, 0xF5);
            colorByName["Yellow".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0xFF, 0xFF, 0x00);
            colorByName["YellowGreen".ToUpper(CultureInfo.InvariantCulture)] = MediaColor.FromArgb(0xFF, 0x9A, 0xCD, 0x32);

            // Sized to the name count; it ends up with fewer entries because several names share
            // one color.
            var nameByColor = new Dictionary<MediaColor, string>(colorByName.Count);
            foreach (var entry in colorByName)
            {
                // The indexer overwrites instead of throwing, so for a color shared by two names,
                // such as Fuchsia and Magenta, only one of the names is kept.
                nameByColor[entry.Value] = entry.Key;
            }

            // Assigned last so that the null checks in `GetColorName` and `GetTaggedValue` see
            // either no table or a filled one.
            _colorByName = colorByName;
            _nameByColor = nameByColor;
        }

        /// <summary>
        /// True only when the expression is a `ContextExpression` with the given scope; any other
        /// expression type, or null, gives false.
        /// </summary>
        private static bool WithScope(Expressions.Expression expression, ContextScope scope)
        {
            var contextExpression = expression as ContextExpression;

            return contextExpression != null && contextExpression.Scope == scope;
        }

        /// <summary>
        /// Last fallback of `ParseColor`. It trims the string and upper-cases it with the invariant
        /// culture before the lookup, so " lightblue " finds LIGHTBLUE. Unknown names give
        /// Transparent instead of an error.
        /// </summary>
        private static MediaColor GetTaggedValue(string value)
        {
            if (_colorByName == null)
            {
                CreateColorMappings();
            }
            // Trimming and upper-casing here keep the lookup case-insensitive and tolerant of
            // surrounding spaces, matching how the keys were stored.
            value = value.Trim().ToUpper(CultureInfo.InvariantCulture);
            if (!_colorByName.ContainsKey(value))
            {
                // An unrecognized string becomes fully transparent, the same result as an empty
                // string in `ParseColor`.
                return Colors.Transparent;
            }
            return _colorByName[value];
        }

        #endregion
    }
}
