/*
 * A plain data record pairing an Id with an ErrorId; both are settable.
 */
namespace WpfApplication1
{
    public class InternalError
    {
        public int Id { get; set; }
        public int ErrorId { get; set; }
    }
}
