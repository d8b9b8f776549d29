using System;
using TortaRo.Common;

//---------------------------------------------------------------------------
/// <summary>
/// Summary of a payment
/// </summary>
internal sealed class PaymentSummary : NodeBase
{
  /// <summary>
  /// All fields are set once in the constructor and exposed only through getters.
  /// </summary>
  private int mId;
  private decimal mAmount;
  private decimal mBalance;
  private DateTime mDate;
  private FMAPayDirection mDirection;
  private int mSequence;

  public PaymentSummary(int id, decimal amount, decimal balance, DateTime date,
    FMAPayDirection direction, int sequence)
  {
    mId = id;
    mAmount = amount;
    mBalance = balance;
    mDate = date;
    mDirection = direction;
    mSequence = sequence;
  }

  public int GetId()
  {
    return mId;
  }

  public decimal GetAmount()
  {
    return mAmount;
  }

  public decimal GetBalance()
  {
    return mBalance;
  }

  public DateTime GetDate()
  {
    return mDate;
  }

  public FMAPayDirection GetDirection()
  {
    return mDirection;
  }

  public int GetSequence()
  {
    return mSequence;
  }
}
