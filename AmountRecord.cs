using TortaRo.Common;

public sealed class AmountRecord
{
	internal int Id;
	internal decimal Amount;

	public AmountRecord()
	{
	}

	public AmountRecord(int _Lot, decimal _Cmsn)
	{
		Id = _Lot;
		Amount = _Cmsn;
	}

	public int GetId()
	{
		return Id;
	}
	public decimal GetAmount()
	{
		return Amount;
	}
}
