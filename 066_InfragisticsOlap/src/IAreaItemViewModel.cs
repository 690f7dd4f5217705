/*
 * Minimal contract for anything shown as an item in an area: a read-only display caption.
 */
using System;

namespace Infragistics.Olap
{
    public interface IAreaItemViewModel
    { 
        String Caption
        { 
            get;
        }
    }
}
