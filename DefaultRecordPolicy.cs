/*
 * Derives from DisplayResources, adding only a public parameterless constructor.
 */
using Maintenance;

internal sealed class DefaultRecordPolicy: DisplayResources {
   public DefaultRecordPolicy() {
   }
}
