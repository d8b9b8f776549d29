/*
 * A NodeBase subclass that declares nothing beyond a public parameterless constructor.
 */
#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014


internal sealed class EmptyResponse2 : NodeBase
{
  public EmptyResponse2() { }
}
