/// <summary>
/// StringWriter that reports a caller-chosen encoding, for example so an XML declaration written
/// through it names that encoding.
/// </summary>
internal sealed class EncodingStringWriter:System.IO.StringWriter
{
	public EncodingStringWriter(System.Text.Encoding encoding)
	{
		this.encoding = encoding;
	}

	private System.Text.Encoding encoding;

	public override System.Text.Encoding Encoding
	{
		get
		{
			return encoding;
		}
	}
}
