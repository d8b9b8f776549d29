/// <summary>
/// StatusMessages subclass that adds nothing, built only through the base constructor.
/// </summary>
internal sealed class RequestBase_Empty : StatusMessages
{
	public RequestBase_Empty() : base()
	{
	}
}
