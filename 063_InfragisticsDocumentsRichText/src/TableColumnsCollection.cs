/*
 * Collection of TableColumn objects that stores no properties of its own, so its property map
 * holds only the base entries.
 */
namespace Infragistics.Documents.RichText
{
    public class TableColumnsCollection : RichTextObjectCollectionBase<TableColumn>
    {
        internal override RichTextObjectBase.StorageProps.Info PropsInfo { get { return StorageProps.Info.Instance; } }
        internal static class StorageProps
        {
            internal class Info : RichTextObjectBase.StorageProps.Info
            {
                internal static readonly Info Instance = new Info();

                internal override RichTextObjectBase CreateNew() { return new TableColumnsCollection(); }
                /// <summary>
                /// Unlike the style and tab-stop collections, it gets a PropertyResolver over
                /// itself rather than null.
                /// </summary>
                internal override PropertyResolverBase CreateResolver(object target) { return new PropertyResolver<TableColumnsCollection>((TableColumnsCollection)target); }

                protected override void Initialize(IMap<int, StoragePropsInfo.PropInfo> map)
                {
                    base.Initialize(map);

                    var props = new StoragePropsInfo.PropInfo[0];
                    
                    StoragePropsInfo.FillMap(props, map);
                }
            }
        }
    }
}
