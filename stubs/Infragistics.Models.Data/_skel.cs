namespace Infragistics.Models.Data
{
    public class DataObject {}
    public class DataType : DataObject {}
    public abstract class DataMember : DataObject {}
    public enum DataMemberType { Property, Event, Bindings }
    public enum DataTypeKind { CompositeType, PrimitiveType }
    [System.Flags] public enum DataPropertyFlags { None }
    public class DataPropertyFlagsDataType {}
    public interface IDataCollection {}
    public class DataCollection<T> : DataObject, IDataCollection {}
    public class DataCollectionChangedEventArgs : System.EventArgs {}
    public enum DataCollectionChangedAction { Clear }
    public class DataCollectionCreatedEventArgs : System.EventArgs {}
    public static class DataEventManager {}
    public static class DataActionManager {}
    public class DataAction : DataMember {}
    public static class DataDependencyManager {}
    public class DataDependency {}
    public class DataDependencyList {}
    public interface IDataProxy {}
    public interface IDataProxy<T> : IDataProxy {}
    public interface IDataProxyExtensionProperty {}
    public interface IDataProxyMemberProperty {}
    public interface IDataProxyReferenceProperty<T> {}
    public interface IDataObjectProxyTargetModifier<T1,T2> {}
    public class DataProxyCollection<T> : DataObject {}
    public class DataPropertyValue<T> {}
    public class DataPropertyExpression<T1,T2> {}
    public class WeakHashtable<TKey,TValue> {}
    public interface IDataTypeLoader {}
    public interface IDataEventCommandSerializer {}
    public class DataObjectAttachedEventArgs : System.EventArgs {}
    public class DataObjectDetachedEventArgs : System.EventArgs {}
    public interface IActionInvoker {}
    public interface ICustomEventHandler<T> {}
    public interface IDataUnbindable {}
    public interface IConvertContext {}
    public interface IDataConverter {}
    static class SR {}
    public class DataXmlnsDefinitionAttribute : System.Attribute {}
}
namespace Infragistics.Models.Data.Bindings
{
    public enum DataBindingMode { OneTime, SourceToTarget, TwoWay, SourceItems, SourceEvent, When, TargetSubscribe }
}
namespace Infragistics.Models.Data.Bindings.Evaluation
{
    public interface IEvaluationDependency {}
    public interface IEvaluationSource {}
    public interface IEvaluationObserver : IEvaluationDependency {}
    public interface IEvaluationCustomObserver {}
}
namespace Infragistics.Models.Data.Serialization
{
    public interface IDataPropertyWriter {}
    public abstract class DataSerializer {}
    public interface IDataSerializationContext {}
    public interface IDataDocumentProvider {}
    public enum DataXmlFormat { Any, ModelsXml, Xaml }
    public class DataXmlNamespaceTable {}
    public interface IDataBindingsSerializer {}
    public interface IDataReferenceListener {}
    public interface IDataReferenceCollector {}
    public interface IDataCustomWriter {}
    public interface IDataCustomReader {}
}
namespace Infragistics.Models.Data.Serialization.Migration
{
    public interface IDataXmlMigrator {}
    public interface IDataXmlReaderMigrator : IDataXmlMigrator {}
    public interface IDataXmlDomMigrator : IDataXmlMigrator {}
    public enum MigrationError { NoAvailableMigrationPath }
}
namespace Infragistics.Models.Data.Transactions
{
    public interface ITransactionManager {}
    public class DataTransaction {}
    public class DataTransactionEventArgs : System.EventArgs {}
    public interface IDataDocumentContext {}
}
namespace Infragistics.Models.Data.Adapters
{
    public interface IAdapterFactory {}
    public interface IAdapterFactory<TSource,TTarget> : IAdapterFactory {}
    public interface IAdapterRegistry {}
    public interface IAdapted<T> {}
    public interface IAdaptTo<TSource,TTarget> {}
}
namespace Infragistics.Models.Data.Clone
{
    public class CloneWriter {}
    public class CloneRuleMetadata {}
}
namespace Infragistics.Models.Resource
{
    static class SR {}
}
