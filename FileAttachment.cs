/// <summary>
///	添付ファイルのデータ
/// </summary>
public sealed class FileAttachment {

	public string FileName;
	public byte[] Content;
	public string Note;

	/// <summary>
	/// Sets none of the fields, so all three stay null until assigned.
	/// </summary>
	public FileAttachment() {
	}

}
