/*
 * Holds a single settable Name string and nothing else.
 */
namespace SYSALIN.NA5.UI
{
    public class ChangeTextVM
    {
        public string Name { get; set; }
    }
}
