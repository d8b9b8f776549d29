/// <summary>
/// Three helpers build a message from a fixed Messages text. With null input they return that text
/// alone; otherwise they append the input between two strings resolved from ResourceStore. They
/// differ only in which Messages text they use.
/// </summary>
internal static class MessageFormatter
{
    public static string PrefixWithFirstTag (string input)
    {
        if (input == null)
        {
            return Messages.GetMessage27();
        }
        return (Messages.GetMessage27() + ResourceStore.ResolveString(-415602871) + input + ResourceStore.ResolveString(-415602878));

    }
    public static string PrefixWithSecondTag (string input)
    {
        if (input == null)
        {
            return Messages.GetMessage26();
        }
        return (Messages.GetMessage26() + ResourceStore.ResolveString(-415602871) + input + ResourceStore.ResolveString(-415602878));

    }
    public static string PrefixWithThirdTag (string input)
    {
        if (input == null)
        {
            return Messages.GetMessage25();
        }
        return (Messages.GetMessage25() + ResourceStore.ResolveString(-415602871) + input + ResourceStore.ResolveString(-415602878));

    }
}
