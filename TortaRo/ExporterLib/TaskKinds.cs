namespace TortaRo.ExporterLib
{
    /// <summary>
    /// What a task handed to the 1C side asks for.
    /// </summary>
    public enum TaskKinds
    {
        GetBeginSaldo,
        GetDocs,
        GetKindsAndCurrencies,
        GetPairing,
        GetPaymentOrders,
        GetCurrencyDeposits,
        GetMetrics,
        CheckReload1C
    }
}
