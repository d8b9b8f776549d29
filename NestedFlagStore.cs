/// <summary>
/// Stores pairs of keys in a two-level dictionary.
/// </summary>
internal sealed class NestedFlagStore {

    /// <summary>
    /// The dictionary.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, string>> entries = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<int, string>>();

    /// <summary>
    /// Initializes a new instance of the <see cref="NestedFlagStore"/> class.
    /// </summary>
    public NestedFlagStore()
    {
    }

    /// <summary>
    /// Adds a pair of keys.
    /// </summary>
    /// <param name="outerKey">The outer key.</param>
    /// <param name="innerKey">The inner key.</param>
    public void Add(int outerKey, int innerKey)
    {
        System.Collections.Generic.Dictionary<int, string> inner = null;
        // The inner dictionary is created on first use of an outer key, so Add never fails for a
        // new outer key.
        if (!this.entries.TryGetValue(outerKey, out inner))
        {
            inner = new System.Collections.Generic.Dictionary<int, string>();
            this.entries[outerKey] = inner;
        }

        // Only the presence of the inner key matters; the value is always null, and adding the
        // same pair again has no effect.
        inner[innerKey] = null;
    }

    /// <summary>
    /// Checks whether a pair of keys has been added.
    /// </summary>
    /// <param name="outerKey">The outer key.</param>
    /// <param name="innerKey">The inner key.</param>
    /// <returns>Returns true if the pair exists otherwise false.</returns>
    public bool Contains(int outerKey, int innerKey)
    {
        System.Collections.Generic.Dictionary<int, string> inner = null;

        // Returns false for an unknown outer key rather than throwing as an indexer lookup would.
        if (!this.entries.TryGetValue(outerKey, out inner))
        {
            return false;
        }

        return inner.ContainsKey(innerKey);
    }

    /// <summary>
    /// Removes all entries.
    /// </summary>
    public void Clear()
    {
        // Clear drops all inner dictionaries along with the outer one, so every pair is forgotten.
        this.entries.Clear();
    }
}
