using System.Windows.Forms;

/// <summary>
/// The input rules of the client: the character sets and parsers of CharacterClassifier plus the
/// key test that lets clipboard and other Ctrl shortcuts past the character filters.
/// </summary>
internal abstract class ConfigBase : CharacterClassifier
{
    protected ConfigBase() { }

    /// <summary>
    /// True for a key pressed with Ctrl (Ctrl+V, Ctrl+C ...): the KeyPress that follows carries a
    /// control character and must not be filtered.
    /// </summary>
    public virtual bool IsControlKey(KeyEventArgs e)
    {
        return e.Control;
    }
}
