/// <summary>
/// Mutable holder for a title and a description string; both start null and change only through
/// their setters.
/// </summary>
internal sealed class TextPair
{
	private string m_sTitle;
	private string m_sDescription;

	public TextPair()
	{
	}

	public string GetTitle()
	{
		return m_sTitle;
	}

	public void SetTitle(string sTitle)
	{
		m_sTitle = sTitle;
	}

	public string GetDescription()
	{
		return m_sDescription;
	}

	public void SetDescription(string sDescription)
	{
		m_sDescription = sDescription;
	}
}
