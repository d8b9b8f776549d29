/*
 * Plain data node holding a note's flag, title, sequence number, text, optional limit and note
 * text, each set by the constructor and read through getters.
 */
using System.Windows.Forms;
using TortaRo.Common;

internal sealed class NoteRecord : NodeBase
{
	internal bool IsPrimary;

	internal string Title;

	internal int Sequence;

	internal string Text;

	/// <summary>
	/// Nullable, so a note can have no limit, in which case GetLimit returns null.
	/// </summary>
	internal int? Limit;

	internal string Note;

	public NoteRecord()
	{
	}

	public NoteRecord(bool isPrimary, string title, int sequence, string text, int? limit, string note)
	{
		this.IsPrimary = isPrimary;
		this.Title = title;
		this.Sequence = sequence;
		this.Text = text;
		this.Limit = limit;
		this.Note = note;
	}

	public bool GetIsPrimary()
	{
		return this.IsPrimary;
	}

	public string GetTitle()
	{
		return this.Title;
	}

	public int GetSequence()
	{
		return this.Sequence;
	}

	public string GetText()
	{
		return this.Text;
	}

	public int? GetLimit()
	{
		return this.Limit;
	}

	public string GetNote()
	{
		return this.Note;
	}
}
