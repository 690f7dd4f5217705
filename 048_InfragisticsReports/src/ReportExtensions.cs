/*
 * Extension methods that edit a report's section tree: the report's top-level Sections list holds
 * report and page headers and footers, plain sections and scopes, and each scope (SectionScope,
 * SectionIterator or SectionGroupIterator) holds further elements in Children. The Add methods
 * work out insertion indexes so that a report header comes first, a page header next and a page
 * footer sits before a report footer. The group and subsection methods wrap existing elements in
 * new iterators and move DataContext values between them. The Remove methods undo those wrappings
 * and then call the state fixers, which fold a lone scope that has no DataContext and a single
 * Section back into a plain section. The traversal methods walk the tree depth-first in document
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Models.Data;

namespace Infragistics.Reports
{
    internal static class ReportExtensions
    {
        #region Constants
        /// <summary>
        /// Becomes the DataContext of the detail scope nested inside a group iterator: both
        /// AddGroupIterator overloads set it, and RemoveGroup overwrites it with the group's own
        /// expression when it unwraps the detail.
        /// </summary>
        private const string GroupDetailIteratorPrefix = "=Variables.CurrentDataContext";
        #endregion Constants

        #region Extensions
        /// <summary>
        /// Adds a fixed-height page header (CanGrow is false). It does not check for an existing
        /// page header; HasPageHeader is available for that.
        /// </summary>
        public static SectionBase AddPageHeader(this Report report, Measure height)
        {
            PageHeaderSection pageHeader = new PageHeaderSection();
            pageHeader.Height = height;
            pageHeader.CanGrow = false;
            // A report header is expected at position 0, so the page header goes right after it:
            // [ReportHeader, Section] becomes [ReportHeader, PageHeader, Section], and with no
            // report header it goes to index 0.
            int index = report.HasReportHeader() ? 1 : 0;
            report.Sections.Insert(index, pageHeader);

            return pageHeader;
        }

        /// <summary>
        /// Always inserts at position 0 and then sets a page break after the header.
        /// </summary>
        public static SectionBase AddReportHeader(this Report report, Measure height)
        {
            ReportHeaderSection reportHeader = new ReportHeaderSection();
            reportHeader.Height = height;
            report.Sections.Insert(0, reportHeader);
            reportHeader.InsertPageBreakAfter = true;

            return reportHeader;
        }

        public static SectionBase AddPageFooter(this Report report, Measure height)
        {
            PageFooterSection pageFooter = new PageFooterSection();
            pageFooter.Height = height;
            pageFooter.CanGrow = false;
            // A report footer is expected to be the last element, so the page footer goes just
            // before it: [RH, PH, Section, RF] has Count 4, giving index 3 and [RH, PH, Section,
            // PF, RF]; with no report footer it is appended.
            int index = report.HasReportFooter() ? report.Sections.Count - 1 : report.Sections.Count;
            report.Sections.Insert(index, pageFooter);

            return pageFooter;
        }

        /// <summary>
        /// Appends at the end, which Insert at Count does, and sets a page break before the footer.
        /// </summary>
        public static SectionBase AddReportFooter(this Report report, Measure height)
        {
            ReportFooterSection reportFooter = new ReportFooterSection();
            reportFooter.Height = height;
            report.Sections.Insert(report.Sections.Count, reportFooter);
            reportFooter.InsertPageBreakBefore = true;

            return reportFooter;
        }

        /// <summary>
        /// Places a new plain section directly after any report and page headers. This relies on
        /// those headers occupying the first positions, as AddReportHeader and AddPageHeader
        /// arrange.
        /// </summary>
        public static void AddDetail(this Report report, Measure height)
        {
            int index = 0;
            if (report.HasReportHeader())
            {
                index++;
            }
            if (report.HasPageHeader())
            {
                index++;
            }

            Section detail = CreateSection(height);
            report.Sections.Insert(index, detail);
        }

        /// <summary>
        /// The index returned by WrapSectionsWithIterator is not needed here.
        /// </summary>
        public static void AddIterator(this Report report)
        {
            WrapSectionsWithIterator(report);
        }

        /// <summary>
        /// Wraps the first body element, the one just after the headers, in a SectionGroupIterator
        /// whose children are a new group header section followed by a SectionIterator that holds
        /// the original element. An element must exist at that index. Null expression lists are
        /// skipped, and the group header is returned so the caller can fill it.
        /// </summary>
        public static SectionBase AddGroupIterator(this Report report, Measure height, IEnumerable<GroupExpression> groupByExpressions, IEnumerable<SortExpression> sortExpressions, string dataExpression)
        {
            int index = 0;
            if (report.HasReportHeader())
            {
                index++;
            }
            if (report.HasPageHeader())
            {
                index++;
            }

            SectionElement sectionElem = report.Sections[index];
            // The element is taken out of the report here and added under the detail iterator
            // below, and the group iterator takes over its slot.
            report.Sections.RemoveAt(index);

            SectionGroupIterator groupIterator = new SectionGroupIterator();
            report.Sections.Insert(index, groupIterator);
            if (groupByExpressions != null)
            {
                groupIterator.GroupExpressions.AddRange(groupByExpressions);
            }
            if (sortExpressions != null)
            {
                groupIterator.SortExpressions.AddRange(sortExpressions);
            }

            Section groupHeader = CreateSection(height);
            groupIterator.Children.Add(groupHeader);

            SectionIterator detailIterator = new SectionIterator();
            groupIterator.Children.Add(detailIterator);
            // The grouping iterator receives the caller's data expression, and the inner detail
            // iterator gets the fixed prefix constant.
            detailIterator.DataContext = GroupDetailIteratorPrefix;
            groupIterator.DataContext = dataExpression;

            detailIterator.Children.Add(sectionElem);

            // The new detail iterator gets auto repetition mode on, as AddSubsection and
            // WrapSectionsWithIterator do for the iterators they create.
            DesignTime.SetAutoRepetitionMode(detailIterator, true);

            return groupHeader;
        }

        /// <summary>
        /// First moves the whole report body into one main iterator, then appends a sub-iterator
        /// bound to dataExpression, holding a new section, as that iterator's last child.
        /// </summary>
        public static SectionBase AddSubsection(this Report report, Measure height, string dataExpression)
        {
            int index = WrapSectionsWithIterator(report);

            // The cast holds because WrapSectionsWithIterator has just inserted a SectionIterator
            // at the index it returns.
            SectionIterator mainIterator = (SectionIterator)report.Sections[index];
            SectionIterator subIterator = new SectionIterator() { DataContext = dataExpression };

            mainIterator.Children.Insert(mainIterator.Children.Count, subIterator);

            Section subsection = CreateSection(height);
            subIterator.Children.Add(subsection);

            DesignTime.SetAutoRepetitionMode(subIterator, true);

            return subsection;
        }

        /// <summary>
        /// Adds a sub-iterator bound to dataExpression to an existing iterator, placing it before a
        /// summary footer or a trailing footer section when one is present (see
        /// GetNextIndexBeforeFooter).
        /// </summary>
        public static SectionBase AddSubsection(this SectionIterator sectionIterator, Measure height, string dataExpression)
        {
            int index = sectionIterator.GetNextIndexBeforeFooter();

            SectionIterator subIterator = new SectionIterator() { DataContext = dataExpression };
            sectionIterator.Children.Insert(index, subIterator);

            Section subsection = CreateSection(height);
            subIterator.Children.Add(subsection);

            DesignTime.SetAutoRepetitionMode(subIterator, true);

            return subsection;
        }

        /// <summary>
        /// Finds the collection that owns the scope, which is either the report's Sections or the
        /// parent scope's Children. If the parent is neither, nothing changes and the method
        /// returns null.
        /// </summary>
        public static SectionBase AddGroupIterator(this SectionScope sectionScope, Measure height, IEnumerable<GroupExpression> groupByExpressions, IEnumerable<SortExpression> sortExpressions)
        {
            DataCollection<SectionElement> dataCollection = null;

            Report report = sectionScope.Parent as Report;
            if (report != null)
            {
                dataCollection = report.Sections;
            }

            SectionScope parentSectionScope = sectionScope.Parent as SectionScope;
            if (parentSectionScope != null)
            {
                dataCollection = parentSectionScope.Children;
            }

            if (dataCollection != null)
            {
                int index = dataCollection.IndexOf(sectionScope);
                dataCollection.RemoveAt(index);

                SectionGroupIterator groupIterator = new SectionGroupIterator();
                // The group iterator takes the scope's old slot, so sibling order is kept.
                dataCollection.Insert(index, groupIterator);
                if (groupByExpressions != null)
                {
                    groupIterator.GroupExpressions.AddRange(groupByExpressions);
                }
                if (sortExpressions != null)
                {
                    groupIterator.SortExpressions.AddRange(sortExpressions);
                }

                Section groupHeader = CreateSection(height);
                groupIterator.Children.Add(groupHeader);

                // The result is [group header, scope], with the original scope as the group's last
                // child.
                groupIterator.Children.Insert(groupIterator.Children.Count, sectionScope);
                // The scope's DataContext has to be read before it is overwritten on the next
                // line, because the group iterator takes over the scope's data binding.
                groupIterator.DataContext = sectionScope.DataContext;
                sectionScope.DataContext = GroupDetailIteratorPrefix;

                return groupHeader;
            }

            return null;
        }

        public static SectionBase AddHeaderSection(this SectionScope sectionScope, Measure height)
        {
            // When CanAddHeader returns true, Children is non-empty, so reading Children[0] below
            // is valid.
            if (sectionScope.CanAddHeader())
            {
                // The header goes after a summary header if there is one: [SummaryHeader,
                // Iterator] becomes [SummaryHeader, Section, Iterator].
                int index = (sectionScope.Children[0] is SummaryHeaderSection) ? 1 : 0;
                Section header = CreateSection(height);
                sectionScope.Children.Insert(index, header);

                return header as SectionBase;
            }

            return null;
        }

        public static SectionBase AddFooterSection(this SectionScope sectionScope, Measure height)
        {
            if (sectionScope.CanAddFooter())
            {
                // Mirrors the header case: [Iterator, SummaryFooter] has Count 2 and the last
                // child is a summary footer, so index 1 gives [Iterator, Section, SummaryFooter].
                int index = (sectionScope.Children[sectionScope.Children.Count - 1] is SummaryFooterSection) ? sectionScope.Children.Count - 1 : sectionScope.Children.Count;
                Section footer = CreateSection(height);
                sectionScope.Children.Insert(index, footer);

                return footer as SectionBase;
            }

            return null;
        }

        public static SectionBase AddSummaryHeader(this SectionScope sectionScope, Measure height)
        {
            SummaryHeaderSection header = new SummaryHeaderSection();
            header.Height = height;
            // Inserted at position 0 with no check, so a summary header is expected to be unique
            // and first. AddHeaderSection and CanAddHeader rely on this.
            sectionScope.Children.Insert(0, header);

            return header;
        }

        public static SectionBase AddSummaryFooter(this SectionScope sectionScope, Measure height)
        {
            SummaryFooterSection footer = new SummaryFooterSection();
            footer.Height = height;
            // Appended as the last child. AddFooterSection and CanAddFooter look for it there.
            sectionScope.Children.Insert(sectionScope.Children.Count, footer);

            return footer;
        }

        public static void RemoveSection(this Report report, SectionBase section)
        {
            // Removal is silently skipped when CanRemoveSection refuses it.
            if (!report.CanRemoveSection(section))
            {
                return;
            }

            if (section.IsReportOrPageHeaderOrFooter())
            {
                report.Sections.Remove(section);
            }
            else
            {
                // Every other removable section lives inside a scope, because CanRemoveSection
                // rejects plain sections that sit directly under the report.
                var parent = (SectionScope)section.Parent;

                // A section directly inside a group iterator, such as its group header, is removed
                // with no further restructuring.
                if (parent is SectionGroupIterator)
                {
                    parent.Children.Remove(section);
                }
                else
                {
                    // The height is captured before removal so that any replacement section keeps
                    // the removed section's size.
                    var height = section.Height;
                    parent.Children.Remove(section);

                    // Once the scope has no Section child and no nested scope, the scope itself is
                    // dismantled.
                    if (parent.Children.Count(s => s is Section) == 0 && !parent.HasNestedScope())
                    {
                        // A top-level scope is replaced in place by a fresh section, so the report
                        // keeps a body element at that position.
                        if (parent.Parent == report)
                        {
                            int index = report.Sections.IndexOf(parent);
                            report.Sections.RemoveAt(index);

                            report.Sections.Insert(index, CreateSection(height));
                        }
                        else
                        {
                            var sectionScopeParent = (SectionScope)parent.Parent;
                            int index = sectionScopeParent.Children.IndexOf(parent);
                            // The emptied scope is removed from its parent, and the parent may
                            // then need repair.
                            sectionScopeParent.Children.RemoveAt(index);

                            if (sectionScopeParent.Children.Count(s => s is Section) == 0 && !sectionScopeParent.HasNestedScope())
                            {
                                // If the parent is now empty too, a replacement section goes after
                                // the parent's summary header when there is one, otherwise at
                                // position 0.
                                int indexForAdditionSection = (sectionScopeParent.Children.Count > 0 && sectionScopeParent.Children[0] is SummaryHeaderSection) ? 1 : 0;
                                sectionScopeParent.Children.Insert(indexForAdditionSection, CreateSection(height));
                            }
                            else if (index - 1 >= 0 &&
                                     index < sectionScopeParent.Children.Count &&
                                     sectionScopeParent.Children[index - 1] is Section &&
                                     sectionScopeParent.Children[index] is Section)
                            {
                                // When the scope that was removed sat between two sections, those
                                // sections are now adjacent and the one at its old index is
                                // dropped. For example, [A, Scope, B] with Scope at 1 becomes [A,
                                // B], and B at index 1 is removed, leaving [A].
                                sectionScopeParent.Children.RemoveAt(index);
                            }

                            // Runs after the parent's structure has changed, clearing
                            // RepeatOnEveryPage on the parent's sections if it no longer holds a
                            // nested scope. The report is then checked for a lone wrapper that can
                            // be folded.
                            sectionScopeParent.CheckForInvalidRepeatOnEveryPageSections();
                            report.CheckForInvalidInitialState();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Report and page headers and footers, and summary sections, can be removed. A plain
        /// section directly under the report cannot. A section whose scope is the detail inside a
        /// group iterator can be removed only if that scope still holds a nested scope, so a
        /// group's detail is not emptied.
        /// </summary>
        public static bool CanRemoveSection(this Report report, SectionBase section)
        {
            if (section.IsReportOrPageHeaderOrFooter())
            {
                return true;
            }
            else if (section is SummaryHeaderSection || section is SummaryFooterSection)
            {
                return true;
            }
            else if (section.Parent == report)
            {
                return false;
            }
            else
            {
                var parent = (SectionScope)section.Parent;

                if (parent.Parent is SectionGroupIterator)
                {
                    if (!parent.HasNestedScope())
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Group iterators are delegated to RemoveGroup. Any other scope is unwrapped when it sits
        /// at top level with exactly one child and no nested scope; a top-level scope that fails
        /// that test is left unchanged.
        /// </summary>
        public static void RemoveIterator(this Report report, SectionScope sectionScope)
        {
            var groupIterator = sectionScope as SectionGroupIterator;
            if (groupIterator != null)
            {
                report.RemoveGroup(groupIterator);
            }
            else
            {
                if (sectionScope.Parent == report && !sectionScope.HasNestedScope() && sectionScope.Children.Count == 1)
                {
                    int index = report.Sections.IndexOf(sectionScope);

                    var element = sectionScope.Children[0];
                    // The child is detached from the scope before the scope leaves the report, and
                    // it then takes the scope's position.
                    sectionScope.Children.RemoveAt(0);

                    report.Sections.RemoveAt(index);
                    report.Sections.Insert(index, element);
                }

                // A nested scope is removed from its parent together with all of its children.
                var parent = sectionScope.Parent as SectionScope;
                if (parent != null)
                {
                    parent.Children.Remove(sectionScope);
                }
            }
        }

        /// <summary>
        /// Reverses AddGroupIterator: the detail scope gets the group's DataContext back and takes
        /// the group's slot, and the group header sections go away with the group.
        /// </summary>
        public static void RemoveGroup(this Report report, SectionGroupIterator sectionGroupIterator)
        {
            DataCollection<SectionElement> dataCollection = null;

            if (report == sectionGroupIterator.Parent)
            {
                dataCollection = report.Sections;
            }
            else
            {
                var sectionScope = sectionGroupIterator.Parent as SectionScope; // Group could have SectionIterator as a parent
                if (sectionScope != null)
                {
                    dataCollection = sectionScope.Children;
                }
            }

            if (dataCollection != null)
            {
                // First throws InvalidOperationException if the group holds no SectionScope child.
                var detail = (SectionScope)sectionGroupIterator.Children.First(s => s is SectionScope);
                detail.DataContext = sectionGroupIterator.DataContext;

                sectionGroupIterator.Children.Remove(detail);

                int index = dataCollection.IndexOf(sectionGroupIterator);
                dataCollection.RemoveAt(index);
                dataCollection.Insert(index, detail);

                // The unwrapped detail may now be a lone scope without a data expression, which
                // this call can fold into a plain section.
                report.CheckForInvalidInitialState();
            }
        }

        /// <summary>
        /// These checks compare exact types, so a subclass of the header or footer type would not
        /// be counted.
        /// </summary>
        public static bool HasPageHeader(this Report report)
        {
            return report.Sections.Any(item => item.GetType() == typeof(PageHeaderSection));
        }

        public static bool HasPageFooter(this Report report)
        {
            return report.Sections.Any(item => item.GetType() == typeof(PageFooterSection));
        }

        public static bool HasReportHeader(this Report report)
        {
            return report.Sections.Any(item => item.GetType() == typeof(ReportHeaderSection));
        }

        public static bool HasReportFooter(this Report report)
        {
            return report.Sections.Any(item => item.GetType() == typeof(ReportFooterSection));
        }

        /// <summary>
        /// This is true for any scope placed directly in the report's Sections.
        /// </summary>
        public static bool IsTheFirstIterator(this SectionScope sectionScope)
        {
            return sectionScope.Parent is Report;
        }

        public static bool HasNestedScope(this SectionScope sectionScope)
        {
            return sectionScope.Children.Any(s => s is SectionScope);
        }

        public static bool IsTheFirstSection(this SectionBase sectionBase)
        {
            return sectionBase.Parent is Report && !sectionBase.IsReportOrPageHeaderOrFooter();
        }

        /// <summary>
        /// This is true for any direct child of the report, including headers and footers.
        /// </summary>
        public static bool IsTheLastSection(this SectionBase sectionBase)
        {
            return sectionBase.Parent is Report;
        }

        /// <summary>
        /// A header can be added only when the first child after an optional summary header is a
        /// scope. [SummaryHeader, Section, Iterator] returns false because a section already leads
        /// the scope.
        /// </summary>
        public static bool CanAddHeader(this SectionScope sectionScope)
        {
            if (sectionScope.Children.Count > 0)
            {
                int index = 0;
                if (sectionScope.Children[index] is SummaryHeaderSection)
                {
                    index++;
                }

                if (index < sectionScope.Children.Count && sectionScope.Children[index] is SectionScope)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Mirrors CanAddHeader from the end: [Iterator, SummaryFooter] checks index 0 and returns
        /// true, and an empty scope returns false.
        /// </summary>
        public static bool CanAddFooter(this SectionScope sectionScope)
        {
            if (sectionScope.Children.Count > 0)
            {
                int index = sectionScope.Children.Count - 1;
                if (sectionScope.Children[index] is SummaryFooterSection)
                {
                    index--;
                }

                if (index >= 0 && sectionScope.Children[index] is SectionScope)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A section counts as a footer if it is a summary footer, or if it is the last child of a
        /// scope that also holds a nested scope. Sections directly under the report never count.
        /// </summary>
        public static bool IsFooterSection(this SectionBase sectionBase)
        {
            if (sectionBase is SummaryFooterSection)
            {
                return true;
            }
            else if (sectionBase.Parent is Report)
            {
                return false;
            }
            else
            {
                var sectionScope = (SectionScope)sectionBase.Parent;
                int index = sectionScope.Children.IndexOf(sectionBase);

                return index == sectionScope.Children.Count - 1 && sectionScope.HasNestedScope();
            }
        }

        /// <summary>
        /// Returns null for top-level elements. For any other parent the cast throws
        /// InvalidCastException if the parent is not a SectionScope.
        /// </summary>
        public static SectionScope GetIterator(this SectionElement sectionElement)
        {
            ModelItem parent = sectionElement.Parent;

            if (parent is Report)
            {
                return null;
            }

            return (SectionScope)parent;
        }

        /// <summary>
        /// For a scope, only direct children are searched, so a scope whose first sections sit in
        /// nested scopes yields null.
        /// </summary>
        public static SectionBase GetSectionBaseFromSectionElement(this SectionElement sectionElement)
        {
            SectionBase section = sectionElement as SectionBase;
            if (section == null)
            {
                SectionScope iterator = sectionElement as SectionScope;
                if (iterator != null)
                {
                    section = iterator.Children.FirstOrDefault(s => s is SectionBase) as SectionBase;
                }
            }

            return section;
        }
        #endregion Extensions

        #region Main Iterators
        /// <summary>
        /// Swaps an iterator for a plain SectionScope in the same slot, with the same DataContext
        /// and the same children. The auto repetition mode is carried over unless the caller forces
        /// it off.
        /// </summary>
        public static void ConvertToScope(this SectionIterator sectionIterator, bool turnAutoRepetitionModeOff = false)
        {
            DataCollection<SectionElement> dataCollection = null;

            Report report = sectionIterator.Parent as Report;
            if (report != null)
            {
                dataCollection = report.Sections;
            }

            SectionScope parentSectionScope = sectionIterator.Parent as SectionScope;
            if (parentSectionScope != null)
            {
                dataCollection = parentSectionScope.Children;
            }

            if (dataCollection != null)
            {
                bool autoRepetition = DesignTime.GetAutoRepetitionMode(sectionIterator);
                List<SectionElement> temp = new List<SectionElement>();
                SectionScope sectionScope = new SectionScope() { DataContext = sectionIterator.DataContext };

                // The children are copied out and cleared from the iterator before being added to
                // the new scope, so no element is in both collections at once.
                temp.AddRange(sectionIterator.Children);
                sectionIterator.Children.Clear();
                var index = dataCollection.IndexOf(sectionIterator);
                dataCollection.RemoveAt(index);
                dataCollection.Insert(index, sectionScope);
                sectionScope.Children.AddRange(temp);

                if (turnAutoRepetitionModeOff)
                {
                    DesignTime.SetAutoRepetitionMode(sectionScope, false);
                }
                else
                {
                    DesignTime.SetAutoRepetitionMode(sectionScope, autoRepetition);
                }
            }
        }

        /// <summary>
        /// The exact mirror of ConvertToScope, turning a plain scope back into a SectionIterator in
        /// place.
        /// </summary>
        public static void ConvertToIterator(this SectionScope sectionScope, bool turnAutoRepetitionModeOff = false)
        {
            DataCollection<SectionElement> dataCollection = null;

            Report report = sectionScope.Parent as Report;
            if (report != null)
            {
                dataCollection = report.Sections;
            }

            SectionScope parentSectionScope = sectionScope.Parent as SectionScope;
            if (parentSectionScope != null)
            {
                dataCollection = parentSectionScope.Children;
            }

            if (dataCollection != null)
            {
                bool autoRepetition = DesignTime.GetAutoRepetitionMode(sectionScope);
                List<SectionElement> temp = new List<SectionElement>();
                SectionIterator sectionIterator = new SectionIterator() { DataContext = sectionScope.DataContext };

                temp.AddRange(sectionScope.Children);
                sectionScope.Children.Clear();
                int index = dataCollection.IndexOf(sectionScope);
                dataCollection.RemoveAt(index);
                dataCollection.Insert(index, sectionIterator);
                sectionIterator.Children.AddRange(temp);

                if (turnAutoRepetitionModeOff)
                {
                    DesignTime.SetAutoRepetitionMode(sectionIterator, false);
                }
                else
                {
                    DesignTime.SetAutoRepetitionMode(sectionIterator, autoRepetition);
                }
            }
        }
        #endregion Main Iterators

        #region Sections Traverse
        /// <summary>
        /// Pre-order walk in which a scope is passed to the action before its contents. The
        /// recursive calls pass false, so onlyInSections = true skips only the top-level scopes,
        /// and nested scopes are still passed to the action.
        /// </summary>
        public static void TraverseSections(this Report report, Action<SectionElement> sectionOperation, bool onlyInSections)
        {
            foreach (var item in report.Sections)
            {
                SectionBase sectionBase = item as SectionBase;
                if (sectionBase != null)
                {
                    sectionOperation(sectionBase);
                }

                SectionScope sectionScope = item as SectionScope;
                if (sectionScope != null)
                {
                    if (!onlyInSections)
                    {
                        sectionOperation(sectionScope);
                    }

                    sectionScope.TraverseSections(sectionOperation, false);
                }
            }
        }

        /// <summary>
        /// Lazily yields every SectionBase depth-first in document order, without the scopes
        /// themselves. [RH, Iterator[S1, Sub[S2]], RF] yields RH, S1, S2, RF.
        /// </summary>
        public static IEnumerable<SectionBase> GetSections(this Report report)
        {
            foreach (var sectionItem in report.Sections)
            {
                SectionBase sectionItemAsBase = sectionItem as SectionBase;
                if (sectionItemAsBase != null)
                {
                    yield return sectionItemAsBase;
                }
                else
                {
                    SectionScope innerIterator = sectionItem as SectionScope;
                    if (innerIterator != null)
                    {
                        foreach (var result in innerIterator.GetSections())
                        {
                            yield return result;
                        }
                    }
                }
            }
        }

        public static void TraverseSections(this SectionScope sectionScope, Action<SectionElement> sectionOperation, bool onlyInSections)
        {
            foreach (var item in sectionScope.Children)
            {
                SectionBase sectionBase = item as SectionBase;
                if (sectionBase != null)
                {
                    sectionOperation(sectionBase);
                }

                SectionScope innerScope = item as SectionScope;
                if (innerScope != null)
                {
                    if (!onlyInSections)
                    {
                        sectionOperation(innerScope);
                    }

                    innerScope.TraverseSections(sectionOperation, false);
                }
            }
        }

        public static IEnumerable<SectionBase> GetSections(this SectionScope sectionScope)
        {
            foreach (var sectionItem in sectionScope.Children)
            {
                SectionBase sectionItemAsBase = sectionItem as SectionBase;
                if (sectionItemAsBase != null)
                {
                    yield return sectionItemAsBase;
                }
                else
                {
                    SectionScope innerIterator = sectionItem as SectionScope;
                    if (innerIterator != null)
                    {
                        foreach (var result in innerIterator.GetSections())
                        {
                            yield return result;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks only at direct children and does not descend into nested scopes.
        /// </summary>
        public static IEnumerable<SectionScope> GetScopeChildren(this Report report)
        {
            return report.Sections.Where(s => s is SectionScope).Cast<SectionScope>();
        }

        public static IEnumerable<SectionScope> GetScopeChildren(this SectionScope scope)
        {
            return scope.Children.Where(s => s is SectionScope).Cast<SectionScope>();
        }
        #endregion Sections Traverse

        #region State Fixers
        /* 
         * <iterator>
         *      <section>
         * becomes
         * <section>
         * 
         */
        public static void CheckForInvalidInitialState(this Report report)
        {
            // Folds only when the report has exactly one top-level scope, that scope's DataContext
            // is null or whitespace, and its only child is a Section. A scope with a data
            // expression, or with a summary section as its single child, stays. [PH, Scope[S], PF]
            // becomes [PH, S, PF].
            if (report.Sections.Count(s => s is SectionScope) == 1)
            {
                var rootScope = (SectionScope)report.Sections.First(s => s is SectionScope);

                if (string.IsNullOrWhiteSpace(rootScope.DataContext) && rootScope.Children.Count == 1)
                {
                    var firstSection = rootScope.Children[0] as Section;
                    if (firstSection != null)
                    {
                        rootScope.Children.Remove(firstSection);

                        int index = report.Sections.IndexOf(rootScope);

                        report.Sections.RemoveAt(index);
                        report.Sections.Insert(index, firstSection);
                    }
                }
            }
        }

        /* 
         * <iterator>
         *      <section RepeatOnEveryPage = true>
         * becomes
         * <iterator>
         *      <section RepeatOnEveryPage = false>
         * 
         */
        private static void CheckForInvalidRepeatOnEveryPageSections(this SectionScope scope)
        {
            // A scope that still holds a nested scope is left untouched, so only scopes made up of
            // sections alone are processed.
            if (scope.Children.Any(element => element is SectionScope))
            {
                return;
            }

            foreach (var section in scope.Children.OfType<Section>())
            {
                if (section.RepeatOnEveryPage)
                {
                    section.RepeatOnEveryPage = false;
                }
            }
        }
        #endregion State Fixers

        #region Helper
        /// <summary>
        /// Every plain section the helpers create has KeepTogether off.
        /// </summary>
        private static Section CreateSection(Measure height)
        {
            return new Section()
            {
                Height = height,
                KeepTogether = false
            };
        }

        private static bool IsReportOrPageHeaderOrFooter(this SectionBase section)
        {
            return section is ReportHeaderSection || section is PageHeaderSection || section is ReportFooterSection || section is PageFooterSection;
        }

        // Call only for iterators with at least one section within
        private static int GetNextIndexBeforeFooter(this SectionScope sectionScope)
        {
            // For the empty case see the comment above. [S1, S2, SummaryFooter] gives index 2,
            // which is returned so the insert lands before the summary footer; [S1, S2] returns 2
            // and appends.
            int index = sectionScope.Children.Count - 1;

            if (!sectionScope.HasNestedScope())
            {
                return sectionScope.Children[index] is SummaryFooterSection ? index : index + 1;
            }
            else
            {
                // With nested scopes, [Header, Iter, Footer, SummaryFooter] steps from 3 to 2,
                // finds the Footer section there and returns 2, inserting before it. [Header,
                // Iter] finds the iterator at 1 and returns 2.
                if (sectionScope.Children[index] is SummaryFooterSection)
                {
                    index--;
                }

                return sectionScope.Children[index] is Section ? index : index + 1;
            }
        }

        /// <summary>
        /// Moves every element that follows the headers, up to the first page or report footer,
        /// into a new SectionIterator inserted at that position, and returns the position. [RH, PH,
        /// S1, Scope, PF, RF] becomes [RH, PH, Iterator[S1, Scope], PF, RF], and the index 2 is
        /// returned.
        /// </summary>
        private static int WrapSectionsWithIterator(Report report)
        {
            int index = 0;
            if (report.HasReportHeader())
            {
                index++;
            }
            if (report.HasPageHeader())
            {
                index++;
            }

            var iterator = new SectionIterator();
            List<SectionElement> temp = new List<SectionElement>();
            int i = index;
            // i is never incremented, because each Remove shifts the next element into position i.
            // The loop ends at a footer or when the list runs out.
            while (i < report.Sections.Count)
            {
                var temp2 = report.Sections[i];
                if (temp2 is PageFooterSection || temp2 is ReportFooterSection)
                {
                    break;
                }

                report.Sections.Remove(temp2);

                temp.Add(temp2);
            }

            // With an empty body the iterator is still inserted, with no children.
            report.Sections.Insert(index, iterator);
            iterator.Children.AddRange(temp);
            DesignTime.SetAutoRepetitionMode(iterator, true);

            return index;
        }
        #endregion Helper
    }
}
