/*
 * Keeps a grid position (origin, spans, collapsed flag and fixed location) for each field of one
 * FieldLayout in a dictionary, and rearranges those positions in place. Create seeds the map from
 * each visible field's GridPosition. The Ensure* methods push neighbouring items right or down
 * until nothing overlaps, UpdateFixedLocation moves fields from one fixed location to another, and
 * PackLayout squeezes out empty rows and columns. The ItemLayoutInfo objects are shared and
 * changed in place, so the code clones them wherever the previous state must survive. The layout's
 * IsHorizontal decides which axis counts as the logical one, and the nested comparers supply the
 * sort orders that the shifting passes depend on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
    #region LayoutInfo Class

    /// <summary>
    /// Class that is used to track layout info for fields for a specific FieldLayout.
    /// </summary>
    internal class LayoutInfo
    {
        #region Class Variables

        /// <summary>
        /// The field layout this map belongs to. Clones and the working layouts built in
        /// EnsureNewItemsDontOverlapHelper reuse it, and its IsHorizontal and DataPresenter decide
        /// the logical axis and whether fixed-field rearranging runs at all.
        /// </summary>
        private readonly FieldLayout    _fieldLayout;
        /// <summary>
        /// One position per field. The values are mutable reference objects that most methods
        /// change in place, so anything obtained through the indexer, Values or TryGetValue
        /// reflects later shifts.
        /// </summary>
        private Dictionary<Field , ItemLayoutInfo> _info;

        #endregion //Class Variables

        #region Constructor

        internal LayoutInfo(FieldLayout fieldLayout)
        {
            // Checked here because nearly every method below reads _fieldLayout.
            GridUtilities.ValidateNotNull(fieldLayout);

            _fieldLayout = fieldLayout;
            _info        = new Dictionary<Field, ItemLayoutInfo>();
        }

        #endregion //Constructor

        #region Methods

        #region Public Methods

        /// <summary>
        /// Uses Dictionary.Add, so adding a field that already has an entry throws; use the indexer
        /// to replace an entry.
        /// </summary>
        public void Add(Field field, ItemLayoutInfo itemLayoutInfo)
        {
            _info.Add(field, itemLayoutInfo);
        }

        public bool ContainsKey(Field field)
        {
            return _info.ContainsKey(field);
        }

        /// <summary>
        /// Unlike the dictionary indexer, a missing field yields null instead of throwing;
        /// UpdateFixedLocation and CollapsedItemsPositionManager rely on that null test. The setter
        /// adds or replaces.
        /// </summary>
        public ItemLayoutInfo this[Field field]
        {
            get
            {
                ItemLayoutInfo value;
                if (_info.TryGetValue(field, out value))
                    return value;

                return null;
            }
            set { _info[field] = value; }
        }

        public bool TryGetValue(Field key, out ItemLayoutInfo value)
        {
            return _info.TryGetValue(key, out value);
        }

        public int Count
        {
            get { return _info.Count; }
        }

        /// <summary>
        /// Live view over the dictionary: changing _info while enumerating it throws, which is why
        /// RemoveDeletedFields collects keys into a list before removing any.
        /// </summary>
        public IEnumerable<Field> Keys 
        { 
            get { return _info.Keys; } 
        }
        
        public IEnumerable<ItemLayoutInfo> Values 
        { 
            get { return _info.Values; } 
        }

        #endregion //Public Methods

        #region Internal Methods

        /// <summary>
        /// Raises each of the count entries from startIndex onward to at least value, so the span
        /// must lie inside the array; with count 0 nothing changes.
        /// </summary>
        private static void SetMaxValue(int[] arr, int startIndex, int count, int value)
        {
            for (int i = startIndex, end = startIndex + count - 1; i <= end; i++)
                arr[i] = Math.Max(arr[i], value);
        }

        /// <summary>
        /// Picks a free cell for a field with no entry yet. It profiles how far items reach in each
        /// row and column, scans for the first cell beyond both, and otherwise appends past the
        /// grid.
        /// </summary>
        private ItemLayoutInfo CalculatePositionOfNewField(Field field)
        {
            int columnCount, rowCount;
            this.GetLogicalRowAndColumnCount(out columnCount, out rowCount);

            // maxRows[c] ends as the lowest row index any item reaches in column c, and
            // maxColumns[r] as the rightmost column index reached in row r; sizing the arrays from
            // the logical counts keeps every span inside them.
            int[] maxRows = new int[columnCount];
            int[] maxColumns = new int[rowCount];

            foreach (ItemLayoutInfo item  in _info.Values)
            {
                SetMaxValue(maxRows, item.Column, item.ColumnSpan, item.Row + item.RowSpan - 1);
                SetMaxValue(maxColumns, item.Row, item.RowSpan, item.Column + item.ColumnSpan - 1);
            }

            // Scans row by row, left to right, for the first cell past the last item in both its
            // row and its column. Because the arrays start at 0 and only grow, a cell in row 0 or
            // column 0 never qualifies. Example: 1x1 items at (column 0,row 0), (1,0) and (0,1)
            // give maxRows {1,0} and maxColumns {1,0}, and only (column 1,row 1) passes.
            for ( int i = 0; i < rowCount; ++i )
            {
                for ( int j = 0; j < columnCount; ++j )
                {
                    if ( j > maxColumns[i] && i > maxRows[j] )
                        return new ItemLayoutInfo( j, i );
                }
            }

            // No qualifying cell: the field goes at column 0 just below the existing rows when
            // horizontal, or at row 0 just right of the existing columns otherwise.
            return this._fieldLayout.IsHorizontal
                ? new ItemLayoutInfo( 0, rowCount )
                : new ItemLayoutInfo( columnCount, 0 );
        }

        #region AreFixedFieldsSupported

        /// <summary>
        /// False also while the layout has no DataPresenter; every fixed-field rearranging method
        /// returns early or only records locations when this is false.
        /// </summary>
        private bool AreFixedFieldsSupported
        {
            get
            {
                var dataPresenter = _fieldLayout.DataPresenter;
                return dataPresenter != null && dataPresenter.IsFixedFieldsSupportedResolved;
            }
        }

        #endregion //AreFixedFieldsSupported

        internal LayoutInfo Clone()
        {
            return Clone( false );
        }

        /// <summary>
        /// Builds a new LayoutInfo for the same field layout, holding a Clone of every
        /// ItemLayoutInfo so shifting the copy leaves this one untouched; with
        /// excludeCollapsedEntries set, entries marked collapsed are left out.
        /// </summary>
        internal LayoutInfo Clone(bool excludeCollapsedEntries)
        {
            LayoutInfo clonedInfo = new LayoutInfo(this._fieldLayout);

            foreach (KeyValuePair<Field , ItemLayoutInfo> kvp in this._info)
            {
                if (excludeCollapsedEntries == false || kvp.Value.IsCollapsed == false)
                    clonedInfo._info.Add(kvp.Key, kvp.Value.Clone());
            }

            return clonedInfo;
        }

        /// <summary>
        /// Builds the map from scratch. Only fields visible in the cell area get an entry, taken
        /// from the field's GridPosition and current FixedLocation, so hidden fields are absent
        /// rather than collapsed.
        /// </summary>
        internal static LayoutInfo Create(FieldLayout fieldLayout)
        {
            LayoutInfo layoutInfo = new LayoutInfo(fieldLayout);

            foreach (Field field in fieldLayout.GetAllFields(true))
            {
                if (field.IsVisibleInCellArea == false)
                    continue;

                Field.FieldGridPosition gridPosition = field.GridPosition;
                ItemLayoutInfo itemLayoutInfo = new ItemLayoutInfo(gridPosition.Column, gridPosition.Row, gridPosition.ColumnSpan, gridPosition.RowSpan);
                itemLayoutInfo._fixedLocation = field.FixedLocation;
                layoutInfo.Add(field, itemLayoutInfo);
            }

            return layoutInfo;
        }

        /// <summary>
        /// Runs only in DEBUG builds, since calls to it are dropped otherwise. It paints every
        /// visible, in-layout item onto a cell matrix and asserts that no cell is claimed by two
        /// different items.
        /// </summary>
        [Conditional( "DEBUG" )]
        internal void DebugFixedLocations()
        {
            if ( !this.AreFixedFieldsSupported )
                return;

            int rowCount, columnCount;
            this.GetLogicalRowAndColumnCount( out columnCount, out rowCount );
            // Indexed [column, row] and sized by the logical counts, which cover every item's
            // span, so the fill loops below stay in bounds.
            ItemLayoutInfo[,] itemMatrix = new ItemLayoutInfo[ columnCount, rowCount ];

            foreach ( KeyValuePair<Field, ItemLayoutInfo> kvp in this._info )
            {
                ItemLayoutInfo item = kvp.Value;
                // Collapsed entries and fields not in the layout may legitimately share cells with
                // visible ones, so they are not painted.
                if ( item.IsCollapsed || !kvp.Key.IsInLayout )
                    continue;

                
                int startColumn = item.Column;

                
                for ( int endColumn = item.Column + item.ColumnSpan;
                      startColumn < endColumn;
                      startColumn++ )
                {
                    int startRow = item.Row;

                    
                    for ( int endRow = item.Row + item.RowSpan;
                          startRow < endRow;
                          startRow++ )
                    {
                        
                        // The same item may repaint its own cells; only a different item in an
                        // occupied cell trips the assertion.
                        Debug.Assert( itemMatrix[ startColumn, startRow ] == null || itemMatrix[ startColumn, startRow ] == item );

                        itemMatrix[ startColumn, startRow ] = item;
                    }
                }
            }

            // For horizontal layouts the matrix dimensions are read the other way round, so the
            // outer loop below always runs over logical columns.
            bool horizontal = this._fieldLayout.IsHorizontal;
            int logicalColumnCount = itemMatrix.GetLength( horizontal ? 1 : 0 );
            int logicalRowCount = itemMatrix.GetLength( horizontal ? 0 : 1 );

            for ( int column = 0; column < logicalColumnCount; column++ )
            {
                ItemLayoutInfo prevItem = null;
                for ( int row = 0; row < logicalRowCount; row++ )
                {
                    ItemLayoutInfo item = horizontal
                        ? itemMatrix[ row, column ]
                        : itemMatrix[ column, row ];

                    if ( item != prevItem )
                    {
                        if ( prevItem == null )
                        {
                            prevItem = item;
                        }
                        else
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when item shares a cell with any other entry, collapsed ones included, apart from
        /// itself and ignoreItem, which may be null.
        /// </summary>
        internal bool DoesItemOverlap(ItemLayoutInfo item, ItemLayoutInfo ignoreItem)
        {
            return DoesItemOverlap(item, this._info.Values, ignoreItem);
        }

        /// <summary>
        /// Compares by reference, so item is never tested against itself even when items contains
        /// it.
        /// </summary>
        private static bool DoesItemOverlap(ItemLayoutInfo item, IEnumerable<ItemLayoutInfo> items, ItemLayoutInfo ignoreItem)
        {
            foreach (ItemLayoutInfo otherItem in items)
            {
                if (otherItem != item && otherItem != ignoreItem)
                    if (DoItemsOverlap(otherItem, item))
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Two items overlap only if both their column spans and their row spans intersect; a null
        /// on either side counts as no overlap.
        /// </summary>
        private static bool DoItemsOverlap(ItemLayoutInfo xx, ItemLayoutInfo yy)
        {
            // If either item is null, return false.
            if (xx == null || yy == null)
                return false;

            // Otherwise check both dimensions of the items for overlapping.
            return (Intersects(xx.Column, xx.ColumnSpan, yy.Column, yy.ColumnSpan) &&
                    Intersects(xx.Row, xx.RowSpan, yy.Row, yy.RowSpan));
        }

        /// <summary>
        /// Separates the fixed areas along the logical axis. Items are sorted so each fixed
        /// location forms one run, and whenever a new run starts before the previous one ended,
        /// that run and every later item are pushed past it.
        /// </summary>
        internal void EnsureFixedLocationsDontOverlap()
        {
            if ( !this.AreFixedFieldsSupported )
                return;

            // Horizontal layouts separate fixed areas by row, vertical ones by column.
            bool swap = this._fieldLayout.IsHorizontal;

            // Create a list of the items and sort then by their fixed locations. We want to
            // process the items from top to bottom or left to right and sort them so that items
            // at the same location (row/column) are processed in order.
            List<ItemLayoutInfo> itemList = new List<ItemLayoutInfo>( this._info.Values );
            // FixedLocationComparer groups by fixed location, then by origin along the logical
            // axis, then by span.
            itemList.Sort( new FixedLocationComparer( swap ) );

            // The shift only grows, and it is added to every item from the first shifted one
            // onward, so later runs keep their spacing relative to it.
            int rowOrColumnShift       = 0; // Keep track of how many rows/columns we are shifting all items down/right.
            int lastRowOrColumnEndIndex = -1; // Keep track of the max row/column of the previous element to know when we should
            // Starting from FixedToNearEdge means a leading near-fixed run never triggers the
            // check, which could not shift anything anyway while lastRowOrColumnEndIndex is -1.
            FixedFieldLocation fixedLocationOfPrevItem = FixedFieldLocation.FixedToNearEdge; // Keep track of the previous location to know if we need to check and shift down the current item.

            for ( int i = 0; i < itemList.Count; i++ )
            {
                ItemLayoutInfo item = itemList[ i ];

                // Get the current rowOrColumn index.
                int rowOrColumnStartIndex = swap
                    ? item.Row
                    : item.Column;

                // The items are sorted so that items at the same row/column are grouped
                // together. If our prev item was at a different location, we need to check
                // for overlapping items and shift the current one if necessary.
                if ( fixedLocationOfPrevItem != item._fixedLocation )
                {
                    // Remember the current fixed location.
                    fixedLocationOfPrevItem = item._fixedLocation;

                    // Example: near-fixed items end at column 3 and the first scrollable item
                    // starts at column 1, so the shift grows by 3 - 1 = 2 and that item, and every
                    // item after it, moves two columns right. A run that starts exactly at the
                    // previous end is left alone.
                    if ( rowOrColumnStartIndex < lastRowOrColumnEndIndex )
                    {
                        // We know that this item does not overlap with any previous items,
                        // because the items are sorted by location.
                        //
                        // However we do know that this item DOES overlap with PREVIOUS ITEMS
                        // IN THE SAME ROW/COLUMN (items at the same row/column are grouped
                        // together), that's why we saved the max column/row index for previous
                        // items.
                        fixedLocationOfPrevItem = item._fixedLocation;
                        rowOrColumnShift       += lastRowOrColumnEndIndex - rowOrColumnStartIndex;
                    }
                }

                // Save the shifted column/row index.
                if ( swap )
                    item.Row += rowOrColumnShift;
                else
                    item.Column += rowOrColumnShift;

                // Save the max row/column index.
                lastRowOrColumnEndIndex = Math.Max( lastRowOrColumnEndIndex, swap ? item.Row + item.RowSpan : item.Column + item.ColumnSpan );
            }
        }

        /// <summary>
        /// Brings each entry's stored fixed location in line with its field's FixedLocation. It
        /// moves the mismatched items through UpdateFixedLocation, batched by their old and new
        /// location.
        /// </summary>
        internal void EnsureFixedLocationsInSync()
        {
            List<Field> fieldsWithFixedLocationsOutOfSync = new List<Field>();

            foreach ( KeyValuePair<Field, ItemLayoutInfo> kvp in this._info )
            {
                if ( kvp.Key.FixedLocation != kvp.Value._fixedLocation )
                {
                    fieldsWithFixedLocationsOutOfSync.Add( kvp.Key );
                }
            }

            if ( fieldsWithFixedLocationsOutOfSync.Count > 0 )
            {
                // Tries every ordered pair of distinct enum values, so each mismatched field goes
                // into at most one batch together with the fields that share its old and new
                // locations.
                Array fixedFieldLocations = Enum.GetValues( typeof( FixedFieldLocation ) );
                List<Field> updatedFixedFields = new List<Field>();

                for ( int i = 0; i < fixedFieldLocations.Length; i++ )
                {
                    for ( int j = 0; j < fixedFieldLocations.Length; j++ )
                    {
                        if ( i != j )
                        {
                            FixedFieldLocation oldLocation = (FixedFieldLocation)fixedFieldLocations.GetValue( i );
                            FixedFieldLocation newLocation = (FixedFieldLocation)fixedFieldLocations.GetValue( j );

                            updatedFixedFields.Clear();
                            // Walks backwards so RemoveAt does not disturb indexes still to be
                            // visited; a matched field is removed and so is not considered for
                            // later pairs.
                            for ( int ff = fieldsWithFixedLocationsOutOfSync.Count - 1; ff >= 0; ff-- )
                            {
                                Field field = fieldsWithFixedLocationsOutOfSync[ff];

                                if ( field.FixedLocation == newLocation && this._info[field]._fixedLocation == oldLocation )
                                {
                                    fieldsWithFixedLocationsOutOfSync.RemoveAt( ff );
                                    updatedFixedFields.Add( field );
                                }
                            }

                            // UpdateFixedLocation stores newLocation on each moved item, so the
                            // stored locations of these fields end up agreeing with the fields.
                            if ( updatedFixedFields.Count > 0 )
                                this.UpdateFixedLocation( oldLocation, newLocation, updatedFixedFields );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Convenience overload for one field: neighbours are pushed right first and then below,
        /// after which fixed areas are re-separated.
        /// </summary>
        internal void EnsureItemDoesntOverlap(Field field)
        {
            this.EnsureItemDoesntOverlap(this[field], true, true, false);
        }

        /// <summary>
        /// After moving neighbours off item, runs EnsureFixedLocationsDontOverlap across the whole
        /// layout, so every call also re-separates the fixed areas.
        /// </summary>
        internal void EnsureItemDoesntOverlap(ItemLayoutInfo item,
                                              bool shiftRight, bool shiftBelow, bool shiftBelowFirst)
        {
            this.EnsureItemDoesntOverlapImpl(item, shiftRight, shiftBelow, shiftBelowFirst);
            this.EnsureFixedLocationsDontOverlap();
        }

        /// <summary>
        /// Moves other items away from item; item itself never moves. With all three flags set it
        /// recurses through the public overload once per direction, below first, so the fixed areas
        /// are re-separated after each pass.
        /// </summary>
        private void EnsureItemDoesntOverlapImpl(ItemLayoutInfo item,
                                              bool shiftRight, bool shiftBelow, bool shiftBelowFirst)
        {
            if (shiftRight && shiftBelow && shiftBelowFirst)
            {
                // shift below first and then right
                this.EnsureItemDoesntOverlap(item, false, true, false);
                this.EnsureItemDoesntOverlap(item, true, false, false);
                return;
            }

            List<ItemLayoutInfo> items = new List<ItemLayoutInfo>(this._info.Values);

            if (shiftRight)
            {
                // Passing item as the drag item puts it first among items at its column, so the
                // candidates after it are items at its column or further right.
                items.Sort(new OriginComparer(false, item));

                int rowStart = item.Row;
                int rowSpan = item.RowSpan;
                int shift = 0;

                int itemIndex = items.IndexOf(item);
                // The shift is the largest distance item's right edge reaches into any overlapping
                // candidate. Example: item at column 0 spanning 2 and a neighbour at column 1 give
                // a shift of 2 - 1 = 1.
                for (int i = 1 + itemIndex; i < items.Count; i++)
                {
                    // cache the i-th item in a local var
                    ItemLayoutInfo tempItem = items[i];

                    if (DoItemsOverlap(item, tempItem))
                        shift = Math.Max(shift, (item.Column + item.ColumnSpan) - tempItem.Column);
                }

                // make sure we don't shift right more than the ColumnSpan of the added field
                shift = Math.Min(shift, item.ColumnSpan);

                if (shift > 0)
                {
                    // Moves candidates that share item's fixed location, still overlap something
                    // in the list and have rows touching the band. The band widens to each moved
                    // item's rows, so chains spread across rows. Continuing the example, the
                    // neighbour moves to column 2, and a third item at column 2 then overlaps it
                    // and moves to column 3.
                    for (int i = 1 + itemIndex; i < items.Count; i++)
                    {
                        ItemLayoutInfo otherItem = items[i];
                        if (otherItem._fixedLocation == item._fixedLocation &&
                            DoesItemOverlap(otherItem, items, null) &&
                            Intersects(rowStart, rowSpan, otherItem.Row, otherItem.RowSpan))
                        {
                            // Grows the band to the union of its rows and the moved item's rows,
                            // e.g. band rows 0-1 and an item at rows 1-3 give rows 0-3.
                            int newStart = Math.Min(rowStart, otherItem.Row);
                            rowSpan = Math.Max(rowStart + rowSpan, otherItem.Row + otherItem.RowSpan) - newStart;
                            rowStart = newStart;
                            otherItem.Column += shift;
                        }
                    }
                }
            }

            if (shiftBelow)
            {
                // re-sort the list 
                items.Sort(new OriginComparer(true, item));

                // Mirrors the rightward pass along rows: candidates are ordered by row, the shift
                // is capped at item's RowSpan, and a band of columns tracks which items a chain
                // may push down.
                int columnStart = item.Column;
                int columnSpan = item.ColumnSpan;
                int shift = 0;

                int itemIndex = items.IndexOf(item);
                for (int i = 1 + itemIndex; i < items.Count; i++)
                {
                    ItemLayoutInfo tempItem = items[i];
                    // Example: item at row 2 spanning 2 and a candidate at row 3 give a shift of
                    // (2 + 2) - 3 = 1.
                    if (DoItemsOverlap(item, tempItem))
                        shift = Math.Max(shift, (item.Row + item.RowSpan) - tempItem.Row);
                }

                // don't shift down more than the rowspan of the added item
                shift = Math.Min(shift, item.RowSpan);

                if (shift > 0)
                {
                    for (int i = 1 + itemIndex; i < items.Count; i++)
                    {
                        ItemLayoutInfo otherItem = items[i];
                        if (otherItem._fixedLocation == item._fixedLocation &&
                            DoesItemOverlap(otherItem, items, null) &&
                            Intersects(columnStart, columnSpan, otherItem.Column, otherItem.ColumnSpan))
                        {
                            // Same band widening as the rightward pass, here over columns.
                            int newStart = Math.Min(columnStart, otherItem.Column);
                            columnSpan = Math.Max(columnStart + columnSpan, otherItem.Column + otherItem.ColumnSpan) - newStart;
                            columnStart = newStart;
                            otherItem.Row += shift;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-resolves every overlap in the layout and reports whether any entry actually changed.
        /// The snapshot holds clones because the passes below change the live ItemLayoutInfo
        /// objects in place.
        /// </summary>
        internal bool EnsureItemsDontOverlap()
        {
            // Keep a copy so that we only report a change if one was actually made.
            Dictionary<Field, ItemLayoutInfo> copy = new Dictionary<Field, ItemLayoutInfo>();

            foreach (var f in this._info)
                copy[f.Key] = f.Value.Clone();

            ItemLayoutInfo[] items = GridUtilities.ToArray(this._info.Values);

            // Negating the comparison puts the largest _explicitSetPositionTimeStamp first.
            Array.Sort<ItemLayoutInfo>(items, (x, y) =>
                {
                    return -x._explicitSetPositionTimeStamp.CompareTo(y._explicitSetPositionTimeStamp);
                });

            // shiftBelowFirst follows IsHorizontal, so horizontal layouts push items down before
            // pushing them right.
            this.EnsureItemsDontOverlap(
                items,
                true,
                true,
                this._fieldLayout.IsHorizontal);

            // A change is a differing entry count, a field missing from the snapshot, or any entry
            // no longer AreEqual to its clone.
            if (copy.Count != this._info.Count)
                return true;

            foreach (var f in this._info)
            {
                ItemLayoutInfo original;
                if (!copy.TryGetValue(f.Key, out original) || !ItemLayoutInfo.AreEqual(original, f.Value))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Resolves the given items one at a time in origin order, so items nearer the origin push
        /// later ones rather than being pushed by them.
        /// </summary>
        internal void EnsureItemsDontOverlap(IEnumerable<ItemLayoutInfo> items,
            bool shiftRight, bool shiftBelow, bool shiftBelowFirst)
        {
            // Convert the IEnumerable to an array for further processing.
            ItemLayoutInfo[] array = GridUtilities.ToArray(items);

            // Two origin comparers without a drag item, column-wise then row-wise, combined by
            // AggregateComparer; the swap below puts the row-wise one in front.
            IComparer<ItemLayoutInfo>[] sortComparers = new IComparer<ItemLayoutInfo>[] 
            {
                new OriginComparer(false, null), 
                new OriginComparer(true, null)
            };

            // Sort the items by origin so that items at overlapping origs are next to each other
            // in the list and already shifted items at a specific origin won’t be shifted right or 
            // down again. Reverse sorting as well if shiftBelowFirst is true.
            if (shiftBelowFirst)
                GridUtilities.Swap(sortComparers, 0, 1);

            // Sorts the local array only; _info and the caller's sequence keep their order.
            CoreUtilities.SortMergeGeneric(array, new GridUtilities.AggregateComparer<ItemLayoutInfo>(sortComparers));

            for (int i = 0; i < array.Length; i++)
            {
                // Each call also runs EnsureFixedLocationsDontOverlap, so fixed areas are
                // re-separated after every item.
                this.EnsureItemDoesntOverlap(array[i], shiftRight, shiftBelow, shiftBelowFirst);
            }
        }

        /// <summary>
        /// Adds entries for fields that newly became visible and re-shows collapsed ones. It places
        /// them on a working layout that holds only visible entries, resolves the overlaps they
        /// cause, then writes the result back and collapses everything else.
        /// </summary>
        internal void EnsureNewItemsDontOverlapHelper()
        {
            // Entries for fields that no longer exist are dropped first, so they neither block
            // placement nor survive the copy back.
            this.RemoveDeletedFields();

            HashSet addedItems = new HashSet();
            List<Field> addedFields = new List<Field>();

            // If we have previously generated auto positions but now fields are added back in to the layout, we need to restore 
            // all the previously generated information back in to the actual field layout info.
            if (this._fieldLayout._autoGeneratedPositions != null)
            {
                // _autoGeneratedPositions is itself a LayoutInfo. Its entries for fields missing
                // here come back as collapsed clones, and the stash is cleared so it is restored
                // only once.
                foreach (KeyValuePair<Field, ItemLayoutInfo> itemLayoutInfoPair in this._fieldLayout._autoGeneratedPositions._info)
                {
                    if (this._info.ContainsKey(itemLayoutInfoPair.Key) == false)
                    {
                        ItemLayoutInfo matchingItemLayoutInfo = itemLayoutInfoPair.Value.Clone();
                        matchingItemLayoutInfo.IsCollapsed    = true;

                        this._info[itemLayoutInfoPair.Key] = matchingItemLayoutInfo;
                    }
                }

                this._fieldLayout._autoGeneratedPositions = null;
            }

            // Visible fields with no entry count as added fields; visible fields whose entry is
            // collapsed count as re-shown items.
            foreach (Field field in this._fieldLayout.GetAllFields(true))
            {
                ItemLayoutInfo itemLayoutInfo;
                this._info.TryGetValue(field, out itemLayoutInfo);

                if (field.IsVisibleInCellArea == false)
                    continue;

                if (itemLayoutInfo == null)
                {
                    addedFields.Add(field);
                }
                else if (itemLayoutInfo.IsCollapsed)
                {
                    addedItems.Add(itemLayoutInfo);
                }
            }

            // When no field became visible, nothing is rebuilt.
            if (addedItems.Count > 0 || addedFields.Count > 0)
            {
                // The working layout holds the same ItemLayoutInfo objects, not clones, limited to
                // visible entries plus the re-shown ones, so hidden items neither block placement
                // nor get pushed.
                LayoutInfo newLayoutInfo = new LayoutInfo(this._fieldLayout);
                foreach (KeyValuePair<Field, ItemLayoutInfo> item in this._info)
                {
                    Field field = item.Key;
                    ItemLayoutInfo itemLayoutInfo = item.Value;

                    if (itemLayoutInfo.IsCollapsed == false || addedItems.Exists(itemLayoutInfo))
                        newLayoutInfo[field] = itemLayoutInfo;
                }

                // Each added field is placed against newLayoutInfo after the earlier ones in this
                // loop were stored, so two new fields never receive the same free cell.
                foreach (Field field in addedFields)
                {
                    ItemLayoutInfo position = newLayoutInfo.CalculatePositionOfNewField(field);
                    position._fixedLocation = field.FixedLocation;
                    newLayoutInfo[field] = position;

                    addedItems.Add(position);
                }

                // Only added and re-shown items are driven through overlap resolution; existing
                // visible items move only when those items push them.
                newLayoutInfo.EnsureItemsDontOverlap(addedItems.ToArray<ItemLayoutInfo>(), true, true, this._fieldLayout.IsHorizontal);

                this.EnsureNewItemsDontOverlapHelper_CopyFromNewLayout(newLayoutInfo);
            }
        }

        /// <summary>
        /// Every entry of the working layout is stored back and marked visible. Any entry here that
        /// the working layout lacks is marked collapsed rather than removed, keeping its last
        /// position for when the field returns.
        /// </summary>
        internal void EnsureNewItemsDontOverlapHelper_CopyFromNewLayout(LayoutInfo newLayoutInfo)
        {
            foreach (KeyValuePair<Field, ItemLayoutInfo> item in newLayoutInfo._info)
            {
                this._info[item.Key] = item.Value;
                item.Value.IsCollapsed = false;
            }

            foreach (KeyValuePair<Field, ItemLayoutInfo> item in this._info)
            {
                if (newLayoutInfo.ContainsKey(item.Key) == false)
                    item.Value.IsCollapsed = true;
            }
        }

        /// <summary>
        /// Transposes every entry: row and column trade places, and so do the spans. Example:
        /// column 2, row 0 with column span 1 and row span 3 becomes column 0, row 2 with column
        /// span 3 and row span 1.
        /// </summary>
        internal void FlipFieldPositions()
        {
            if (this._info == null || this._info.Count == 0)
                return;

            foreach (ItemLayoutInfo itemLayoutInfo in this._info.Values)
            {
                int row = itemLayoutInfo.Row;
                int rowSpan = itemLayoutInfo.RowSpan;

                // Swap the two values.
                itemLayoutInfo.Row = itemLayoutInfo.Column;
                itemLayoutInfo.RowSpan = itemLayoutInfo.ColumnSpan;

                itemLayoutInfo.Column = row;
                itemLayoutInfo.ColumnSpan = rowSpan;
            }
        }

        /// <summary>
        /// Returns the first field, in dictionary order, whose item contains the cell, collapsed
        /// entries included; null when no item does.
        /// </summary>
        private Field GetItemAtLogicalCell(int column, int row)
        {
            foreach (KeyValuePair<Field, ItemLayoutInfo> item in this._info)
            {
                ItemLayoutInfo itemLayoutInfo = item.Value;
                if (itemLayoutInfo.Contains(column, row))
                    return item.Key;
            }

            return null;
        }

        internal int GetLogicalColumnCount()
        {
            int columnCount, rowCount;
            GetLogicalRowAndColumnCount(out columnCount, out rowCount);
            return columnCount;
        }

        /// <summary>
        /// Both counts are exclusive ends over all entries, collapsed ones included. An item at
        /// column 2 spanning 3 makes the column count at least 5, and an empty map gives 0 and 0.
        /// </summary>
        internal void GetLogicalRowAndColumnCount(out int columnCount, out int rowCount)
        {
            int maxColumn = 0;
            int maxRow = 0;

            foreach (ItemLayoutInfo itemLayoutInfo in this._info.Values)
            {
                maxColumn = Math.Max(maxColumn, itemLayoutInfo.Column + itemLayoutInfo.ColumnSpan);
                maxRow = Math.Max(maxRow, itemLayoutInfo.Row + itemLayoutInfo.RowSpan);
            }

            columnCount = maxColumn;
            rowCount = maxRow;
        }

        internal int GetLogicalRowCount()
        {
            int columnCount, rowCount;
            GetLogicalRowAndColumnCount(out columnCount, out rowCount);
            return rowCount;
        }

        private bool HasItemAtLogicalCell(int column, int row)
        {
            return this.GetItemAtLogicalCell(column, row) != null;
        }

        /// <summary>
        /// Tests a rectangle against visible entries other than itemToIgnore. When location has a
        /// value, only entries stored with that fixed location count.
        /// </summary>
        internal bool HasOverlappingItem(int column, int row, int columnSpan, int rowSpan, 
            ItemLayoutInfo itemToIgnore, FixedFieldLocation? location)
        {
            foreach (KeyValuePair<Field, ItemLayoutInfo> item in this._info)
            {
                ItemLayoutInfo itemLayoutInfo = item.Value;
                if (itemLayoutInfo.IsCollapsed || itemLayoutInfo == itemToIgnore)
                    continue;

                if (location.HasValue == false || location.Value == itemLayoutInfo._fixedLocation)
                    if (Intersects(itemLayoutInfo.Column, itemLayoutInfo.ColumnSpan, column, columnSpan) &&
                        Intersects(itemLayoutInfo.Row, itemLayoutInfo.RowSpan, row, rowSpan))
                    {
                        return true;
                    }
            }

            return false;
        }

        internal bool HasLogicalColumnOrRowChanged(LayoutInfo newInfo)
        {
            bool columnChanged;
            bool rowChanged;
            HasLogicalColumnOrRowChanged(newInfo, out columnChanged, out rowChanged);
            return columnChanged || rowChanged;
        }

        /// <summary>
        /// Compares origins only, not spans, for fields present in both layouts; fields in just one
        /// layout are ignored. It stops early once both a row and a column change have been seen.
        /// </summary>
        internal void HasLogicalColumnOrRowChanged(LayoutInfo newInfo, out bool logicalColumnChanged, out bool logicalRowChanged)
        {
            logicalColumnChanged = logicalRowChanged = false;

            foreach (KeyValuePair<Field, ItemLayoutInfo> kvp in this._info)
            {
                ItemLayoutInfo oldItem = kvp.Value;
                ItemLayoutInfo newItem;
                newInfo.TryGetValue(kvp.Key, out newItem);

                if (newItem != null)
                {
                    if (oldItem.Row != newItem.Row)
                        logicalRowChanged = true;
                    if (oldItem.Column != newItem.Column)
                        logicalColumnChanged = true;

                    if (logicalRowChanged && logicalColumnChanged)
                        return;
                }
            }
        }

        /// <summary>
        /// Takes the span of each fixed location along the logical axis and reports true if any two
        /// of those spans meet. It uses the field's current FixedLocation, not the stored one, and
        /// skips collapsed entries.
        /// </summary>
        private bool HasOverlappingFixedAreas()
        {
            // One slot per enum value, indexed by the location cast to int; a slot stays null
            // while no visible field uses that location.
            int[][] fixedPositionRanges = new int[3][];

            bool byRow = this._fieldLayout.IsHorizontal;

            // First get the min and max row or column values for each fixed location. This won't
            // tell us where the fixed locations are exactly relative to one another, but we will
            // get the min and max values of each fixed location.
            foreach (KeyValuePair<Field, ItemLayoutInfo> kvp in this._info)
            {
                ItemLayoutInfo item = kvp.Value;
                if ( item.IsCollapsed )
                    continue;

                int locationIndex = (int)kvp.Key.FixedLocation;

                int[] range = fixedPositionRanges[ locationIndex ];
                int start = byRow ? item.Row : item.Column;
                int end = byRow ? item.RowBottom : item.ColumnRight;
                // The first item of a location seeds its range; later items only widen it.
                if ( range == null )
                {
                    fixedPositionRanges[ locationIndex ] = range = new int[] { start, end };
                }
                else
                {
                    range[0] = Math.Min( range[0], start );
                    range[1] = Math.Max( range[1], end );
                }
            }

            // Now go through and see if there is overlapping with the min and max values for
            // each fixed location.
            for ( int i = 0; i < fixedPositionRanges.Length - 1;  i++)
            {
                int[] firstRange = fixedPositionRanges[ i ];
                if ( firstRange == null )
                    continue;

                for ( int j = i + 1; j < fixedPositionRanges.Length; j++ )
                {
                    int[] secondRange = fixedPositionRanges[ j ];
                    if ( secondRange == null )
                        continue;

                    // Ranges that merely share an endpoint count as overlapping. Example: a near
                    // range [0,1] and a scrollable range [1,4] give 4 >= 0 and 1 <= 1, so true.
                    if ( secondRange[1] >= firstRange[0] && secondRange[0] <= firstRange[1] )
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Paints each visible item's cells, from Column through ColumnRight and Row through
        /// RowBottom, onto a matrix covering the visible bounding box; the first cell painted twice
        /// means an overlap.
        /// </summary>
        private bool HasOverlappingItems()
        {
            int minColumn = int.MaxValue;
            int minRow = int.MaxValue;
            int maxColumn = int.MinValue;
            int maxRow = int.MinValue;

            foreach (ItemLayoutInfo itemInfo in this.Values)
            {
                if (itemInfo.IsCollapsed)
                    continue;

                minColumn = Math.Min(minColumn, itemInfo.Column);
                maxColumn = Math.Max(maxColumn, itemInfo.ColumnRight);
                minRow = Math.Min(minRow, itemInfo.Row);
                maxRow = Math.Max(maxRow, itemInfo.RowBottom);
            }

            // Offsetting by the minimum origin keeps indexes zero-based even if items do not start
            // at column or row 0.
            bool[,] itemMatrix = new bool[1 + maxColumn - minColumn, 1 + maxRow - minRow];

            foreach (ItemLayoutInfo itemInfo in this.Values)
            {
                if (itemInfo.IsCollapsed)
                    continue;

                for (int columnIndex = itemInfo.Column - minColumn, 
                        columnEnd = itemInfo.ColumnRight - minColumn; columnIndex <= columnEnd; columnIndex++)
                {
                    for (int rowIndex = itemInfo.Row - minRow, 
                            rowEnd = itemInfo.RowBottom - minRow; rowIndex <= rowEnd; rowIndex++)
                    {
                        if (itemMatrix[columnIndex, rowIndex])
                            return true;

                        itemMatrix[columnIndex, rowIndex] = true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True when any visible entry no longer matches its field's GridPosition, meaning the map
        /// and the fields have diverged.
        /// </summary>
        private bool HasPositionsChanged()
        {
            foreach (KeyValuePair<Field, ItemLayoutInfo> item in this._info)
            {
                ItemLayoutInfo itemLayoutInfo = item.Value;
                if (itemLayoutInfo.IsCollapsed)
                    continue;

                if (!itemLayoutInfo.HasSamePosition(item.Key.GridPosition))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Treats spans as half-open [x, x+w). Returns true when either span's start or end lies
        /// strictly inside the other, or when both spans are identical. Intersects(2,2,3,2) is true
        /// because end 4 lies inside (3,5); Intersects(0,1,1,1) is false because the spans only
        /// touch.
        /// </summary>
        internal static bool Intersects(int x1, int w1, int x2, int w2)
        {
            if (((x1 > x2) && (x1 < (x2 + w2))) ||
                ((x1 + w1 > x2) && (x1 + w1 < (x2 + w2))) ||
                ((x2 > x1) && (x2 < (x1 + w1))) ||
                ((x2 + w2 > x1) && (x2 + w2 < (x1 + w1))) ||
                ((x1 == x2) && (w1 == w2)))
            {
                return true;
            }

            return false;
        }

        internal bool IsSame(LayoutInfo layoutInfo)
        {
            // Order does not matter: the same field set with AreEqual entries for every field
            // counts as the same.
            return LayoutInfo.AreSame(this._info, layoutInfo._info);
        }

        private static bool AreSame(Dictionary<Field, ItemLayoutInfo> xxInfo,
            Dictionary<Field, ItemLayoutInfo> yyInfo)
        {
            if (xxInfo.Count != yyInfo.Count)
                return false;

            foreach (Field field in xxInfo.Keys)
            {
                if (!yyInfo.ContainsKey(field) ||
                    !ItemLayoutInfo.AreEqual(xxInfo[field], yyInfo[field]))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Copies source's entries by reference, so afterwards both layouts share those
        /// ItemLayoutInfo objects and a shift through either shows in both. With
        /// markCollapsedFieldsNotInSource set, entries only this layout has are collapsed, not
        /// removed.
        /// </summary>
        internal void Merge(LayoutInfo source, bool markCollapsedFieldsNotInSource)
        {
            foreach (KeyValuePair<Field, ItemLayoutInfo> kvp in source._info)
            {
                this._info[kvp.Key] = kvp.Value;
            }

            if (markCollapsedFieldsNotInSource)
            {
                foreach (KeyValuePair<Field, ItemLayoutInfo> kvp in this._info)
                {
                    if (!source._info.ContainsKey(kvp.Key))
                        kvp.Value.IsCollapsed = true;
                }
            }
        }

        internal void PackLayout()
        {
            PackLayout(true, true);
        }

        /// <summary>
        /// Removes empty rows and columns by moving each item back by the number of empty slots
        /// before its origin. Collapsed entries count as occupying their cells. Example: columns
        /// {used, empty, empty, used} give running counts {0,1,2,2}, so an item at column 3 moves
        /// to column 1.
        /// </summary>
        internal void PackLayout(bool packColumns, bool packRows)
        {
            int rowCount = 0;
            int columnCount = 0;

            foreach (ItemLayoutInfo itemLayoutInfo in this._info.Values)
            {
                rowCount = Math.Max(rowCount, itemLayoutInfo.Row + itemLayoutInfo.RowSpan);
                columnCount = Math.Max(columnCount, itemLayoutInfo.Column + itemLayoutInfo.ColumnSpan);
            }

            // An empty map, or one whose spans add nothing, leaves nothing to pack.
            if (rowCount == 0 || columnCount == 0)
                return;

            bool[] rows = new bool[rowCount];
            bool[] columns = new bool[columnCount];

            foreach (ItemLayoutInfo itemLayoutInfo in this._info.Values)
            {
                GridUtilities.SetValue(rows,
                    itemLayoutInfo.Row, itemLayoutInfo.RowSpan,
                    true);

                GridUtilities.SetValue(columns,
                    itemLayoutInfo.Column, itemLayoutInfo.ColumnSpan,
                    true);
            }

            int[] shiftRows  = new int[rows.Length];
            int[] shiftColumns = new int[columns.Length];

            // When a direction is not packed its shift array stays all zero, so origins along that
            // axis are unchanged.
            if (packRows)
            {
                for (int i = 0, emptyCount = 0; i < rows.Length; i++)
                {
                    if (!rows[i])
                        emptyCount++;

                    shiftRows[i] = emptyCount;
                }
            }

            if (packColumns)
            {
                for (int i = 0, emptyCount = 0; i < columns.Length; i++)
                {
                    if (!columns[i])
                        emptyCount++;

                    shiftColumns[i] = emptyCount;
                }
            }

            // An item's origin slot is marked used by its own span, so its running count is just
            // the number of empty slots before it.
            foreach (ItemLayoutInfo itemLayoutInfo in this._info.Values)
            {
                itemLayoutInfo.Column -= shiftColumns[itemLayoutInfo.Column];
                itemLayoutInfo.Row -= shiftRows[itemLayoutInfo.Row];
            }
        }

        /// <summary>
        /// Drops entries for fields no longer returned by GetAllFields(true). They are gathered
        /// first because removing from the dictionary while enumerating Keys throws.
        /// </summary>
        internal void RemoveDeletedFields()
        {
            HashSet currentlyVisibleFields = new HashSet();
            currentlyVisibleFields.AddItems(this._fieldLayout.GetAllFields(true));

            List<Field> fieldsToRemove = new List<Field>();
            foreach (Field field in this.Keys)
            {
                if (currentlyVisibleFields.Exists(field) == false)
                    fieldsToRemove.Add(field);
            }

            foreach (Field field in fieldsToRemove)
            {
                this._info.Remove(field);
            }
        }

        /// <summary>
        /// Opens or closes a gap: every entry, collapsed ones included, whose Column (or Row when
        /// insertColumns is false) is at or past startingOrigin moves by delta. ShiftItems(true, 2,
        /// 1) moves everything at column 2 or beyond one column right.
        /// </summary>
        internal void ShiftItems(bool insertColumns, int startingOrigin, int delta)
        {
            if (delta == 0)
                return;

            foreach (KeyValuePair<Field, ItemLayoutInfo> kvp in this._info)
            {
                ItemLayoutInfo item = kvp.Value;
                if (insertColumns)
                {
                    if (item.Column >= startingOrigin)
                        item.Column += delta;
                }
                else if (item.Row >= startingOrigin)
                    item.Row += delta;
            }
        }

        /// <summary>
        /// Pushes each entry's Visibility onto its field only where it differs from the field's
        /// VisibilityInCellArea; fields that already agree are not written.
        /// </summary>
        internal void SynchronizeFieldVisibility()
        {
            foreach (KeyValuePair<Field, ItemLayoutInfo> kvp in this._info)
            {
                Visibility currentVisibilityInLayout = kvp.Key.VisibilityInCellArea;
                Visibility newLinkedVisibility = kvp.Value.Visibility;
                if (currentVisibilityInLayout != newLinkedVisibility)
                    kvp.Key.Visibility = newLinkedVisibility;
            }
        }

        /// <summary>
        /// Moves the given fields from one fixed location to another. It lifts their items out,
        /// compacts them into a block and packs the rest. It then looks for the largest overlap at
        /// which the block fits beside the target area without collisions, opens room for the
        /// remainder and re-inserts the items there.
        /// </summary>
        internal void UpdateFixedLocation( FixedFieldLocation oldLocation, FixedFieldLocation newLocation, IList<Field> fields )
        {
            // An empty list means nothing to move.
            if ( fields.Count == 0 )
                return;

            // If fixed position is not supported, just need to update each item's fixed location.
            if ( !this.AreFixedFieldsSupported )
            {
                // Without fixed-field support only the stored location changes; no item moves.
                foreach ( Field field in fields )
                {
                    ItemLayoutInfo item;
                    if ( this._info.TryGetValue( field, out item ) )
                        item._fixedLocation = newLocation;
                }

                return;
            }

            // Horizontal layouts move items by row, vertical ones by column; the perpendicular
            // axis is left alone.
            bool swap = this._fieldLayout.IsHorizontal;
            FixedLocationComparer comparer = new FixedLocationComparer( swap );

            // Get a snap shot of the current number of logical rows and columns (including fixed items).
            // Since if fixed positions are changing, the additional fixed area cannot grow the number
            // of rows or columns.
            int rowOrColumnCount = swap
                    ? this.GetLogicalColumnCount()
                : this.GetLogicalRowCount();

            List<ItemLayoutInfo> toFix = new List<ItemLayoutInfo>();
            Dictionary<ItemLayoutInfo, Field> mostRemoved = new Dictionary<ItemLayoutInfo, Field>();

            // Get the positions of the fields that are changing. We will need these later to reposition
            // them.
            int minRowOrColumn = 0;
            int maxRowOrColumn = 0;
            int lastIndex = fields.Count - 1;
            // Walks backwards so RemoveAt can drop fields that have no entry, which also removes
            // them from the caller's list. Each item leaves _info so later collision checks see
            // only the remaining items, and mostRemoved remembers its field for re-insertion.
            for ( int i = lastIndex; i >= 0; i-- )
            {
                Field field = fields[ i ];

                ItemLayoutInfo item = this[ field ];
                if ( item == null )
                {
                    fields.RemoveAt( i );
                    continue;
                }

                // Save the item position and remove it from the layout.
                toFix.Add( item );
                mostRemoved[ item ] = field;
                this._info.Remove( field );

                // Span of the moved items along the logical axis, as start and exclusive end; the
                // last field in the list seeds both values.
                int thisItemMin = swap ? item.Row : item.Column;
                int thisItemMax = thisItemMin + (swap ? item.RowSpan : item.ColumnSpan);
                if ( i == lastIndex )
                {
                    minRowOrColumn = thisItemMin;
                    maxRowOrColumn = thisItemMax;
                }
                else
                {
                    minRowOrColumn = Math.Min( minRowOrColumn, thisItemMin );
                    maxRowOrColumn = Math.Max( maxRowOrColumn, thisItemMax );
                }
            }

            if ( toFix.Count == 0)
                return;

            // Sort the positions of the fields that need to be fixed.
            toFix.Sort( comparer );

            // Create a temporary variable that represents the combined empty rows and columns
            // of a sub layout formed by the fields changing fixed positions.
            List<bool[]> emptySpots = new List<bool[]>( );

            // outerSize represents the number of rows if the item is Top or the numer of columns
            // if the item is Left.
            int outerSize = rowOrColumnCount;

            // Iterate over all rows or columns that are occupied by the fields that are being fixed.
            for ( int innerIndex = maxRowOrColumn - minRowOrColumn -1; innerIndex >= 0; innerIndex-- )
            {
                bool[] emptyCells = new bool[outerSize];
                bool found = false;

                // Now go through all the cells in the row or column of the field layout that is being checked.
                for ( int outerIndex = 0; outerIndex < outerSize; outerIndex++ )
                {
                    // and check all the items that are being fixed to see if they occupy
                    // any of these cells.
                    for ( int j = 0; j < toFix.Count; j++ )
                    {
                        ItemLayoutInfo itemLayout = toFix[ j ];

                        int column = swap ? outerIndex : innerIndex + minRowOrColumn;
                        int row = swap ? innerIndex + minRowOrColumn : outerIndex;
                        if ( !itemLayout.Contains( column, row ) )
                            continue;

                        emptyCells[ outerIndex ] = true;
                        found = true;
                        break;
                    }
                }

                // If any of the items being fixed occupies this row or column, remember its cells.
                if ( found )
                {
                    // Inserting at the front while walking backwards leaves emptySpots in
                    // ascending slice order; index i describes the block's i-th slice.
                    emptySpots.Insert( 0, emptyCells );
                    continue;
                }

                // Other wise, just shift-up or shift-left all the other items.
                for ( int i = 0; i < toFix.Count; i++ )
                {
                    ItemLayoutInfo item = toFix[ i ];
                    if ( !swap && item.Column > innerIndex + minRowOrColumn )
                        item.Column -= 1;
                    else if ( swap && item.Row > innerIndex + minRowOrColumn )
                        item.Row -= 1;
                }
            }

            // Now that all the old positions of the fields that are being fixed have been packed.
            // We can figure out where to fix them. Remember how many empty cells we have.
            maxRowOrColumn = emptySpots.Count + minRowOrColumn;

            // Figure out how many rows and columns we have now.
            int maxCount = maxRowOrColumn - minRowOrColumn;

            // Pack the layout. Remember the removed spot are not packed yet.
            this.PackLayout(!swap, swap );

            // Figure out the sorted postions of all the existing visible layout items.
            List<ItemLayoutInfo> list = new List<ItemLayoutInfo>( this.Values );
            list.Sort( comparer );

            // Figure out the minimum and maximum rows and columns of the fixed locations.
            int maxFixedRowOrColumn = 0;
            int minRowOrColumnOfFixed = 0;
            int maxRowOrColumnOfFixed = 0;

            for ( int i = 0, count = list.Count; i < count; i++ )
            {
                ItemLayoutInfo item = list[ i ];

                // Skip collapsed items.
                if ( item.IsCollapsed )
                    continue;

                int startOrigin = swap ? item.Row : item.Column;
                int endOrigin = startOrigin + (swap ? item.RowSpan : item.ColumnSpan);

                maxFixedRowOrColumn = Math.Max( endOrigin, maxFixedRowOrColumn );

                // Far-fixed items raise both bounds to their end; near-fixed items raise the
                // maximum and can only lower the minimum below its starting 0 through a negative
                // origin. Scrollable items feed neither bound.
                switch ( item._fixedLocation )
                {
                    case FixedFieldLocation.FixedToFarEdge:
                        maxRowOrColumnOfFixed = Math.Max( maxRowOrColumnOfFixed, endOrigin );
                        minRowOrColumnOfFixed = Math.Max( minRowOrColumnOfFixed, endOrigin );
                        break;
                    case FixedFieldLocation.FixedToNearEdge:
                        minRowOrColumnOfFixed = Math.Min( minRowOrColumnOfFixed, startOrigin );
                        maxRowOrColumnOfFixed = Math.Max( maxRowOrColumnOfFixed, endOrigin );
                        break;
                }
            }

            // Figure out where to start fixing the new location.
            int start = 0;
            bool useStart;

            // start is the anchor slice. With useStart the block is placed from start and merged
            // backwards into the slices before it; otherwise it is placed from start and its tail
            // is merged into the slices that follow. Leaving the far edge for scrollable anchors
            // at the far bound, and any other move to scrollable anchors at the near bound.
            switch ( newLocation )
            {
                case FixedFieldLocation.FixedToNearEdge:
                    start = minRowOrColumnOfFixed;
                    useStart = true;
                    break;
                case FixedFieldLocation.FixedToFarEdge:
                    start = maxRowOrColumnOfFixed;
                    useStart = false;
                    break;
                default:
                case FixedFieldLocation.Scrollable:
                    if ( oldLocation == FixedFieldLocation.FixedToFarEdge )
                    {
                        start = maxRowOrColumnOfFixed;
                        useStart = true;
                    }
                    else
                    {
                        start = minRowOrColumnOfFixed;
                        useStart = false;
                    }
                    break;
            }

            // Now decrement the maximum row or column to see if the free rows or columns for the items that
            // are being fixed can be merged with the space occupied by the existing fixed locations.
            for ( ; maxCount >= 0; maxCount-- )
            {
                bool canStack = true;

                // Go through the rows of columns of the field layout that is being fixed.
                for ( int i = 0; i < emptySpots.Count; i++ )
                {
                    // If we are working with the Near edge (Top/Left), check to see if the array index
                    // in question falls with the desired range. If it does not, there is no point in further
                    // investigation.
                    if ( useStart && i >= maxCount )
                        continue;

                    // If we are working with the Far edge (Bottom/Right), check to see if the array index
                    // in question falls with the desired range. If it does not, there is no point in further
                    // investigation.
                    if ( !useStart && i < emptySpots.Count - maxCount )
                        continue;

                    bool[] row = emptySpots[ i ];
                    for ( int j = 0; j < row.Length; j++ )
                    {
                        // If the cell is not occupied by an item being fixed, skip it.
                        if ( !row[ j ] )
                            continue;

                        // calculate the start of the obstructing field area.
                        int newRowOrColumnIndex = start;
                        if ( useStart )
                        {
                            // With useStart, slice i lands at start - maxCount + i. Example: start
                            // 0, maxCount 1 and i 0 give -1, which the range test below rejects.
                            newRowOrColumnIndex += -maxCount + i;
                        }
                        else if ( !useStart )
                        {
                            // Without useStart, the last maxCount slices line up with the items
                            // that will sit just past the opened gap.
                            newRowOrColumnIndex += i - (emptySpots.Count - maxCount);
                        }

                        // Convert the logical column and row coordinates into actual
                        // absolutes.
                        int outerIndex = newRowOrColumnIndex;
                        int innerIndex = j;
                        // Horizontal layouts keep the logical index in the row position, so the
                        // pair is exchanged back into column and row.
                        if ( swap )
                            GridUtilities.SwapValues( ref outerIndex, ref innerIndex );

                        // If they are out of range, we should stop.
                        if ( outerIndex < 0 || innerIndex < 0 )
                        {
                            canStack = false;
                            break;
                        }

                        // Check all other items to see if they obstruct the place where
                        // we want to fix the items to.
                        foreach ( KeyValuePair<Field, ItemLayoutInfo> kvp in this._info )
                        {
                            ItemLayoutInfo itemLayout = kvp.Value;
                            if ( itemLayout.IsCollapsed )
                                continue;

                            int column = outerIndex;
                            int row1 = innerIndex;
                            if ( itemLayout.Contains( column, row1 ) )
                            {
                                canStack = false;
                                break;
                            }
                        }

                        // Break out of the inner loop in case one item was obstructing.
                        if ( !canStack )
                            break;
                    }

                    // Break out of the outer loop in case one item was obstructing.
                    if ( !canStack )
                        break;
                }

                // If we found an empty spot for all the fields.
                if ( canStack )
                {
                    // The slices that could not be merged still need room. Example: moving one
                    // 1-wide item of a vertical layout to the near edge with start 0 fails at
                    // maxCount 1, succeeds at 0, shifts every item at column 0 or beyond right by
                    // one, and puts the item at column 0.
                    int delta = emptySpots.Count - maxCount;
                    int shiftStart = start;

                    // shift all other items to create an empty spot.
                    this.ShiftItems( !swap, shiftStart, delta );

                    // fix the items.
                    for ( int i = 0; i < toFix.Count; i++ )
                    {
                        ItemLayoutInfo item = toFix[ i ];
                        int targetCol = start;

                        if ( useStart )
                        {
                            // Keeps each item's offset within the compacted block, moved back by
                            // the merged slice count.
                            targetCol += -maxCount + ((!swap ? item.Column : item.Row) - minRowOrColumn);
                        }
                        else if ( !useStart )
                        {
                            targetCol += ((!swap ? item.Column : item.Row) - minRowOrColumn);
                        }


                        // The perpendicular coordinate is kept, so each item stays in its own row
                        // (or column) across the move.
                        int targetRow = !swap ? item.Row : item.Column;

                        if ( swap )
                            GridUtilities.SwapValues( ref targetCol, ref targetRow );

                        item.Column = targetCol;
                        item.Row = targetRow;
                        item._fixedLocation = newLocation;
                        // Re-inserts the same object under its original field, now carrying the
                        // new fixed location.
                        this._info[ mostRemoved[ item ] ] = item;
                    }

                    break;
                }
            }

            // Final cleanup: re-separates all fixed areas, then packs both axes.
            this.EnsureFixedLocationsDontOverlap();
            this.PackLayout();
        }

        /// <summary>
        /// When the map has drifted from the fields' grid positions or has overlapping items or
        /// fixed areas, it re-separates fixed areas and then moves items whose stored location
        /// differs from the field's. Otherwise it just adopts each field's FixedLocation. The
        /// checks short-circuit from left to right.
        /// </summary>
        internal void VerifyTemplateGeneratorLayout()
        {
            if ( this.HasPositionsChanged() || this.HasOverlappingItems() || this.HasOverlappingFixedAreas() )
            {
                this.EnsureFixedLocationsDontOverlap();
                this.EnsureFixedLocationsInSync();
            }
            else
            {
                foreach ( var kvp in _info )
                {
                    kvp.Value._fixedLocation = kvp.Key.FixedLocation;
                }
            }
        }

        #endregion //Internal Methods

        #endregion //Methods

        #region Nested Data Structures

        #region CollapsedItemsPositionManager Class

        /// <summary>
        /// Places collapsed items after a drag so they keep their place relative to visible
        /// neighbours. It pairs each field's position before the change with its entry in the new
        /// layout and adjusts only the new entries of collapsed items that did not move.
        /// </summary>
        internal class CollapsedItemsPositionManager
        {
            #region Class Variables

            /// <summary>
            /// Pair for the dragged field, or null; OffsetCollapsedItems does nothing without it.
            /// </summary>
            private ItemInfo _dragItemInfo;
            private bool _onlyVisibilityChanged;
            private LayoutInfo _newLayoutInfo;
            /// <summary>
            /// True when cells auto-arrange top to bottom; lines are then columns instead of rows
            /// when searching for neighbours.
            /// </summary>
            private bool _verticalLayout;
            private List<ItemInfo> _items = new List<ItemInfo>();

            #endregion Class Variables

            #region Nested Class

            /// <summary>
            /// The position one field had before the change, its entry in the new layout, and the
            /// field itself.
            /// </summary>
            private class ItemInfo
            {
                internal ItemLayoutInfo _origItemInfo;
                internal ItemLayoutInfo _newItemInfo;
                internal Field _field;

                internal ItemInfo(ItemLayoutInfo origItemInfo, ItemLayoutInfo newItemInfo, Field field)
                {
                    this._origItemInfo = origItemInfo;
                    this._newItemInfo = newItemInfo;
                    this._field = field;
                }

                internal bool HasPositionChanged
                {
                    get { return !ItemLayoutInfo.HasSamePosition(this._origItemInfo, this._newItemInfo); }
                }

                /// <summary>
                /// Original minus new, so a positive value means the item moved left; subtracting
                /// it from another original column repeats the same move.
                /// </summary>
                internal int DeltaColumn
                {
                    get { return this._origItemInfo.Column - this._newItemInfo.Column; }
                }

                internal int DeltaRow
                {
                    // Original minus new, so a positive value means the item moved up.
                    get { return this._origItemInfo.Row - this._newItemInfo.Row; }
                }
            }

            #endregion Nested Class

            #region Constructor

            internal CollapsedItemsPositionManager(LayoutInfo newLayoutInfo, Field dragField, bool onlyVisibilityChanged)
            {
                var fieldLayout = newLayoutInfo != null ? newLayoutInfo._fieldLayout : null;
                // GetFieldLayoutInfo(true, false) supplies the positions before the change that
                // every pair compares against.
                LayoutInfo backupLayout = fieldLayout != null
                    ? fieldLayout.GetFieldLayoutInfo(true, false)
                    : null;
                this._onlyVisibilityChanged = onlyVisibilityChanged;
                this._newLayoutInfo = newLayoutInfo;
                this._verticalLayout = newLayoutInfo != null ? AutoArrangeCells.TopToBottom == newLayoutInfo._fieldLayout.AutoArrangeCellsResolved : false;

                if (newLayoutInfo != null && backupLayout != null)
                {
                    foreach (KeyValuePair<Field, ItemLayoutInfo> kvp in backupLayout._info)
                    {
                        Field field = kvp.Key;
                        ItemLayoutInfo origInfo = kvp.Value;

                        // A field missing from the new layout gets a collapsed clone of its
                        // original entry, which also adds that entry to newLayoutInfo, so every
                        // original field has a pair.
                        ItemLayoutInfo newInfo = newLayoutInfo[field];
                        if ( newInfo == null )
                        {
                            newInfo = origInfo.Clone();
                            newInfo.IsCollapsed = true;
                            newLayoutInfo[field] = newInfo;
                        }

                        ItemInfo itemInfo = new ItemInfo(origInfo, newInfo, field);
                        this._items.Add(itemInfo);

                        if (field == dragField)
                            this._dragItemInfo = itemInfo;
                    }
                }
            }

            #endregion Constructor

            #region Methods

            /// <summary>
            /// Steps from index towards the start or the end of the sorted list and returns the
            /// first visible, non-drag item on the same original row (or column when vertical); -1
            /// once the line or the list runs out.
            /// </summary>
            private int GetItemPrevNext(List<ItemInfo> list, int index, bool prev)
            {
                int count = list.Count;
                ItemInfo origItem = list[index];
                int dir = prev ? -1 : 1;
                index += dir;

                while (index >= 0 && index < count)
                {
                    ItemInfo itemInfo = list[index];

                    if (_verticalLayout ? itemInfo._origItemInfo.Column != origItem._origItemInfo.Column : itemInfo._origItemInfo.Row != origItem._origItemInfo.Row)
                        break;

                    if (!itemInfo._origItemInfo.IsCollapsed && itemInfo != this._dragItemInfo)
                        return index;

                    index += dir;
                }

                return -1;
            }

            /// <summary>
            /// Sorts pairs along lines, then for each unmoved collapsed item picks a target from
            /// the drag item or from its visible neighbours on the same line and rewrites its new
            /// position.
            /// </summary>
            internal void OffsetCollapsedItems()
            {
                if (this._dragItemInfo != null)
                {
                    List<ItemInfo> list = this._items;

                    // Orders by original line, then by position within the line, so an item's list
                    // neighbours are its neighbours on the screen line.
                    CoreUtilities.SortMergeGeneric<ItemInfo>(list, CoreUtilities.CreateComparer<ItemInfo>(
                        delegate(ItemInfo x, ItemInfo y)
                        {
                            int res;
                            if ( _verticalLayout )
                            {
                                res = x._origItemInfo.Column.CompareTo( y._origItemInfo.Column );
                                if ( res == 0 )
                                {
                                    res = x._origItemInfo.Row.CompareTo( y._origItemInfo.Row );
                                }
                            }
                            else
                            {
                                res = x._origItemInfo.Row.CompareTo( y._origItemInfo.Row );
                                if ( res == 0 )
                                {
                                    res = x._origItemInfo.Column.CompareTo( y._origItemInfo.Column );
                                }
                            }

                            // Items at the same original cell fall back to the field's
                            // IndexForCompare.
                            if ( res == 0 )
                                res = x._field.IndexForCompare.CompareTo( y._field.IndexForCompare );

                            return res;
                        }
                        ));


                    // Taken after sorting, so it can be compared with the loop index to tell items
                    // before the drag item from items after it.
                    int dragIndex = list.IndexOf(this._dragItemInfo);

                    for (int i = 0, cnt = list.Count; i < cnt; i++)
                    {
                        ItemInfo itemInfo = list[i];

                        if (itemInfo == this._dragItemInfo)
                            continue;

                        // Visible items and the drag item are positioned by the drag itself; only
                        // items that were collapsed are adjusted here.
                        if (!itemInfo._origItemInfo.IsCollapsed)
                            continue;

                        // only process items that have no position change
                        if (!ItemLayoutInfo.AreEqual(itemInfo._origItemInfo, itemInfo._newItemInfo))
                            continue;

                        bool handled = false;
                        int prevItemIndex = this.GetItemPrevNext(list, i, true);
                        int nextItemIndex = this.GetItemPrevNext(list, i, false);
                        ItemInfo prevItemInfo = prevItemIndex >= 0 ? list[prevItemIndex] : null;
                        ItemInfo nextItemInfo = nextItemIndex >= 0 ? list[nextItemIndex] : null;

                        // All adjusting is done inside this branch, so when more than visibility
                        // changed no collapsed item is moved.
                        if (this._onlyVisibilityChanged)
                        {
                            // if the added/removed items originally has the same position as the drag item
                            if (ItemLayoutInfo.HasSamePosition(this._dragItemInfo._origItemInfo, itemInfo._origItemInfo))
                            {
                                // and if the drag item is not between this one and earlier one
                                if (prevItemIndex < 0 || dragIndex >= prevItemIndex)
                                {
                                    // and if the drag item is not between this one and later one
                                    if (nextItemIndex < 0 || dragIndex <= nextItemIndex)
                                    {
                                        // then offset the changed items based on the possible drag offset
                                        if ( this._verticalLayout  )
                                        {
                                            // Items sorted after the drag item go one past its new
                                            // RowBottom; those before it take its new Row, so
                                            // collapsed items keep their side of the drag item.
                                            int row = i > dragIndex
                                                ? this._dragItemInfo._newItemInfo.RowBottom + 1
                                                : this._dragItemInfo._newItemInfo.Row;

                                            // account for cases where the new row is < 0 and if that would happen
                                            // just use 0.
                                            itemInfo._newItemInfo.Row = Math.Max(0, row);
                                        }
                                        else
                                        {
                                            int column = i > dragIndex
                                                ? this._dragItemInfo._newItemInfo.ColumnRight + 1
                                                : this._dragItemInfo._newItemInfo.Column;

                                            // account for cases where the new column is < 0 and if that would happen
                                            // just use 0.
                                            itemInfo._newItemInfo.Column = Math.Max(0, column);
                                        }

                                        handled = true;
                                    }
                                }
                            }

                            // No drag-based placement applied, so the move is copied from the
                            // neighbours as a delta.
                            if (!handled)
                            {
                                int deltaColumn = 0;
                                int deltaRow = 0;

                                // Find the surrounding elements that are the same delta from the new position as
                                // this one is.
                                if (prevItemInfo != null &&
                                    ItemLayoutInfo.HasSamePosition(itemInfo._origItemInfo, prevItemInfo._origItemInfo))
                                {
                                    deltaColumn = prevItemInfo.DeltaColumn;
                                    deltaRow = prevItemInfo.DeltaRow;
                                }
                                else if (nextItemInfo != null &&
                                    ItemLayoutInfo.HasSamePosition(itemInfo._origItemInfo, nextItemInfo._origItemInfo))
                                {
                                    deltaColumn = nextItemInfo.DeltaColumn;
                                    deltaRow = nextItemInfo.DeltaRow;
                                }
                                else
                                {
                                    // If the previous and next items moved by the same delta and the space
                                    // between them did not shrink, use that delta.
                                    if (prevItemInfo != null && nextItemInfo != null
                                         && prevItemInfo.DeltaRow == nextItemInfo.DeltaRow
                                         && prevItemInfo.DeltaColumn == nextItemInfo.DeltaColumn)
                                    {
                                        if (this._verticalLayout ? Math.Abs(prevItemInfo._origItemInfo.Row - nextItemInfo._origItemInfo.Row) <= Math.Abs(prevItemInfo._newItemInfo.Row - nextItemInfo._newItemInfo.Row)
                                                  : Math.Abs(prevItemInfo._origItemInfo.Column - nextItemInfo._origItemInfo.Column) <= Math.Abs(prevItemInfo._newItemInfo.Column - nextItemInfo._newItemInfo.Column))
                                        {
                                            // The neighbours moved together and the gap between
                                            // them did not shrink, so the item between them takes
                                            // the same delta.
                                            deltaColumn = prevItemInfo.DeltaColumn;
                                            deltaRow = prevItemInfo.DeltaRow;
                                            goto Adjust;
                                        }
                                    }

                                    // Uses the next neighbour unless the previous one is strictly
                                    // closer along the line; when only one exists, that one is
                                    // used.
                                    ItemInfo otherItemInfo = nextItemInfo != null ? nextItemInfo : prevItemInfo;
                                    if (prevItemInfo != null && nextItemInfo != null)
                                    {
                                        // if our origin row is closer to the previous item's origin row than the
                                        // next item's origin row
                                        if (this._verticalLayout ? Math.Abs(itemInfo._origItemInfo.Row - prevItemInfo._origItemInfo.Row) < Math.Abs(nextItemInfo._origItemInfo.Row - itemInfo._origItemInfo.Row)
                                                : Math.Abs(itemInfo._origItemInfo.Column - prevItemInfo._origItemInfo.Column) < Math.Abs(nextItemInfo._origItemInfo.Column - itemInfo._origItemInfo.Column))
                                            otherItemInfo = prevItemInfo;
                                    }

                                    // Only the along-line delta is borrowed, and only when the
                                    // neighbour's cross-line delta matches this item's.
                                    if (this._verticalLayout)
                                    {
                                        if (otherItemInfo != null && otherItemInfo.DeltaColumn == itemInfo.DeltaColumn)
                                            deltaRow = otherItemInfo.DeltaRow;
                                    }
                                    else if (otherItemInfo != null && otherItemInfo.DeltaRow == itemInfo.DeltaRow)
                                        deltaColumn = otherItemInfo.DeltaColumn;
                                }
                             // Applies the delta to the original origin, clamped at 0. Example: a
                             // neighbour moved from row 5 to row 3 (DeltaRow 2), so an item
                             // originally at row 6 gets row 4.
                             Adjust:
                                itemInfo._newItemInfo.Column = Math.Max(0, itemInfo._origItemInfo.Column - deltaColumn);
                                itemInfo._newItemInfo.Row = Math.Max(0, itemInfo._origItemInfo.Row - deltaRow);
                            }
                        }
                    }
                }
            }

            #endregion Methods
        }

        #endregion CollapsedItemsPositionManager Class

        #region OriginComparer Class

        /// <summary>
        /// Orders items by origin along one axis. Among equal origins the drag item comes first,
        /// then smaller spans, which decides who gets pushed in the overlap passes.
        /// </summary>
        internal class OriginComparer : IComparer<ItemLayoutInfo>, IComparer
        {
            #region Class Members

            /// <summary>
            /// True compares rows and row spans; false compares columns and column spans.
            /// </summary>
            private bool _rowWise;
            /// <summary>
            /// Item that wins ties at equal origin; null means no item gets special treatment.
            /// </summary>
            private ItemLayoutInfo _dragItem;

            #endregion Class Members

            #region Constructor
            public OriginComparer(bool rowWise, ItemLayoutInfo dragItem)
            {
                this._rowWise = rowWise;
                this._dragItem = dragItem;
            }

            #endregion Constructor

            #region IComparer Implementation
            /// <summary>
            /// Non-generic form for sorts that need IComparer; casts and defers to the typed
            /// overload.
            /// </summary>
            public int Compare(object x, object y)
            {
                return this.Compare((ItemLayoutInfo)x, (ItemLayoutInfo)y);
            }

            public int Compare(ItemLayoutInfo x, ItemLayoutInfo y)
            {
                // Equal origins and equal spans between two non-drag items return 0, so their
                // relative order is left to the sort.
                Debug.Assert(x != null && y != null, "Invalid parameters for OriginComparer");
                int origComp = this._rowWise ? x.Row.CompareTo(y.Row) : x.Column.CompareTo(y.Column);

                // if the origs are different or both items are the same then just return the comparison
                if (0 != origComp || x == y)
                    return origComp;

                // if x is the drag item, it should always come first (i.e. it is considered smaller)
                if (x == this._dragItem)
                    return -1;
                // y is just the opposite case
                else if (y == this._dragItem)
                    return 1;

                // now compare based on the relevant span
                return this._rowWise ? x.RowSpan.CompareTo(y.RowSpan) : x.ColumnSpan.CompareTo(y.ColumnSpan);
            }
            #endregion IComparer Implementation
        }

        #endregion OriginComparer Class

        #region FixedLocationComparer Class

        /// <summary>
        /// Groups items by fixed location first, then by origin along the logical axis, then by
        /// span; EnsureFixedLocationsDontOverlap and UpdateFixedLocation rely on each location
        /// forming one contiguous run.
        /// </summary>
        private class FixedLocationComparer : IComparer<ItemLayoutInfo>
        {
            /// <summary>
            /// True orders by row and row span, as used for horizontal layouts; false by column and
            /// column span.
            /// </summary>
            private bool _byRow;

            internal FixedLocationComparer( bool byRow )
            {
                this._byRow = byRow;
            }

            #region IComparer<ItemLayoutInfo> Members

            int IComparer<ItemLayoutInfo>.Compare( ItemLayoutInfo x, ItemLayoutInfo y )
            {
                // The order of the fixed locations is whatever GridUtilities.Compare gives for the
                // enum values.
                int comparison = GridUtilities.Compare( x._fixedLocation, y._fixedLocation );
                if ( comparison == 0 )
                {
                    comparison = this._byRow ? x.Row.CompareTo( y.Row ) : x.Column.CompareTo( y.Column );
                    if ( comparison == 0 )
                        comparison = this._byRow ? x.RowSpan.CompareTo( y.RowSpan ) : x.ColumnSpan.CompareTo( y.ColumnSpan );
                }
                return comparison;
            }

            #endregion
        }

        #endregion //FixedLocationComparer Class

        #endregion //Nested Data Structures
    }

    #endregion //LayoutInfo Class
}
