/*
 * Defines an internal ResourceDictionary subclass that adds no members of its own.
 */
namespace Infragistics.Windows.Themes
{
    using System.Windows;

    internal class ResourceHolder : ResourceDictionary
    {
        /// <summary>
        /// Does nothing beyond the base ResourceDictionary constructor.
        /// </summary>
        internal ResourceHolder()
        {
        }
    }
}
