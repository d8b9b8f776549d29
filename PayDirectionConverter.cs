using TortaRo;
using TortaRo.Common;

internal static class PayDirectionConverter
{
	public static FMAPayDirection ToPayDirection(int _Value)
	{
		return (FMAPayDirection)_Value;
	}

	public static int ToInt(FMAPayDirection _Value)
	{
		return (int)_Value;
	}

	public static FMAPayDirection ToPayDirection(TableDefinition3 ClosePriceMethod)
	{
		return ToPayDirection(ClosePriceMethod.GetLevel());
	}
}
