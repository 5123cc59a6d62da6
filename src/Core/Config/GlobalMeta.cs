/*
 * Carries one switch, which the host container sets true only when a newest version is supplied.
 */
namespace Braletor.Goujianwu.Core.Config
{
    public class GlobalMeta
    {
        public bool EnableAutoUpgrade { get; set; }
    }
}
