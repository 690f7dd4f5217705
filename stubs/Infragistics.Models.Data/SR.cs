// Stands in for the string resources (SR) of this assembly, absent from the first commit:
// the keys the code reads, each with a plain message made from its name and arguments.
namespace Infragistics.Models.Data
{
	internal static class SR
	{
		public static string ActionBindingCannotBeUsedWithActionsWithoutAssociatedEvent(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Action binding cannot be used with actions without associated event: {0}", arg0); }
		public static string AdaptSourceTypeMissingMethod(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Adapt source type missing method: {0} {1}", arg0, arg1); }
		public static string AdaptTypeMustBeAnInterface(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Adapt type must be an interface: {0}", arg0); }
		public static string AdapterRegistryAdapterTypeMustBeSubtypeofTargetType { get { return "Adapter registry adapter type must be subtypeof target type."; } }
		public static string AdapterRegistryAdapterTypeMustHaveASingleArgumentConstructorOrProvideADependenciesFactory { get { return "Adapter registry adapter type must have asingle argument constructor or provide adependencies factory."; } }
		public static string AdapterRegistryAdapterTypeMustHaveASingleConstructor { get { return "Adapter registry adapter type must have asingle constructor."; } }
		public static string AdapterRegistryAdapterTypeMustReceiveTheAdaptedTypeAsFirstArgumentuctor { get { return "Adapter registry adapter type must receive the adapted type as first argumentuctor."; } }
		public static string AdapterRegistryMustBeFrozenBeforeAccessingAdapters { get { return "Adapter registry must be frozen before accessing adapters."; } }
		public static string AdapterRegistryMustBeUnfrozenBeforeAddingNewAdapter { get { return "Adapter registry must be unfrozen before adding new adapter."; } }
		public static string AdapterRegistryNoAvailableAdapter(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Adapter registry no available adapter: {0}", arg0); }
		public static string AssemblyNotFound(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Assembly not found: {0}", arg0); }
		public static string BindNotSupportedInEvaluation { get { return "Bind not supported in evaluation."; } }
		public static string CannotSetCalculatedProperty(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Cannot set calculated property: {0}", arg0); }
		public static string CannotSetCollectionProperty(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Cannot set collection property: {0}", arg0); }
		public static string CannotSetParentProperty(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Cannot set parent property: {0}", arg0); }
		public static string CannotSetParentPropertyProperty { get { return "Cannot set parent property property."; } }
		public static string CantDetachFromAnUnregisteredParent(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Cant detach from an unregistered parent: {0}", arg0); }
		public static string CantRegisterAssemblyUnderNameTheAssemblyIsAlreadyRegisteredUnderThatName(object arg0, object arg1, object arg2) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Cant register assembly under name the assembly is already registered under that name: {0} {1} {2}", arg0, arg1, arg2); }
		public static string CouldntFindDataTypeForType(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Couldnt find data type for type: {0} {1}", arg0, arg1); }
		public static string CreateInstanceNotSupported(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Create instance not supported: {0}", arg0); }
		public static string DataEventCommandSerializerNotDefined { get { return "Data event command serializer not defined."; } }
		public static string DataReferenceNotResolvedAndLoaderNotDefined(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Data reference not resolved and loader not defined: {0}", arg0); }
		public static string DataTypeDoesntHaveAContentProperty(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Data type doesnt have acontent property: {0}", arg0); }
		public static string DataTypeDoesntHaveDataTypeInstanceField(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Data type doesnt have data type instance field: {0} {1}", arg0, arg1); }
		public static string DataTypeLoaderAlreadyRegistered(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Data type loader already registered: {0}", arg0); }
		public static string DataTypeLoaderNotRegistered(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Data type loader not registered: {0}", arg0); }
		public static string DataTypeNotFoundInXmlNamespace(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Data type not found in xml namespace: {0} {1}", arg0, arg1); }
		public static string DependenciesFactoryMoreFirstArgumentsThanActualArguments { get { return "Dependencies factory more first arguments than actual arguments."; } }
		public static string DependenciesFactoryNoRegisteredFactoryForTheName(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Dependencies factory no registered factory for the name: {0}", arg0); }
		public static string DependenciesFactoryNoRegisteredFactoryForTheType(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Dependencies factory no registered factory for the type: {0}", arg0); }
		public static string DependenciesFactoryNoValidConstructorFound(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Dependencies factory no valid constructor found: {0}", arg0); }
		public static string EnumNameNotDefined(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Enum name not defined: {0} {1}", arg0, arg1); }
		public static string EnumValueNotDefined(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Enum value not defined: {0} {1}", arg0, arg1); }
		public static string IdAlreadyAssigned(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Id already assigned: {0}", arg0); }
		public static string InvalidElementExtension(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Invalid element extension: {0}", arg0); }
		public static string InvalidMarkupExtension(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Invalid markup extension: {0}", arg0); }
		public static string InvalidReadObjectType(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Invalid read object type: {0} {1}", arg0, arg1); }
		public static string MissingAssemblyNameInAssemblyQualifiedName(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Missing assembly name in assembly qualified name: {0}", arg0); }
		public static string MissingReferenceRefAttribute { get { return "Missing reference ref attribute."; } }
		public static string NoAvailableMigrationPathFromTo(object arg0, object arg1, object arg2) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "No available migration path from to: {0} {1} {2}", arg0, arg1, arg2); }
		public static string NoObjectToRead { get { return "No object to read."; } }
		public static string NonDataObjectsCannotBeDefinedInXmlElement(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Non data objects cannot be defined in xml element: {0} {1}", arg0, arg1); }
		public static string NotOwnedByThisTransactionManager { get { return "Not owned by this transaction manager."; } }
		public static string ObjectAlreadyHasAParent(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Object already has aparent: {0}", arg0); }
		public static string ObjectDataTypeIsNotSerializable { get { return "Object data type is not serializable."; } }
		public static string ObjectDoesNotHaveParentOfExpectedType { get { return "Object does not have parent of expected type."; } }
		public static string PropertyCannotBeNull(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Property cannot be null: {0}", arg0); }
		public static string PropertyCollectionItemsNotSerializableValueCannotBeConverted(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Property collection items not serializable value cannot be converted: {0} {1}", arg0, arg1); }
		public static string PropertyDoesNotExist(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Property does not exist: {0}", arg0); }
		public static string PropertyNorExtensionPropertyDefined(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Property nor extension property defined: {0} {1}", arg0, arg1); }
		public static string PropertyNotDefined(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Property not defined: {0} {1}", arg0, arg1); }
		public static string PropertyNotSerializableCannotBeSetFromString(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Property not serializable cannot be set from string: {0} {1}", arg0, arg1); }
		public static string PropertyNotSerializableCannotGetItAsString(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Property not serializable cannot get it as string: {0} {1}", arg0, arg1); }
		public static string PropertyNotSerializableValueCannotBeConverted(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Property not serializable value cannot be converted: {0} {1}", arg0, arg1); }
		public static string ProxyCannotBeDefinedOverADataObject(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Proxy cannot be defined over adata object: {0} {1}", arg0, arg1); }
		public static string ProxyEnumCannotBeCreateHere(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Proxy enum cannot be create here: {0}", arg0); }
		public static string StringMustHaveLength1 { get { return "String must have length1."; } }
		public static string ThereAreMoreThanOneParentOfTypeT(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "There are more than one parent of type t: {0}", arg0); }
		public static string TransactionAlreadyInProgress { get { return "Transaction already in progress."; } }
		public static string TransactionNotActive { get { return "Transaction not active."; } }
		public static string TypeAlreadyHasADataTypeCannotCreateAProxy(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Type already has adata type cannot create aproxy: {0}", arg0); }
		public static string TypeNotFoundInXmlNamespace(object arg0, object arg1) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Type not found in xml namespace: {0} {1}", arg0, arg1); }
		public static string ValidateMethodIsOnlyUsedForExtensionProperties { get { return "Validate method is only used for extension properties."; } }
		public static string ValueDoesntNeedProxy(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Value doesnt need proxy: {0}", arg0); }
		public static string XmlNamespaceNotAvailable(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Xml namespace not available: {0}", arg0); }
		public static string XmlNamespaceNotDefined(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Xml namespace not defined: {0}", arg0); }
		public static string XmlNamespaceNotDefinedInCurrentXmlDocument(object arg0) { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "Xml namespace not defined in current xml document: {0}", arg0); }
	}
}
