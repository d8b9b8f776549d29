/// <summary>
/// Holds one period's balance, total, credits, debits and active flag, along with the previous
/// period's balance, total and active flag. Rollover moves the current values into the previous
/// slots. Balance, total and isActive keep their values until a setter changes them.
/// </summary>
internal class PeriodTotals
{

    private bool isActive;
    private bool wasActive;
    private decimal balance;
    private decimal total;
    private decimal previousBalance;
    private decimal previousTotal;
    private decimal credits;
    private decimal debits;

    public PeriodTotals()
    {
    }

    // Carries the current values over to the previous period and clears
    // the credits and debits.
    public void Rollover()
    {
        wasActive = isActive;
        // With balance 50 and total 80, after Rollover previousBalance is 50 and previousTotal is
        // 80, while balance is still 50.
        previousBalance = balance;
        previousTotal = total;
        // Only credits and debits restart at zero, so they count just the new period.
        credits = new decimal(0);
        debits = new decimal(0);
    }

    // --- Property getters/setters ------------------------------------------

    public decimal GetPreviousBalance() { return previousBalance; }
    public void SetPreviousBalance(decimal value) { previousBalance = value; }

    public decimal GetPreviousTotal() { return previousTotal; }
    public void SetPreviousTotal(decimal value) { previousTotal = value; }

    public decimal GetBalance() { return balance; }
    public void SetBalance(decimal value) { balance = value; }

    public decimal GetTotal() { return total; }
    public void SetTotal(decimal value) { total = value; }

    public bool GetIsActive() { return isActive; }
    public void SetIsActive(bool value) { isActive = value; }

    public bool GetWasActive() { return wasActive; }
    public void SetWasActive(bool value) { wasActive = value; }

    public decimal GetCredits() { return credits; }
    public void SetCredits(decimal value) { credits = value; }

    public decimal GetDebits() { return debits; }
    public void SetDebits(decimal value) { debits = value; }
}
