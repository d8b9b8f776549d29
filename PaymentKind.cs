/// <summary>
/// Kind of a payment.
/// </summary>
internal enum PaymentKind
{
    Budget = 0,
    Financial = 1,
    Transit = 2,
}
