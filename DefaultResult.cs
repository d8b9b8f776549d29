/// <summary>
/// Declares a sealed subclass of akt that adds nothing of its own.
/// </summary>
internal sealed class DefaultResult : akt { }
