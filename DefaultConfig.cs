/*
 * A sealed ConfigBase whose constructor is empty, so it adds no behavior of its own.
 */
using System.Windows.Forms;

internal sealed class DefaultConfig : ConfigBase
{
    public DefaultConfig()
    {
        
    }
}
