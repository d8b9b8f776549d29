/*
 * A NodeHolder subtype adding no members; its constructor passes the TreeGridRow straight to the
 * base.
 */
using DrataTra;

internal sealed class ForwardingWrapper : NodeHolder {
    public ForwardingWrapper(TreeGridRow row) : base(row) {
    }
}
