/*
 * Upgrades report definition XML in place, one version step at a time, and reads the version a
 * report declares. Migrate turns null versions into 0.0, runs MigrateIterative on the shared
 * XDocument, returns the warnings collected along the way, and wraps any exception in a
 * MigrationException. MigrateIterative matches the current version against a chain of steps from
 * 0.0 to 1.5, applies that step's private rewrite helpers, stamps the new Version attribute on the
 * root, and loops until the target is reached or no step matches. Most helpers find elements by
 * local name and rebuild attributes or subtrees through CloneReplaceName and XReplaceAttribute.
 */
namespace Infragistics.Reports 
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Xml.Linq;
	using Infragistics.Models.Data.Serialization.Migration;
	using System.Xml.XPath;
	using Infragistics.Reports.Expressions;

	internal static class MigrationManager
	{
		#region Public methods

		/// <summary>
		/// Gets the version of a report.
		/// </summary>
		/// <param name="fileName">The file to check.</param>
		/// <returns>The version of the report. 0.0 if the report does not have a version attribute.</returns>
		internal static ReportVersion FileVersion(string fileName)
		{
			// The whole file is parsed just to read one attribute on its root element.
			XDocument document = XDocument.Load(fileName);
			return FileVersion(document);
		}

		internal static ReportVersion FileVersion(XDocument document)
		{
			// The root element is checked by local name only, so a Report root in any namespace is
			// accepted.
			if (!document.Elements().Any() || document.Elements().First().Name.LocalName != "Report")
			{
				throw new FormatException(SR.MigrationInvalidReportErrorMsg);
			}

			XAttribute versionAttribute = document.Elements().First().Attribute("Version");

			if (versionAttribute == null)
			{
				// A report with no Version attribute is treated as version 0.0, so migrating it
				// starts from the first step in MigrateIterative.
				return new ReportVersion(0, 0);
			}

			return ReportVersion.Parse(versionAttribute.Value);
		}

		/// <summary>
		/// Rewrites the document in place from fromVersion up to toVersion and returns the warnings
		/// collected while converting expressions. The caller keeps the changed document; warnings
		/// describe expressions that were left as they were or only partly converted.
		/// </summary>
		internal static IEnumerable<string> Migrate(XDocument document, ReportVersion fromVersion, ReportVersion toVersion)
		{
			try
			{
				DataContract.NotNull(document, "document");
				if (fromVersion == null)
				{
					// A null start version means the oldest format, so every step runs up to the
					// target.
					fromVersion = new ReportVersion(0, 0);
				}

				if (toVersion == null)
				{
					// With a null target of 0.0, the loop in MigrateIterative never runs because
					// no start version is below it.
					toVersion = new ReportVersion(0, 0);
				}

				List<string> warnings = new List<string>();
				MigrateIterative(document, fromVersion, toVersion, warnings);

				return warnings;
			}
			catch (Exception e)
			{
				// Every failure, including format errors thrown by the step helpers and lookups
				// that find no element, surfaces as a MigrationException whose message ends with
				// the inner message.
				throw new MigrationException(SR.MigrationCannotMigrateErrorMsg + e.Message, e);
			}
		}
		#endregion

		#region Private classes
		/// <summary>
		/// Gathers one grouping level read from a report or table: its group and sort expressions
		/// plus the header and footer content taken out of the document for it. A list of these,
		/// outermost first, is consumed from the front by CreateSectionsStructure and
		/// CreateNewRowsGroups.
		/// </summary>
		private class GroupInfo
		{
			#region Properties

			/// <summary>
			/// Matched against the GroupName attribute of header and footer sections or rows to
			/// decide which ones belong to this group.
			/// </summary>
			public string Name { get; set; }

			/// <summary>
			/// Holds one entry per GroupExpression element; an entry is null when that element had
			/// no Expression attribute.
			/// </summary>
			public List<string> GroupBy { get; set; }

			public List<SortInfo> SortBy { get; set; }

			/// <summary>
			/// For report groups this stays null or holds a single cloned Section; for table groups
			/// it is always set and may hold any number of cloned TableRow elements.
			/// </summary>
			public List<XElement> GroupHeader { get; set; }

			public List<XElement> GroupFooter { get; set; }

			#endregion
		}

		/// <summary>
		/// One sort key of a group; Path is null when the source SortExpression had no Expression
		/// attribute.
		/// </summary>
		private class SortInfo
		{
			#region Properties

			public string Path { get; set; }

			public bool Descending { get; set; }

			#endregion
		}

		#endregion

		#region Private methods
		/// <summary>
		/// Each pass handles only the step whose start version equals fromVersion exactly, then
		/// writes the new version to the root so a half-finished chain still records how far it
		/// got. If fromVersion matches no step, shouldLoop stays false and the loop stops even when
		/// the target is not reached. Example: from 0.0 to 0.7 runs the 0.0, 0.5 and 0.6 steps,
		/// then stops because 0.7 is not below 0.7.
		/// </summary>
		private static void MigrateIterative(XDocument document, ReportVersion fromVersion, ReportVersion toVersion, List<string> warnings)
		{
			if (document.Root == null) return;
			// Lookups through XName.Get with this namespace only match elements in the root's
			// default namespace, while the XPath lookups that use local-name() match any
			// namespace.
			string ns = document.Root.GetDefaultNamespace().NamespaceName;

			bool shouldLoop = true;

			while (shouldLoop && fromVersion < toVersion)
			{
				shouldLoop = false;

				#region Version0.0

				if (fromVersion.Equals(new ReportVersion(0, 0)))
				{
					// Data sets must be merged first, because this step also renames attributes
					// containing DataSet throughout the document.
					MergeDataSetsDataSources(document);
					
					IEnumerable<XElement> tables = document.Descendants(XName.Get("Table", ns));
					foreach (XElement t in tables)
					{
						XAttribute borderWidth = t.Attribute("BorderWidth");
						if (borderWidth != null)
						{
							// BorderWidth is turned into BorderThickness with the same value; the
							// new attribute goes to the end of the table's attribute list.
							XAttribute borderThickness = new XAttribute("BorderThickness", borderWidth.Value);
							borderWidth.Remove();
							t.Add(borderThickness);
						}

						// These grid line attributes are added to every table without checking for
						// existing ones; adding an attribute that already exists makes LINQ to XML
						// throw, which Migrate reports as a MigrationException.
						XAttribute gridLinesThickness = new XAttribute("GridLinesThickness", "1px");
						t.Add(gridLinesThickness);
						XAttribute gridLinesColor = new XAttribute("GridLinesColor", "Gray");
						t.Add(gridLinesColor);
					}

					// CreateMargin and CreateDesignTimeSettings throw a FormatException when
					// PageSettings, PaperSize or Report.Sections are missing, which stops the
					// whole migration.
					CreateMargin(document);
					CreateDesignTimeSettings(document);

					RemoveChartProperties(document);

					fromVersion = new ReportVersion(0, 5);
					SetReportVersion(document, fromVersion);

					shouldLoop = true;
				}
				#endregion // Version0.0

				#region Version0.5
				else if (fromVersion.Equals(new ReportVersion(0, 5)))
				{
					RemoveChartOpacity(document);

					fromVersion = new ReportVersion(0, 6);
					SetReportVersion(document, fromVersion);

					shouldLoop = true;
				}
				#endregion //Version0.5

				#region Version0.6
				else if (fromVersion.Equals(new ReportVersion(0, 6)))
				{
					RemoveFieldsObjectDataSource(document);

					fromVersion = new ReportVersion(0, 7);
					SetReportVersion(document, fromVersion);

					shouldLoop = true;
				}
				#endregion //Version0.6

				#region Version0.7
				else if (fromVersion.Equals(new ReportVersion(0, 7)))
				{
					RenameImageBorderWidth(document);

					fromVersion = new ReportVersion(0, 8);
					SetReportVersion(document, fromVersion);

					shouldLoop = true;
				}
				#endregion

				#region Version0.8
				else if (fromVersion.Equals(new ReportVersion(0, 8)))
				{
					// Renames PaperSize Name to Id; the 0.10 step later removes that Id again.
					RenamePaperSizeName(document);

					fromVersion = new ReportVersion(0, 9);
					SetReportVersion(document, fromVersion);

					shouldLoop = true;
				}
				#endregion //Version0.8

				#region Version0.9
				else if (fromVersion.Equals(new ReportVersion(0, 9)))
				{
					RenameColorAndWidthAttributes(document);

					fromVersion = new ReportVersion(0, 10);
					SetReportVersion(document, fromVersion);

					shouldLoop = true;
				}
				#endregion //Version0.9

				#region Version0.10
				else if (fromVersion.Equals(new ReportVersion(0, 10)))
				{
					RemovePaperSizeId(document);

					fromVersion = new ReportVersion(0, 11);
					SetReportVersion(document, fromVersion);

					shouldLoop = true;
				}
				#endregion //Version0.10

				#region Version0.11
				else if (fromVersion.Equals(new ReportVersion(0, 11)))
				{
					// Table sizes are recalculated while rows still use the pre-1.0 names such as
					// TabularRow and DetailRow, which RecalculateTableCellSpace searches for.
					RecalculateTableCellSpace(document);
					ChangeImageSizingDefault(document);

					// FEATURE RELEASE 1
					fromVersion = new ReportVersion(1, 0);
					SetReportVersion(document, fromVersion);

					shouldLoop = true;
				}
				#endregion //Version0.11

				#region Version1.0
				else if (fromVersion.Equals(new ReportVersion(1, 0)))
				{
					// TabularRows and related elements become TableRows and so on, which the 1.5
					// step relies on when it looks for TableRows.Groups and Table.RowsDefinition.
					RenameTabular(document);

					fromVersion = new ReportVersion(1, 2);
					SetReportVersion(document, fromVersion);

					shouldLoop = true;
				}
				#endregion //Version1.0

				#region Version1.2
				else if (fromVersion.Equals(new ReportVersion(1, 2)))
				{
					// The report's DataSourceName attribute is read and removed; later code uses
					// the name to tell the report's own data from tables and charts bound to other
					// sources.
					string reportDataSource = GetReportDataSource(document, true /*remove*/);
					ISet<string> parameters = GetParameters(document);
					// GetReportGroups detaches Report.Groups and every matching group header and
					// footer section from the document, so they now exist only inside the returned
					// GroupInfo list. It throws if Report.Groups is missing.
					List<GroupInfo> groups = GetReportGroups(document);

					// Static sections are converted before the detail structure is built: their
					// tables and charts get a DataContext first, so the binding pass below already
					// sees those contexts.
					MigrateReportStaticSections(document, reportDataSource, parameters, warnings);

					// CreateSectionsStructure consumes the groups list and clones the
					// DetailSection, which must still be in the document at this point because it
					// is read and copied.
					XElement dataContextIterator = CreateSectionsStructure(document, groups, 
						reportDataSource,
						true /*firstDataContext*/);
					// Bindings are converted on the detached structure, starting with the report
					// data source as the current one; its own DataContext attributes then override
					// that for nested content.
					MigrateBindings(dataContextIterator, reportDataSource, reportDataSource, parameters, warnings);

					XElement detailSection = document.Descendants(XName.Get("DetailSection", ns)).First();
					// The new iterator structure takes the place of the original DetailSection,
					// which holds only the old copy; the clone inside the structure is not found
					// by this lookup because the structure is not attached yet.
					detailSection.AddBeforeSelf(dataContextIterator);
					detailSection.Remove();
					
					// Table and chart DataContext attributes inside the detail structure are added
					// after the binding pass, so MigrateBindings did not use them as the current
					// data source.
					RemoveTableDataSourceName(dataContextIterator, reportDataSource, false /*staticSection*/);
					RemoveChartDataSourceName(dataContextIterator, reportDataSource, false /*staticSection*/);
					// Runs last so that it only quotes the Source values that are still not
					// expressions after the conversion above.
					MigrateInvalidBindings(document);

					fromVersion = new ReportVersion(1, 5);
					SetReportVersion(document, fromVersion);

					shouldLoop = true;
				}
				#endregion

				#region Version1.5
				else if (fromVersion.Equals(new ReportVersion(1, 5)))
				{
					// Relies on the DataContext attributes that the 1.2 step wrote onto tables;
					// they are moved from each table onto its new iterator.
					MigrateHierarchicalTables(document);
					ResetSqlTimeout(document);
					MigrateLabelCanGrow(document);
					MigratePageSectionCanGrow(document);
					MigrateReportSectionPageBreak(document);

					fromVersion = new ReportVersion(1, 6);
					SetReportVersion(document, fromVersion);

					shouldLoop = true;
				}
				#endregion
			}
		}

		/// <summary>
		/// Page header and footer sections get CanGrow set to False only when they lack the
		/// attribute, so existing values are kept.
		/// </summary>
		private static void MigratePageSectionCanGrow(XDocument document)
		{
			IEnumerable<XElement> headerSections = document.Descendants(
				   XName.Get("PageHeaderSection", document.Root.GetDefaultNamespace().NamespaceName));
			foreach (XElement section in headerSections)
			{
				XAttribute canGrow = section.Attribute("CanGrow");
				if (canGrow == null)
				{
					canGrow = new XAttribute("CanGrow", "False");
					section.Add(canGrow);
				}
			}

			IEnumerable<XElement> footerSections = document.Descendants(
				   XName.Get("PageFooterSection", document.Root.GetDefaultNamespace().NamespaceName));
			foreach (XElement section in footerSections)
			{
				XAttribute canGrow = section.Attribute("CanGrow");
				if (canGrow == null)
				{
					canGrow = new XAttribute("CanGrow", "False");
					section.Add(canGrow);
				}
			}
		}

		/// <summary>
		/// Report headers get InsertPageBreakAfter and report footers get InsertPageBreakBefore,
		/// both True, but only where the attribute is missing.
		/// </summary>
		private static void MigrateReportSectionPageBreak(XDocument document)
		{
			IEnumerable<XElement> headerSections = document.Descendants(
				   XName.Get("ReportHeaderSection", document.Root.GetDefaultNamespace().NamespaceName));
			foreach (XElement section in headerSections)
			{
				XAttribute canGrow = section.Attribute("InsertPageBreakAfter");
				if (canGrow == null)
				{
					canGrow = new XAttribute("InsertPageBreakAfter", "True");
					section.Add(canGrow);
				}
			}

			IEnumerable<XElement> footerSections = document.Descendants(
				   XName.Get("ReportFooterSection", document.Root.GetDefaultNamespace().NamespaceName));
			foreach (XElement section in footerSections)
			{
				XAttribute canGrow = section.Attribute("InsertPageBreakBefore");
				if (canGrow == null)
				{
					canGrow = new XAttribute("InsertPageBreakBefore", "True");
					section.Add(canGrow);
				}
			}
		}

		/// <summary>
		/// Every Label without a CanGrow attribute gets CanGrow False; labels that already have one
		/// keep their value.
		/// </summary>
		private static void MigrateLabelCanGrow(XDocument document)
		{
			IEnumerable<XElement> headerSections = document.Descendants(
				   XName.Get("Label", document.Root.GetDefaultNamespace().NamespaceName));
			foreach (XElement section in headerSections)
			{
				XAttribute canGrow = section.Attribute("CanGrow");
				if (canGrow == null)
				{
					canGrow = new XAttribute("CanGrow", "False");
					section.Add(canGrow);
				}
			}
		}

		/// <summary>
		/// Removes Timeout from every Query element in the default namespace, whatever its value
		/// was.
		/// </summary>
		private static void ResetSqlTimeout(XDocument document)
		{
			IEnumerable<XElement> queries = document.Descendants(
				   XName.Get("Query", document.Root.GetDefaultNamespace().NamespaceName));
			foreach (XElement q in queries)
			{
				XAttribute timeout = q.Attribute("Timeout");
				if (timeout != null)
				{
					timeout.Remove();
				}
			}
		}

		/// <summary>
		/// Rebuilds each table from the old ColumnsDefinition and RowsDefinition layout into
		/// Table.Columns and Table.Rows built from iterators. The table's group definitions and
		/// group rows are pulled out first by GetTableGroups, and the table's DataContext moves
		/// onto the outermost iterator created by CreateNewRowsDefinition.
		/// </summary>
		private static void MigrateHierarchicalTables(XDocument document)
		{
			IEnumerable<XElement> tables = document.Descendants(XName.Get("Table", document.Root.GetDefaultNamespace().NamespaceName));
			foreach (XElement t in tables)
			{
				// KeepTogether is added without a check; if the table already has that attribute,
				// LINQ to XML throws.
				SetKeepTogetherFalse(t);

				List<GroupInfo> groups = GetTableGroups(t);
				string dataContext = string.Empty;
				XAttribute dataContextAttr = t.Attribute("DataContext");
				if (dataContextAttr != null)
				{
					// Remove the old property
					dataContext = dataContextAttr.Value;
					dataContextAttr.Remove();
				}

				// Migrate columns
				XElement columnsNode = t.XPathSelectElement(".//*[local-name()='Table.ColumnsDefinition']");
				if (columnsNode != null)
				{
					XElement newColumnsDefinition = CreateNewColumnsDefinition(columnsNode);
					// The new definition is inserted where the old one stood so the element order
					// inside the table is kept.
					columnsNode.AddBeforeSelf(newColumnsDefinition);
					columnsNode.Remove();
				}

				// Migrate rows
				XElement rowsNode = t.XPathSelectElement(".//*[local-name()='Table.RowsDefinition']");
				if (rowsNode != null)
				{
					XElement newRowsDefinition = CreateNewRowsDefinition(document, rowsNode, dataContext, groups);
					rowsNode.AddBeforeSelf(newRowsDefinition);
					rowsNode.Remove();
				}
			}
		}

		/// <summary>
		/// Builds the Table.Rows element. Nested iterators are used when the table had a data
		/// context or more than one group level; otherwise rows are copied flat as header summary
		/// rows, detail rows, then footer summary rows. With only one group level the flat path is
		/// taken, and header and footer rows collected into that group are not added back.
		/// </summary>
		private static XElement CreateNewRowsDefinition(XDocument document, XElement oldRowsNode, string dataContext, List<GroupInfo> groups)
		{
			XElement newRows = new XElement(XName.Get("Table.Rows", oldRowsNode.Name.NamespaceName));
			// groups.Count() > 1 because the last entry in the list stands for the detail level
			// inside CreateNewRowsGroups and produces no TableGroupIterator of its own.
			if (!string.IsNullOrEmpty(dataContext) || groups.Count() > 1)
			{
				newRows.Add(CreateNewRowsGroups(document, oldRowsNode, dataContext, groups, true));
			}
			else
			{
				// No table group. Simple table definition: only detail rows
				MigrateTableRows(oldRowsNode, newRows, "HeaderRow", "TableSummaryHeaderRow");
				IEnumerable<XElement> detailRows = oldRowsNode.XPathSelectElements(".//*[local-name()='DetailRow']");
				foreach (XElement r in detailRows)
				{
					// Strict renaming changes only elements named exactly DetailRow, so cells
					// inside keep their names.
					XElement newRow = CloneReplaceName(r, "DetailRow", "TableRow", true);
					newRows.Add(newRow);
					XAttribute groupName = newRow.Attribute("GroupName");
					if (groupName != null)
					{
						groupName.Remove();
					}
				}
				MigrateTableRows(oldRowsNode, newRows, "FooterRow", "TableSummaryFooterRow");
			}

			return newRows;
		}

		/// <summary>
		/// Takes the first entry off groups, which the caller's list loses, and recurses on the
		/// rest. While entries remain after the removal it emits a TableGroupIterator for the
		/// removed group; once none remain, it emits a TableIterator holding the detail rows.
		/// Example with groups A and B and data context Orders: TableGroupIterator for A with
		/// Orders, summary header rows, A's header rows, then a TableIterator with the current data
		/// context and the detail rows, then A's footer rows and summary footer rows.
		/// </summary>
		private static XElement CreateNewRowsGroups(XDocument document, XElement oldRowsNode, string dataContext, List<GroupInfo> groups, bool first)
		{
			string ns = document.Root.GetDefaultNamespace().NamespaceName;

			GroupInfo currentGroupInfo = groups.FirstOrDefault();
			if (currentGroupInfo != null)
			{
				// The list is mutated so each recursive call sees only the inner levels; an empty
				// list on entry leads straight to a TableIterator.
				groups.RemoveAt(0);
			}

			if (!groups.Any())
			{
				XElement iterator = new XElement(XName.Get("TableIterator", ns));
				if (!string.IsNullOrEmpty(dataContext))
				{
					// At the outermost level this is the table's old DataContext; at inner levels
					// it is the current-item variable passed by the recursive call.
					XAttribute dataContextAttr = new XAttribute("DataContext", dataContext);
					iterator.Add(dataContextAttr);
				}

				// Only consider HeaderRow and FooterRow for the first TableIterator
				// Do not repeat headers and footers in internal iterators
				if (first)
				{
					MigrateTableRows(oldRowsNode, iterator, "HeaderRow", "TableSummaryHeaderRow");
				}

				IEnumerable<XElement> detailRows = oldRowsNode.XPathSelectElements(".//*[local-name()='DetailRow']");
				foreach (XElement r in detailRows)
				{
					XElement newRow = CloneReplaceName(r, "DetailRow", "TableRow", true);
					iterator.Add(newRow);
					XAttribute groupName = newRow.Attribute("GroupName");
					if (groupName != null)
					{
						// GroupName is dropped because group membership is now expressed by
						// nesting inside the iterators.
						groupName.Remove();
					}
				}

				if (first)
				{
					MigrateTableRows(oldRowsNode, iterator, "FooterRow", "TableSummaryFooterRow");
				}

				return iterator;
			}
			else
			{
				XElement tableIterator = new XElement(XName.Get("TableGroupIterator", ns));

				if (!string.IsNullOrEmpty(dataContext))
				{
					XAttribute dataContextAttr = new XAttribute("DataContext", dataContext);
					tableIterator.Add(dataContextAttr);
				}

				// Group expressions
				if (currentGroupInfo.GroupBy.Any())
				{
					XElement groupExpressionsElement = new XElement(XName.Get("TableGroupIterator.GroupExpressions", ns));
					tableIterator.Add(groupExpressionsElement);
					foreach (string groupExpression in currentGroupInfo.GroupBy)
					{
						XElement item = new XElement(XName.Get("GroupExpression", ns));
						groupExpressionsElement.Add(item);
						// A null GroupBy entry yields a GroupExpression element without an
						// Expression attribute.
						if (groupExpression != null)
						{
							XAttribute expressionAtrr = new XAttribute("Expression", groupExpression);
							item.Add(expressionAtrr);
						}
					}
				}

				// Sort
				if (currentGroupInfo.SortBy.Any())
				{
					XElement sortExpressionsElement = new XElement(XName.Get("TableGroupIterator.SortExpressions", ns));
					tableIterator.Add(sortExpressionsElement);
					foreach (SortInfo sort in currentGroupInfo.SortBy)
					{
						XElement sortExpression = new XElement(XName.Get("SortExpression", ns));
						sortExpressionsElement.Add(sortExpression);
						if (sort.Path != null)
						{
							XAttribute path = new XAttribute("Expression", sort.Path);
							sortExpression.Add(path);
						}
						if (sort.Descending)
						{
							XAttribute isDescending = new XAttribute("IsDescending", "True");
							sortExpression.Add(isDescending);
						}
					}
				}

				// Only consider HeaderRow and FooterRow for the first TableGroupIterator
				// Do not repeat headers and footers in internal iterators
				if (first)
				{
					MigrateTableRows(oldRowsNode, tableIterator, "HeaderRow", "TableSummaryHeaderRow");
				}

				foreach (XElement child in currentGroupInfo.GroupHeader)
				{
					// These are detached TableRow clones built by GetTableGroupHeaderAndFooter, so
					// they are added directly.
					tableIterator.Add(child);
				}

				// Inner levels iterate over the current group's items, and first is false so
				// header and footer summary rows are written once, at the outermost level.
				tableIterator.Add(CreateNewRowsGroups(document, oldRowsNode, 
					"=Variables.CurrentDataContext" /*show current item*/, groups, false /*first*/));
				
				foreach (XElement child in currentGroupInfo.GroupFooter)
				{
					tableIterator.Add(child);
				}

				if (first)
				{
					MigrateTableRows(oldRowsNode, tableIterator, "FooterRow", "TableSummaryFooterRow");
				}

				return tableIterator;
			}
		}


		/// <summary>
		/// Copies every element named oldRowName anywhere under the old rows node into rowContainer
		/// under newRowName, in document order. RepeatInNewPage becomes the
		/// TableScope.RepeatOnEveryPage attribute with the same value, placed at the end of the
		/// row's attributes.
		/// </summary>
		private static void MigrateTableRows(XElement oldRowsNode, XElement rowContainer, string oldRowName, string newRowName)
		{
			IEnumerable<XElement> headerRows = oldRowsNode.XPathSelectElements(".//*[local-name()='" + oldRowName + "']");
			foreach (XElement r in headerRows)
			{
				XElement newRow = CloneReplaceName(r, oldRowName /*HeaderRow*/, newRowName/*TableSummaryHeaderRow*/, true);

				XAttribute repeatInNewPage = newRow.Attribute("RepeatInNewPage");
				if (repeatInNewPage != null)
				{
					XAttribute repeatOnEveryPage = new XAttribute(
						"TableScope.RepeatOnEveryPage", repeatInNewPage.Value);
					repeatInNewPage.Remove();
					newRow.Add(repeatOnEveryPage);
				}

				rowContainer.Add(newRow);
			}
		}


		/// <summary>
		/// Copies the children of the first child of the old ColumnsDefinition, renaming
		/// DetailColumn to TableColumn; First() throws when the old definition has no child
		/// elements.
		/// </summary>
		private static XElement CreateNewColumnsDefinition(XElement oldColumnsNode)
		{
			XElement newColumnsDefinition = new XElement(XName.Get("Table.Columns", oldColumnsNode.Name.NamespaceName));
			IEnumerable<XElement> originalColumns = oldColumnsNode.Elements().First().Elements();
			foreach (XElement c in originalColumns)
			{
				newColumnsDefinition.Add(CloneReplaceName(c, "DetailColumn", "TableColumn", true));
			}

			return newColumnsDefinition;
		}


		/// <summary>
		/// Source values that do not begin with "=" after trimming are turned into string literal
		/// expressions: backslashes are doubled first, then quotes are escaped, then the whole is
		/// wrapped in quotes after "=". Example: say "hi" becomes ="say \"hi\"", and C:\a becomes
		/// ="C:\\a".
		/// </summary>
		private static void MigrateInvalidBindings(XDocument document)
		{
			IEnumerable<XElement> bindings = document.Descendants(XName.Get("Binding", document.Root.GetDefaultNamespace().NamespaceName));
			foreach (XElement b in bindings)
			{
				XAttribute sourceAttr = b.Attribute("Source");
				if (sourceAttr != null && !sourceAttr.Value.Trim().StartsWith("=", StringComparison.OrdinalIgnoreCase))
				{
					sourceAttr.Value = "=\"" + sourceAttr.Value.Replace("\\", "\\\\")
																.Replace("\"", "\\\"") + "\"";
				}
			}
		}

		/// <summary>
		/// Static sections get no current data source, so their expressions are converted only
		/// against the report data source and the parameter names. Tables and charts in them are
		/// given their DataContext before their bindings are converted.
		/// </summary>
		private static void MigrateReportStaticSections(XDocument document, string reportDataSource, ISet<string> parameters, List<string> warnings)
		{
			string ns = document.Root.GetDefaultNamespace().NamespaceName;

			IEnumerable<XElement> rhSections = document.Descendants(XName.Get("ReportHeaderSection", ns));
			foreach (XElement section in rhSections)
			{
				RemoveTableDataSourceName(section, reportDataSource, true /*staticSection*/);
				RemoveChartDataSourceName(section, reportDataSource, true /*staticSection*/);
				MigrateBindings(section, null /*currentDataSource*/, reportDataSource, parameters, warnings);
			}

			IEnumerable<XElement> phSections = document.Descendants(XName.Get("PageHeaderSection", ns));
			foreach (XElement section in phSections)
			{
				RemoveTableDataSourceName(section, reportDataSource, true /*staticSection*/);
				RemoveChartDataSourceName(section, reportDataSource, true /*staticSection*/);
				MigrateBindings(section, null /*currentDataSource*/, reportDataSource, parameters, warnings);
			}

			IEnumerable<XElement> pfSections = document.Descendants(XName.Get("PageFooterSection", ns));
			foreach (XElement section in pfSections)
			{
				RemoveTableDataSourceName(section, reportDataSource, true /*staticSection*/);
				RemoveChartDataSourceName(section, reportDataSource, true /*staticSection*/);
				MigrateBindings(section, null /*currentDataSource*/, reportDataSource, parameters, warnings);
			}

			IEnumerable<XElement> rfSections = document.Descendants(XName.Get("ReportFooterSection", ns));
			foreach (XElement section in rfSections)
			{
				RemoveTableDataSourceName(section, reportDataSource, true /*staticSection*/);
				RemoveChartDataSourceName(section, reportDataSource, true /*staticSection*/);
				MigrateBindings(section, null /*currentDataSource*/, reportDataSource, parameters, warnings);
			}
		}

		/// <summary>
		/// Returns an empty list when the table has no TableRows.Groups element. Otherwise it
		/// flattens the nested group chain, moves the matching header and footer rows into the
		/// result, and removes the groups definition from the table.
		/// </summary>
		private static List<GroupInfo> GetTableGroups(XElement table)
		{
			IEnumerable<XElement> sectionsGroupsElements = table.XPathSelectElements(".//*[local-name()='TableRows.Groups']");
			XElement sectionsGroups = sectionsGroupsElements.FirstOrDefault();
			if (sectionsGroups == null)
			{
				return new List<GroupInfo>();
			}

			// First() throws when TableRows.Groups exists but holds no group.
			XElement firstGroup = sectionsGroups.Elements().First();
			List<GroupInfo> groupsInfo = GetGroupsRecursive(firstGroup);
			GetTableGroupsHeaderAndFooter(table, groupsInfo);

			sectionsGroups.Remove();

			return groupsInfo;
		}

		private static List<GroupInfo> GetReportGroups(XDocument document)
		{
			// First() throws when the report has no Report.Groups or it is empty, so the 1.2 step
			// needs at least one group definition.
			XElement sectionsGroups = document.Descendants(XName.Get("Report.Groups", document.Root.GetDefaultNamespace().NamespaceName)).First();
			XElement firstGroup = sectionsGroups.Elements().First();
			List<GroupInfo> groupsInfo = GetGroupsRecursive(firstGroup);
			GetGroupsHeaderAndFooter(document, groupsInfo);

			sectionsGroups.Remove();

			return groupsInfo;
		}

		/// <summary>
		/// Walks the subtree depth-first, converting Binding Source values and Label Text values
		/// that start with "=". A DataContext attribute on an element becomes the current data
		/// source for its children, not for its own Label text, which is converted before the
		/// attribute is read. The value passed down is the DataContext text itself, for example
		/// =DataSources.Orders.
		/// </summary>
		private static void MigrateBindings(XElement element, string currentDataSource, string reportDataSource, ISet<string> parameters, List<string> warnings)
		{
			if (element.Name.LocalName == "Binding")
			{
				XAttribute sourceAttr = element.Attribute("Source");
				if (sourceAttr != null && sourceAttr.Value.StartsWith("=", StringComparison.OrdinalIgnoreCase))
				{
					string source = sourceAttr.Value;
					sourceAttr.Value = MigrateExpression(source, currentDataSource, reportDataSource, parameters, warnings);
				}
			}
			else if (element.Name.LocalName == "Label")
			{
				XAttribute textAttr = element.Attribute("Text");
				if (textAttr != null && textAttr.Value.StartsWith("=", StringComparison.OrdinalIgnoreCase))
				{
					string source = textAttr.Value;
					textAttr.Value = MigrateExpression(source, currentDataSource, reportDataSource, parameters, warnings);
				}
			}

			XAttribute dataSource = element.Attribute("DataContext");
			if (dataSource != null)
			{
				currentDataSource = dataSource.Value;
			}

			foreach (XElement e in element.Elements())
			{
				MigrateBindings(e, currentDataSource, reportDataSource, parameters, warnings);
			}
		}

		/// <summary>
		/// Returns the expression unchanged when parsing reports a syntax error, in which case a
		/// warning is added, or when the visitor finds nothing to migrate. Only migrated
		/// expressions are serialized again and only their visitor warnings are kept.
		/// </summary>
		private static string MigrateExpression(string expression, string currentDataSource, string reportDataSource, ISet<string> parameters, List<string> warnings)
		{
			MigrationEvaluationContext context = new MigrationEvaluationContext();
			ExpressionParser parser = new ExpressionParser(context);
			ParseResult result = parser.ParseExpression(expression, true);
			if (result.Errors.Any(e => e is SyntaxError))
			{
				warnings.Add(SR.MigrationWarningSyntaxError(expression));
				return expression;
			}

			MigrationExpressionVisitor visitor = new MigrationExpressionVisitor(
				currentDataSource,
				reportDataSource,
				parameters);
			result.Expression.Accept(visitor);
			if (!visitor.RequiredMigration)
			{
				return expression;
			}

			if (visitor.Warnings.Any())
			{
				warnings.AddRange(visitor.Warnings);
			}

			ExpressionSerializer serializer = new ExpressionSerializer();
			visitor.Result.Accept(serializer);
			return serializer.Result;
		}

		/// <summary>
		/// Flattens a group and its nested groups into a list, outermost first, following only the
		/// first child group at each level. Name is required: a group without a Name attribute
		/// makes this throw.
		/// </summary>
		private static List<GroupInfo> GetGroupsRecursive(XElement group)
		{
			List<GroupInfo> result = new List<GroupInfo>();
			GroupInfo groupInfo = new GroupInfo();
			groupInfo.Name = group.Attribute("Name").Value;
			groupInfo.GroupBy = new List<string>();
			groupInfo.SortBy = new List<SortInfo>();
			result.Add(groupInfo);

			foreach (XElement child in group.Elements())
			{
				if (child.Name.LocalName == "Group.Children")
				{
					XElement childGroup = child.Elements().FirstOrDefault();
					if (childGroup != null)
					{
						// Only the first element under Group.Children is followed; other sibling
						// groups are not read.
						result.AddRange(GetGroupsRecursive(childGroup));
					}
				}
				else if (child.Name.LocalName == "Group.GroupExpressions")
				{
					foreach (XElement expression in child.Elements())
					{
						XAttribute exp = expression.Attribute("Expression");
						groupInfo.GroupBy.Add(exp != null ? exp.Value : null);
					}
				}
				else if (child.Name.LocalName == "Group.SortExpressions")
				{
					foreach (XElement expression in child.Elements())
					{
						XAttribute exp = expression.Attribute("Expression");
						XAttribute isDesceding = expression.Attribute("IsDescending");
						groupInfo.SortBy.Add(
							new SortInfo()
							{
								Path = exp != null ? exp.Value : null,
								Descending = isDesceding != null && string.Compare(isDesceding.Value, "true", StringComparison.OrdinalIgnoreCase) == 0
							});
					}
				}
			}

			return result;
		}

		private static void GetGroupsHeaderAndFooter(XDocument document, IEnumerable<GroupInfo> groupsInfo)
		{
			foreach (GroupInfo gi in groupsInfo)
			{
				GetGroupHeaderAndFooter(document, gi);
			}
		}

		private static void GetTableGroupsHeaderAndFooter(XElement table, IEnumerable<GroupInfo> groupsInfo)
		{
			foreach (GroupInfo gi in groupsInfo)
			{
				GetTableGroupHeaderAndFooter(table, gi);
			}
		}

		/// <summary>
		/// Decides between SectionScope and SectionIterator by looking only at direct children of
		/// the first DetailSection. A table counts when it names the report data source or, having
		/// no DataSourceName, has a Binding below its direct children; a chart counts when its
		/// DataSourceName is missing or matches. Names are compared with exact case here.
		/// </summary>
		private static bool ContainsControlsUsingSameDataSource(XDocument document, string reportDataSource)
		{
			XElement detail = document.Descendants(XName.Get("DetailSection", document.Root.GetDefaultNamespace().NamespaceName)).First();
			foreach (XElement child in detail.Elements())
			{
				if (child.Name.LocalName == "Table")
				{
					XAttribute dataSource = child.Attribute("DataSourceName");
					if (dataSource == null)
					{
						if (!ContainsBindings(child, false))
						{
							continue;
						}

						return true;
					}
					else if (dataSource.Value == reportDataSource)
					{
						return true;
					}
				}
				else if (child.Name.LocalName == "Chart")
				{
					XAttribute dataSource = child.Attribute("DataSourceName");
					if (dataSource == null || dataSource.Value == reportDataSource)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// A Binding that is a direct child of the starting element is skipped when
		/// considerCurrentNode is false; any Binding deeper down returns true. Example: Table,
		/// Table.Bindings, Binding is found, because Table.Bindings is searched with
		/// considerCurrentNode set to true.
		/// </summary>
		private static bool ContainsBindings(XElement element, bool considerCurrentNode)
		{
			foreach (XElement child in element.Elements())
			{
				if (child.Name.LocalName == "Binding")
				{
					if (!considerCurrentNode)
					{
						continue;
					}

					return true;
				}
				else
				{
					if (ContainsBindings(child, true))
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Consumes the groups list from the front, building one SectionGroupIterator per entry
		/// except the last, which only triggers the detail iterator. Example with groups A and B
		/// and report source Orders: a SectionGroupIterator for A with DataContext
		/// =DataSources.Orders, A's header section, a detail iterator using
		/// =Variables.CurrentDataContext, then A's footer section.
		/// </summary>
		private static XElement CreateSectionsStructure(XDocument document, List<GroupInfo> groups, string reportDataSource, bool isFirst)
		{
			// First() throws on an empty list; GetReportGroups always returns at least one entry.
			GroupInfo currentGroupInfo = groups.First();
			groups.RemoveAt(0);

			if (!groups.Any())
			{
				// Returning SectionIterator or SectionScope (if Table or Chart with its own DataSource is bound to the DetailSection).
				return CreateDetailSectionIterator(document, reportDataSource, isFirst);
			}

			// Returning SectionGroupIterator
			string ns = document.Root.GetDefaultNamespace().NamespaceName;
			XElement node = new XElement(XName.Get("SectionGroupIterator", ns));

			if (currentGroupInfo.GroupBy.Any())
			{
				XElement groups2 = new XElement(XName.Get("SectionGroupIterator.GroupExpressions", ns));
				node.Add(groups2);

				foreach (string groupExpression in currentGroupInfo.GroupBy)
				{
					XElement groupExpression2 = new XElement(XName.Get("GroupExpression", ns));
					if (groupExpression != null)
					{
						XAttribute expression2 = new XAttribute("Expression", groupExpression);
						groupExpression2.Add(expression2);
					}

					groups2.Add(groupExpression2);
				}
			}

			string dataContext = null;
			if (!isFirst)
			{
				// Inner levels bind to the item of the enclosing group; only the outermost level
				// binds to the report data source by name.
				dataContext = "=Variables.CurrentDataContext";
			}
			else if (reportDataSource != null)
			{
				dataContext = "=DataSources." + reportDataSource;
			}

			if (dataContext != null)
			{
				XAttribute dataContext2 = new XAttribute("DataContext", dataContext);
				node.Add(dataContext2);
			}

			if (currentGroupInfo.SortBy.Any())
			{
				XElement sorts = new XElement(XName.Get("SectionGroupIterator.SortExpressions", ns));
				node.Add(sorts);
				foreach (SortInfo sort in currentGroupInfo.SortBy)
				{
					XElement sortExpression = new XElement(XName.Get("SortExpression", ns));
					if (sort.Path != null)
					{
						XAttribute pathAttr = new XAttribute("Expression", sort.Path);
						sortExpression.Add(pathAttr);
					}

					if (sort.Descending)
					{
						XAttribute isDescending = new XAttribute("IsDescending", "True");
						sortExpression.Add(isDescending);
					}
					sorts.Add(sortExpression);
				}
			}

			if (currentGroupInfo.GroupHeader != null)
			{
				// Report group headers and footers hold a single cloned section, so First() takes
				// that one.
				node.Add(currentGroupInfo.GroupHeader.First());
			}

			node.Add(CreateSectionsStructure(document, groups, reportDataSource, false));

			if (currentGroupInfo.GroupFooter != null)
			{
				node.Add(currentGroupInfo.GroupFooter.First());
			}

			return node;
		}

		/// <summary>
		/// With no report data source at the top level, the detail Section is returned bare,
		/// without any iterator. Otherwise it is wrapped in a SectionScope when
		/// ContainsControlsUsingSameDataSource finds a control on the report's data, or in a
		/// SectionIterator when not, with the same DataContext rule as CreateSectionsStructure.
		/// </summary>
		private static XElement CreateDetailSectionIterator(XDocument document, string reportDataSource, bool isFirst)
		{
			string ns = document.Root.GetDefaultNamespace().NamespaceName;
			XElement iterator = null;
			if (!isFirst || reportDataSource != null)
			{
				iterator = null;
				if (ContainsControlsUsingSameDataSource(document, reportDataSource))
				{
					iterator = new XElement(XName.Get("SectionScope", ns));
				}
				else
				{
					iterator = new XElement(XName.Get("SectionIterator", ns));
				}

				string dataContext = null;
				if (!isFirst)
				{
					dataContext = "=Variables.CurrentDataContext";
				}
				else if (reportDataSource != null)
				{
					dataContext = "=DataSources." + reportDataSource;
				}

				if (dataContext != null)
				{
					XAttribute dataContext2 = new XAttribute("DataContext", dataContext);
					iterator.Add(dataContext2);
				}
			}

			XElement detailSection = document.Descendants(XName.Get("DetailSection", ns)).First();
			XAttribute groupNameAttr = detailSection.Attribute("GroupName");
			if (groupNameAttr != null)
			{
				// GroupName is removed from the original before cloning so that the copy does not
				// carry it.
				groupNameAttr.Remove();
			}

			// Non-strict renaming also changes descendant names containing DetailSection, for
			// example DetailSection.Items becoming Section.Items.
			XElement section = CloneReplaceName(detailSection, "DetailSection", "Section", false);
			SetKeepTogetherFalse(section);
			if (iterator != null)
			{
				iterator.Add(section);
				return iterator;
			}

			return section;
		}

		private static void SetKeepTogetherFalse(XElement node)
		{
			// Add throws if the element already has a KeepTogether attribute.
			XAttribute keepTogetherAttr = new XAttribute("KeepTogether", "False");
			node.Add(keepTogetherAttr);
		}

		/// <summary>
		/// Moves the first header section and the first footer section whose GroupName matches into
		/// the group as a single renamed Section each. Sections are detached from the document, and
		/// GroupName is removed from the detached copy before it is cloned. Without a match the
		/// list stays null.
		/// </summary>
		private static void GetGroupHeaderAndFooter(XDocument document, GroupInfo groupInfo)
		{
			string ns = document.Root.GetDefaultNamespace().NamespaceName;
			IEnumerable<XElement> headerSections = document.Descendants(XName.Get("GroupHeaderSection", ns));
			foreach (XElement gh in headerSections)
			{
				XAttribute groupNameAttr = gh.Attribute("GroupName");
				if (groupNameAttr != null && groupNameAttr.Value == groupInfo.Name)
				{
					gh.Remove();
					groupNameAttr.Remove();
					groupInfo.GroupHeader = new List<XElement>() 
					{
						CloneReplaceName(gh, "GroupHeaderSection", "Section", false)
					};
					// Leaving the loop right after removing the element also stops the lazy
					// Descendants sequence from going on after the document changed.
					break;// only one group header per group
				}
			}

			IEnumerable<XElement> footerSections = document.Descendants(XName.Get("GroupFooterSection", ns));
			foreach (XElement gh in footerSections)
			{
				XAttribute groupNameAttr = gh.Attribute("GroupName");
				if (groupNameAttr != null && groupNameAttr.Value == groupInfo.Name)
				{
					gh.Remove();
					groupNameAttr.Remove();
					groupInfo.GroupFooter = new List<XElement>() 
					{
						CloneReplaceName(gh, "GroupFooterSection", "Section", false) 
					};
					break;//only one group footer per group
				}
			}
		}

		/// <summary>
		/// Collects every GroupHeaderRow and GroupFooterRow under the table whose GroupName
		/// matches, detaches them and stores strictly renamed TableRow copies. Both lists are
		/// always created, even when empty.
		/// </summary>
		private static void GetTableGroupHeaderAndFooter(XElement table, GroupInfo groupInfo)
		{
			groupInfo.GroupHeader = new List<XElement>();
			IEnumerable<XElement> headerRows = table.XPathSelectElements(".//*[local-name()='GroupHeaderRow']");
			// ToList takes a snapshot because matching rows are removed from the table inside the
			// loop.
			foreach (XElement gh in headerRows.ToList())
			{
				XAttribute groupNameAttr = gh.Attribute("GroupName");
				if (groupNameAttr != null && groupNameAttr.Value == groupInfo.Name)
				{
					gh.Remove();
					groupNameAttr.Remove();
					groupInfo.GroupHeader.Add(CloneReplaceName(gh, "GroupHeaderRow", "TableRow", true));
				}
			}

			groupInfo.GroupFooter = new List<XElement>();
			IEnumerable<XElement> footerRows = table.XPathSelectElements(".//*[local-name()='GroupFooterRow']");
			foreach (XElement gh in footerRows.ToList())
			{
				XAttribute groupNameAttr = gh.Attribute("GroupName");
				if (groupNameAttr != null && groupNameAttr.Value == groupInfo.Name)
				{
					gh.Remove();
					groupNameAttr.Remove();
					groupInfo.GroupFooter.Add(CloneReplaceName(gh, "GroupFooterRow", "TableRow", true));
				}
			}
		}

		/// <summary>
		/// Collects the Name of every element whose local name is Parameter, anywhere in the
		/// document and in any namespace; the set drops duplicate names.
		/// </summary>
		private static ISet<string> GetParameters(XDocument document)
		{
			HashSet<string> parameters = new HashSet<string>();
			IEnumerable<XElement> localParameters = document.XPathSelectElements(".//*[local-name()='Parameter']");
			foreach (XElement localParameter in localParameters)
			{
				XAttribute xAttribute = localParameter.Attribute("Name");
				if (xAttribute != null)
				{
					parameters.Add(xAttribute.Value);					
				}
			}
			return parameters;
		}

		/// <summary>
		/// The attribute value is still readable after Remove, so the name is returned even when
		/// the attribute has been taken off the root. Returns null when the report has no
		/// DataSourceName.
		/// </summary>
		private static string GetReportDataSource(XDocument document, bool remove)
		{
			XElement report = document.Root;

			XAttribute dataSourceName = report.Attribute("DataSourceName");
			if (dataSourceName != null)
			{
				if (remove)
					dataSourceName.Remove();

				return dataSourceName.Value;
			}

			return null;
		}

		/// <summary>
		/// Replaces DataSourceName on every table under element with a DataContext. In a static
		/// section a named source X becomes =DataSources.X and an unnamed table gets nothing.
		/// Elsewhere a table with bindings defaults to the current data context; a name differing
		/// from the report source, compared trimmed and ignoring case, becomes =DataSources plus
		/// that name. Example with report source Orders: Customers gives =DataSources.Customers,
		/// orders gives =Variables.CurrentDataContext.
		/// </summary>
		private static void RemoveTableDataSourceName(XElement element, string reportDataSource, bool staticSection)
		{
			IEnumerable<XElement> tables = element.XPathSelectElements(".//*[local-name()='Table']");
			foreach (XElement table in tables)
			{
				string dataContext = string.Empty;

				bool containsBindings = ContainsBindings(table, false);
				XAttribute dataSourceNameAttr = table.Attribute("DataSourceName");

				if (staticSection)
				{
					if (dataSourceNameAttr != null)
					{
						dataSourceNameAttr.Remove();
						dataContext = "=DataSources." + dataSourceNameAttr.Value;
					}
				}
				else
				{
					if (containsBindings)
					{
						dataContext = "=Variables.CurrentDataContext";
					}

					if (dataSourceNameAttr != null)
					{
						string dataSourceName = dataSourceNameAttr.Value.Trim();
						dataSourceNameAttr.Remove();

						if (string.Compare(dataSourceName, reportDataSource, StringComparison.OrdinalIgnoreCase) != 0)
						{
							dataContext = "=DataSources." + dataSourceNameAttr.Value;
						}
						else if (!string.IsNullOrEmpty(dataSourceName))
						{
							dataContext = "=Variables.CurrentDataContext";
						}
					}
				}

				if (!string.IsNullOrEmpty(dataContext))
				{
					XAttribute dataContextAttr = new XAttribute("DataContext", dataContext);
					table.Add(dataContextAttr);
				}
			}
		}

		/// <summary>
		/// Handles charts and the listed series types like tables, with two differences: outside
		/// static sections every match defaults to the current data context, and in static sections
		/// an unnamed chart gets the report data source when there is one.
		/// </summary>
		private static void RemoveChartDataSourceName(XElement element, string reportDataSource, bool staticSection)
		{
			IEnumerable<XElement> charts = element.XPathSelectElements(
				".//*[local-name()='Chart'"
				+ " or local-name()='AreaSeries'"
				+ " or local-name()='ColumnSeries'"
				+ " or local-name()='FinancialPriceSeries'"
				+ " or local-name()='LineSeries']");
			foreach (XElement chart in charts)
			{
				string dataContext = string.Empty;

				if (!staticSection)
				{
					dataContext = "=Variables.CurrentDataContext";
				}

				XAttribute dataSourceNameAttr = chart.Attribute("DataSourceName");
				if (dataSourceNameAttr != null)
				{
					string dataSourceName = dataSourceNameAttr.Value.Trim();
					dataSourceNameAttr.Remove();

					if (staticSection || string.Compare(dataSourceName, reportDataSource, StringComparison.OrdinalIgnoreCase) != 0)
					{
						dataContext = "=DataSources." + dataSourceNameAttr.Value;
					}
				}
				else if (staticSection && !string.IsNullOrEmpty(reportDataSource))
				{
					dataContext = "=DataSources." + reportDataSource;
				}

				if (!string.IsNullOrEmpty(dataContext))
				{
					XAttribute dataContextAttr = new XAttribute("DataContext", dataContext);
					chart.Add(dataContextAttr);
				}
			}
		}


		/// <summary>
		/// Images without a Sizing attribute get Sizing Fit; images that already set it keep their
		/// value.
		/// </summary>
		private static void ChangeImageSizingDefault(XDocument document)
		{

			string ns = document.Root.GetDefaultNamespace().NamespaceName;
			IEnumerable<XElement> images = document.Descendants(XName.Get("Image", ns));
			foreach (XElement i in images)
			{
				if (i.Attribute("Sizing") == null)
				{
					XAttribute sizing = new XAttribute("Sizing", "Fit");
					i.Add(sizing);
				}
			}
		}

		/// <summary>
		/// Sets each table's Width to its left and right border plus the sum of DetailColumn
		/// widths, and Height to top and bottom border plus the heights of all row kinds, expressed
		/// in the unit the table's own size already used. Example: 1px borders and columns of 100px
		/// and 50px give a width of 152px, then converted to that unit.
		/// </summary>
		private static void RecalculateTableCellSpace(XDocument document)
		{
			string ns = document.Root.GetDefaultNamespace().NamespaceName;
			IEnumerable<XElement> tables = document.Descendants(XName.Get("Table", ns));
			foreach (XElement table in tables)
			{
				if (table != null)
				{
					Thickness borderThickness = new Thickness();
					XAttribute borderThicknessAttr = table.Attribute("BorderThickness");
					if (borderThicknessAttr != null)
					{
						borderThickness = new Thickness(borderThicknessAttr.Value);
					}
					// Borders default to an empty Thickness when the table has no BorderThickness
					// attribute.
					double tableWidth = borderThickness.Left.InPixels + borderThickness.Right.InPixels;

					IEnumerable<XElement> columns = table.XPathSelectElements(".//*[local-name()='DetailColumn']");
					foreach (XElement column in columns)
					{
						if (column.Attribute("Width") != null)
						{
							tableWidth += new Measure(column.Attribute("Width").Value).InPixels;
						}
					}

					double tableHeight = borderThickness.Top.InPixels + borderThickness.Bottom.InPixels;

					IEnumerable<XElement> rows = table.XPathSelectElements(".//*[local-name()='TabularRow"
						+ "' or local-name()='DetailRow"
						+ "' or local-name()='HeaderRow"
						+ "' or local-name()='FooterRow"
						+ "' or local-name()='GroupHeaderRow"
						+ "' or local-name()='GroupFooterRow']");
					foreach (XElement row in rows)
					{
						if (row.Attribute("Height") != null)
						{
							tableHeight += new Measure(row.Attribute("Height").Value).InPixels;
						}
					}

					//Calculate the width in the units in which this width is currently expressed.
					XAttribute widthAttr = table.Attribute("Width");
					Measure tableWidthPropertyValue = widthAttr != null ? new Measure(widthAttr.Value) : new Measure();
					if (widthAttr == null)
					{
						// A missing Width is created with an empty value and filled right below;
						// the unit then comes from a default Measure.
						widthAttr = new XAttribute("Width", string.Empty);
						table.Add(widthAttr);
					}
					widthAttr.Value = new Measure(tableWidth, Unit.Pixels).ConvertTo(tableWidthPropertyValue.Unit).ToString();

					XAttribute heightAttr = table.Attribute("Height");
					Measure tableHeightPropertyValue = heightAttr != null ? new Measure(heightAttr.Value) : new Measure();
					if (heightAttr == null)
					{
						heightAttr = new XAttribute("Height", string.Empty);
						table.Add(heightAttr);
					}
					heightAttr.Value = new Measure(tableHeight, Unit.Pixels).ConvertTo(tableHeightPropertyValue.Unit).ToString();
				}
			}
		}

		private static void RemovePaperSizeId(XDocument document)
		{
			string ns = document.Root.GetDefaultNamespace().NamespaceName;

			// Removes the Id that the 0.8 step created by renaming Name.
			IEnumerable<XElement> paperSizes = document.Descendants(XName.Get("PaperSize", ns));
			foreach (XElement paperSize in paperSizes)
			{
				XAttribute idAttribute = paperSize.Attribute("Id");
				if (idAttribute != null)
				{
					idAttribute.Remove();
				}
			}
		}

		/// <summary>
		/// Renames attributes and binding targets on every element in the document. Because
		/// XReplaceAttribute also recurses into children, elements are visited more than once,
		/// which changes nothing further since the new names no longer contain the old ones.
		/// BorderWidth attributes are matched exactly, while color names and all binding targets
		/// are matched as substrings, so a target of Table.ForeColor becomes Table.Foreground.
		/// </summary>
		private static void RenameColorAndWidthAttributes(XDocument document)
		{
			IEnumerable<XElement> elements = document.Descendants();
			foreach (XElement element in elements)
			{
				// replace attributes
				XReplaceAttribute(element, "BorderWidth", "BorderThickness", true);
				XReplaceAttribute(element, "ForeColor", "Foreground", false);
				XReplaceAttribute(element, "BackColor", "Background", false);

				// replace bindings
				IEnumerable<XElement> bindings = GetElementBindings(element);
				foreach (XElement b in bindings)
				{
					ReplaceBindingTarget(b, "BorderWidth", "BorderThickness", false);
					ReplaceBindingTarget(b, "ForeColor", "Foreground", false);
					ReplaceBindingTarget(b, "BackColor", "Background", false);
				}
			}
		}

		private static void RenamePaperSizeName(XDocument document)
		{
			string ns = document.Root.GetDefaultNamespace().NamespaceName;
			IEnumerable<XElement> paperSizes = document.Descendants(XName.Get("PaperSize", ns));
			foreach (XElement paperSize in paperSizes)
			{
				XReplaceAttribute(paperSize, "Name", "Id", true);
			}
		}

		private static void RenameImageBorderWidth(XDocument document)
		{
			string ns = document.Root.GetDefaultNamespace().NamespaceName;
			IEnumerable<XElement> images = document.Descendants(XName.Get("Image", ns));
			foreach (XElement image in images)
			{
				// Binding targets on images are renamed only when they are exactly BorderWidth.
				XReplaceAttribute(image, "BorderWidth", "BorderThickness", true);
				foreach (XElement b in GetElementBindings(image, "Image"))
				{
					ReplaceBindingTarget(b, "BorderWidth", "BorderThickness", true);
				}
			}
		}

		private static IEnumerable<XElement> GetElementBindings(XElement parent)
		{
			return GetElementBindings(parent, parent.Name.LocalName);
		}

		/// <summary>
		/// Returns the Binding children of the first direct child named nodeType plus ".Bindings"
		/// that has child elements, for example Image.Bindings; an empty list when there is none.
		/// </summary>
		private static IEnumerable<XElement> GetElementBindings(XElement parent, string nodeType)
		{
			List<XElement> result = new List<XElement>();
			if (parent == null || !parent.Elements().Any())
			{
				return result;
			}

			foreach (XElement child in parent.Elements())
			{
				if (child.Name.LocalName == nodeType + ".Bindings" && child.Elements().Any())
				{
					foreach (XElement binding in child.Elements())
					{
						if (binding.Name.LocalName == "Binding")
						{
							result.Add(binding);
						}
					}
					return result;
				}
			}
			return result;
		}

		/// <summary>
		/// For each ObjectDataSource, removes only the first ObjectDataSource.Fields element found
		/// below it, or, when there is none, the first DataSource.Fields element.
		/// </summary>
		private static void RemoveFieldsObjectDataSource(XDocument document)
		{
			string ns = document.Root.GetDefaultNamespace().NamespaceName;
			IEnumerable<XElement> dataSourceElements = document.Descendants(XName.Get("ObjectDataSource", ns));
			foreach (XElement dataSource in dataSourceElements)
			{
				IEnumerable<XElement> fieldsElement = dataSource.Descendants(XName.Get("ObjectDataSource.Fields", ns));
				if (fieldsElement.Any())
				{
					fieldsElement.First().Remove();
				}
				else
				{
					fieldsElement = dataSource.Descendants(XName.Get("DataSource.Fields", ns));
					if (fieldsElement.Any())
					{
						fieldsElement.First().Remove();
					}
				}
			}
		}

		private static void RemoveChartOpacity(XDocument document)
		{
			string ns = document.Root.GetDefaultNamespace().NamespaceName;
			IEnumerable<XElement> charts = document.Descendants(XName.Get("Chart", ns));
			foreach (XElement chart in charts)
			{
				XAttribute opacityAttr = chart.Attribute("Opacity");
				if (opacityAttr != null)
				{
					opacityAttr.Remove();
				}
			}
		}

		/// <summary>
		/// Despite the variable names, the elements handled are AxisLabelSettings, from which
		/// IsHitTestVisible and WrapText are removed.
		/// </summary>
		private static void RemoveChartProperties(XDocument document)
		{
			//Changes are related to the chart controls related to the changed property.
			string ns = document.Root.GetDefaultNamespace().NamespaceName;

			IEnumerable<XElement> charts = document.Descendants(XName.Get("AxisLabelSettings", ns));
			foreach (XElement chart in charts)
			{
				XAttribute isHitTestAttr = chart.Attribute("IsHitTestVisible");
				if (isHitTestAttr != null)
				{
					isHitTestAttr.Remove();
				}

				XAttribute wrapTextAttr = chart.Attribute("WrapText");
				if (wrapTextAttr != null)
				{
					wrapTextAttr.Remove();
				}
			}
		}

		/// <summary>
		/// Adds Report.DesignTimeSettings to the root with a design surface height equal to the
		/// summed Height of the direct children of the first Report.Sections, and a width taken
		/// from the first PaperSize. When Landscape is true the paper's Height is used as the
		/// width. Boolean.Parse throws on a Landscape value other than true or false.
		/// </summary>
		private static void CreateDesignTimeSettings(XDocument document)
		{
			string ns = document.Root.GetDefaultNamespace().NamespaceName;
			IEnumerable<XElement> fc1 = document.Descendants(XName.Get("PageSettings", ns));
			if (!fc1.Any())
			{
				throw new FormatException(SR.MigrationPageSettingsNotFoundErrorMsg);
			}
			IEnumerable<XElement> fc2 = document.Descendants(XName.Get("PaperSize", ns));
			if (!fc2.Any())
			{
				throw new FormatException(SR.MigrationPaperSizeNotFoundErrorMsg);
			}
			XElement settings = fc1.First();
			XElement size = fc2.First();

			string width = null;
			bool landscape = false;

			XAttribute landscapeAttr = settings.Attribute("Landscape");
			if (landscapeAttr != null)
				landscape = Boolean.Parse(landscapeAttr.Value);

			XAttribute pageWidthAttr = size.Attribute(landscape ? "Height" : "Width");
			if (pageWidthAttr != null)
				width = pageWidthAttr.Value;

			IEnumerable<XElement> fc3 = document.Descendants(XName.Get("Report.Sections", ns));
			if (!fc3.Any())
			{
				throw new FormatException(SR.MigrationSectionsNotFoundErrorMsg);
			}
			XElement report = fc3.First();
			List<string> heights = new List<string>();

			foreach (XElement section in report.Elements())
			{
				XAttribute heightAttr = section.Attribute("Height");
				if (heightAttr != null)
				{
					heights.Add(heightAttr.Value);
				}
			}

			// The running total is converted into each section height's unit before adding, so
			// with mixed units the result ends in the unit of the last height. Example: 100px and
			// 50px give 150px.
			Measure totalHeight = new Measure(0.0, Unit.Pixels);
			foreach (string height in heights)
			{
				Measure measure = new Measure(height);
				totalHeight = new Measure(totalHeight.ConvertTo(measure.Unit).Value + measure.Value, measure.Unit);
			}

			XElement reportSettings = document.Root;
			XElement reportDTSettings = new XElement(XName.Get("Report.DesignTimeSettings", ns));
			XElement reportDTSettingsInner = new XElement(XName.Get("DesignTimeSettings", ns));
			XAttribute reportHeight = new XAttribute("DesignSurfaceHeight", totalHeight.ToString());
			reportDTSettingsInner.Add(reportHeight);

			if (width != null)
			{
				XAttribute reportWidth = new XAttribute("DesignSurfaceWidth", width);
				reportDTSettingsInner.Add(reportWidth);
			}

			reportDTSettings.Add(reportDTSettingsInner);
			reportSettings.Add(reportDTSettings);
		}

		/// <summary>
		/// Throws FormatException when there is no PageSettings; otherwise adds an empty
		/// PageSettings.Margin holding one Margin element to the first one.
		/// </summary>
		private static void CreateMargin(XDocument document)
		{
			string ns = document.Root.GetDefaultNamespace().NamespaceName;
			IEnumerable<XElement> fc1 = document.Descendants(XName.Get("PageSettings", ns));
			XElement settings = fc1.FirstOrDefault();
			if (settings == null)
			{
				throw new FormatException(SR.MigrationPageSettingsNotFoundErrorMsg);
			}

			XElement margins = new XElement(XName.Get("PageSettings.Margin", ns));
			XElement margin = new XElement(XName.Get("Margin", ns));
			margins.Add(margin);
			settings.Add(margins);
		}

		/// <summary>
		/// The attribute is removed and added again, so Version ends up as the last attribute of
		/// the root element.
		/// </summary>
		private static void SetReportVersion(XDocument document, ReportVersion version)
		{
			//Remove the old version attribute
			XElement report = document.Root;
			XAttribute oldVersionAttribute = report.Attribute("Version");
			if (oldVersionAttribute != null)
			{
				oldVersionAttribute.Remove();
			}

			//Add the new version attribute
			XAttribute newVersionAttribute = new XAttribute("Version", version.ToString());
			report.Add(newVersionAttribute);
		}


		/// <summary>
		/// Folds each data set into the data source it names, then removes Report.DataSets and
		/// renames DataSet to DataSource in element names under Report.Parameters and in attribute
		/// names throughout the document. Both collections must hold the same number of elements,
		/// or a FormatException is thrown. A data set without DataSourceName, or naming an unknown
		/// source, throws, and Migrate wraps that.
		/// </summary>
		private static void MergeDataSetsDataSources(XDocument document)
		{
			string ns = document.Root.GetDefaultNamespace().NamespaceName;
			XElement dataSourcesNode = document.Descendants(XName.Get("Report.DataSources", ns)).FirstOrDefault();
			XElement dataSetsNode = document.Descendants(XName.Get("Report.DataSets", ns)).FirstOrDefault();
			if (dataSourcesNode != null)
			{
				if (dataSetsNode == null || dataSourcesNode.Elements().Count() != dataSetsNode.Elements().Count())
				{
					throw new FormatException(SR.MigrationInvalidDataSourceNumberErrorMsg);
				}

				Dictionary<string, XElement> dataSources = new Dictionary<string, XElement>();
				foreach (XElement ds in dataSourcesNode.Elements())
				{
					XAttribute dsName = ds.Attribute("Name");
					if (dsName != null)
					{
						string key = dsName.Value;
						// Assigning through the indexer means a later data source with the same
						// Name replaces an earlier one.
						dataSources[key] = ds;
					}
				}

				foreach (XElement dataSet in dataSetsNode.Elements())
				{
					string dataSourceName = dataSet.Attribute("DataSourceName").Value;

					if (dataSet.Name.LocalName == "SqlDataSet")
					{
						XElement dataSource = dataSources[dataSourceName];

						IEnumerable<XElement> dataSetProperties = dataSet.Elements();
						foreach (XElement prop in dataSetProperties)
						{
							// Properties are copied with DataSet replaced by DataSource inside
							// every element name, for example SqlDataSet.Query becoming
							// SqlDataSource.Query.
							dataSource.Add(CloneReplaceName(prop, "DataSet", "DataSource", false));
						}
					}
					else if (dataSet.Name.LocalName == "ObjectDataSet")
					{
						XElement dataSource = dataSources[dataSourceName];
						foreach (XAttribute attribute in dataSet.Attributes())
						{
							if (attribute.Name != "Name" && attribute.Name != "DataSourceName")
							{
								// All attributes except Name and DataSourceName move onto the data
								// source; one it already has makes Add throw.
								dataSource.Add(new XAttribute(attribute));
							}
						}
						IEnumerable<XElement> dataSetProperties = dataSet.Elements();
						foreach (XElement prop in dataSetProperties)
						{
							dataSource.Add(CloneReplaceName(prop, "DataSet", "DataSource", false));
						}
					}
				}
			}

			// FIRST migrate the datasets
			IEnumerable<XElement> changedElements = document.Descendants(XName.Get("Report.DataSets", ns));
			// Data sets of any other element kind are not merged but are still removed here with
			// the rest.
			changedElements.Remove();

			// THEN parameters
			changedElements = document.Descendants(XName.Get("Report.Parameters", ns));
			if (changedElements.Any())
			{
				XElement parameters = changedElements.First();
				XElement root = document.Root;
				XElement newParameters = CloneReplaceName(parameters, "DataSet", "DataSource", false);
				XReplaceAttribute(newParameters, "DataSet", "DataSource", false);
				parameters.Remove();
				// The renamed parameters block is added as the last child of the root, not at its
				// old position.
				root.Add(newParameters);
			}

			// FINALLY change the remaining DataSet-related attributes
			XReplaceAttribute(document.Root, "DataSet", "DataSource", false);

		}

		/// <summary>
		/// Renames matching attributes on element and recursively on all descendants. Strict mode
		/// matches the full name exactly; otherwise any local name containing oldName has that text
		/// replaced, for example DataSetName becoming DataSourceName. Renamed attributes lose their
		/// namespace and move to the end of the element's attribute list.
		/// </summary>
		private static void XReplaceAttribute(XElement element, string oldName, string newName, bool strict)
		{
			// Changes are gathered first and applied after the loop, because removing attributes
			// while enumerating Attributes() would disturb the enumeration.
			List<XAttribute> removeList = new List<XAttribute>();
			List<XAttribute> addList = new List<XAttribute>();
			foreach (XAttribute attr in element.Attributes())
			{
				if (strict)
				{
					if (attr.Name == oldName)
					{
						XAttribute newAttr = new XAttribute(newName, attr.Value);
						removeList.Add(attr);
						addList.Add(newAttr);
					}
				}
				else if (attr.Name.LocalName.Contains(oldName))
				{
					XAttribute newAttr = new XAttribute(
						attr.Name.LocalName.Replace(oldName, newName), attr.Value);
					removeList.Add(attr);
					addList.Add(newAttr);
				}
			}

			// cleanup old and add new
			foreach (XAttribute a in removeList)
			{
				a.Remove();
			}

			foreach (XAttribute a in addList)
			{
				element.Add(a);
			}

			// perform the operation on the children
			foreach (XElement child in element.Elements())
			{
				XReplaceAttribute(child, oldName, newName, strict);
			}
		}

		/// <summary>
		/// Strict mode replaces only a Target equal to oldTarget; otherwise every occurrence of
		/// oldTarget inside the Target text is replaced. A binding without a Target is left as it
		/// is.
		/// </summary>
		private static void ReplaceBindingTarget(XElement binding, string oldTarget, string newTarget, bool strict)
		{
			XAttribute bindingTarget = binding.Attribute("Target");
			if (bindingTarget == null)
				return;

			if (strict)
			{
				if (bindingTarget.Value == oldTarget)
				{
					bindingTarget.Value = newTarget;
					return;
				}
			}
			else if (bindingTarget.Value.Contains(oldTarget))
			{
				bindingTarget.Value = bindingTarget.Value.Replace(oldTarget, newTarget);
			}
		}

		/// <summary>
		/// Builds a deep copy of node from its attributes and child elements only; text content and
		/// other node kinds are not copied. Strict mode renames only elements whose local name
		/// equals oldName; otherwise oldName is replaced inside every local name, for example
		/// GroupHeaderSection becoming Section. Namespaces are kept.
		/// </summary>
		private static XElement CloneReplaceName(XElement node, string oldName, string newName, bool strict)
		{
			XElement element;
			if (strict)
			{
				element = new XElement(XName.Get(node.Name.LocalName == oldName ? newName : node.Name.LocalName, node.Name.Namespace.NamespaceName));
			}
			else
			{
				element = new XElement(XName.Get(node.Name.LocalName.Replace(oldName, newName), node.Name.Namespace.NamespaceName));
			}

			foreach (XAttribute attribute in node.Attributes())
			{
				element.Add(new XAttribute(attribute));
			}

			foreach (XElement child in node.Elements())
			{
				element.Add(CloneReplaceName(child, oldName, newName, strict));
			}

			return element;
		}

		private static void RenameTabular(XDocument document)
		{
			string ns = document.Root.GetDefaultNamespace().NamespaceName;
			// Matches are copied into a list first because the loop removes and adds nodes, which
			// would disturb a lazy Descendants sequence.
			List<XElement> tabulars = document.Descendants(XName.Get("TabularRows", ns)).ToList();
			foreach (XElement currentNode in tabulars)
			{
				XElement parent = currentNode.Parent;
				// Cloning renames every nested name containing Tabular, so TabularRow becomes
				// TableRow and TabularRows.Groups becomes TableRows.Groups; the replacement is
				// appended as the last child of the parent.
				XElement replacement = CloneReplaceName(currentNode, "Tabular", "Table", false);
				currentNode.Remove();
				parent.Add(replacement);
			}

			List<XElement> tabularColumns = document.Descendants(XName.Get("TabularColumns", ns)).ToList();
			foreach (XElement currentNode in tabularColumns)
			{
				XElement parent = currentNode.Parent;
				XElement replacement = CloneReplaceName(currentNode, "Tabular", "Table", false);
				currentNode.Remove();
				parent.Add(replacement);
			}

			List<XElement> tabularRowDefinitions = document.Descendants(XName.Get("Tabular.RowsDefinition", ns)).ToList();
			foreach (XElement currentNode in tabularRowDefinitions)
			{
				// The RowsDefinition, ColumnsDefinition and Cells elements are renamed in place,
				// so their position and content stay as they were.
				currentNode.Name = XName.Get("Table.RowsDefinition", ns);
			}

			List<XElement> tabularColumnsDefinition = document.Descendants(XName.Get("Tabular.ColumnsDefinition", ns)).ToList();
			foreach (XElement currentNode in tabularColumnsDefinition)
			{
				currentNode.Name = XName.Get("Table.ColumnsDefinition", ns);
			}

			List<XElement> tableCells = document.Descendants(XName.Get("Tabular.Cells", ns)).ToList();
			foreach (XElement currentNode in tableCells)
			{
				currentNode.Name = XName.Get("Table.Cells", ns);
			}
		}
		#endregion
	}
}
