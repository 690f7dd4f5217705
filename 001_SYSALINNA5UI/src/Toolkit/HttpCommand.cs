namespace SYSALIN
{
    public enum HttpCommand
    {
        GET,
        PUT,
        POST,
        DELETE
    }
}
