namespace TestValvivikProject
{
    /// <summary>
    /// Kind of value a FieldItemMetadata holds as text.
    /// </summary>
    public enum FieldType
    {
        Text,
        Boolean,
        Date,
        Time,
        Enum
    }
}
