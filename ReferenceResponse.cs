/// <summary>
/// Response packet that carries a reference value.
/// </summary>
internal sealed class ReferenceResponse : ItemBase
{
    /// <summary>
    /// The reference value.
    /// </summary>
    internal ApplyPayload Reference;

    /// <summary>
    /// The comment.
    /// </summary>
    internal string Comment;

    /// <summary>
    /// Initializes a new instance of the <see cref="ReferenceResponse"/> class.
    /// </summary>
    public ReferenceResponse()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ReferenceResponse"/> class.
    /// </summary>
    /// <param name="mode">The result code.</param>
    /// <param name="description">The description.</param>
    /// <param name="reference">The reference value.</param>
    public ReferenceResponse(ResultCode mode, string description, ApplyPayload reference)
    : base(mode, description)
    {
        // Comment stays null with this constructor.
        this.Reference = reference;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ReferenceResponse"/> class.
    /// </summary>
    /// <param name="mode">The result code.</param>
    /// <param name="description">The description.</param>
    /// <param name="reference">The reference value.</param>
    /// <param name="comment">The comment.</param>
    public ReferenceResponse(ResultCode mode, string description, ApplyPayload reference, string comment)
    : base(mode, description)
    {
        this.Reference = reference;
        this.Comment = comment;
    }

    /// <summary>
    /// Returns the comment.
    /// </summary>
    /// <returns>Returns the comment.</returns>
    public string GetComment()
    {
        return this.Comment;
    }

    /// <summary>
    /// Returns the cardinality of the content.
    /// </summary>
    /// <returns>Returns an instance of ViewMode2.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    /// <summary>
    /// Returns the content.
    /// </summary>
    /// <returns>Returns an object.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override object Content
    { get {
        return this.Reference;
    } }

    /// <summary>
    /// Returns the reference value.
    /// </summary>
    /// <returns>Returns the reference value.</returns>
    public ApplyPayload GetReference()
    {
        return this.Reference;
    }

    /// <summary>
    /// Writes the instance data.
    /// </summary>
    /// <param name="writer">The writer to write.</param>
    public void Serialize(System.IO.BinaryWriter writer)
    {
        // A flag byte (0 for null, 1 for present) comes before the reference, and only its Value
        // is written as a 4-byte int.
        if (this.Reference == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Reference.Value);
        }

        // The comment uses the same flag-byte convention because BinaryWriter cannot write a null
        // string.
        if (this.Comment == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Comment);
        }

        // The result code and optional description come last; ReadFrom follows the same order.
        writer.Write((int)this.Mode2);
        if (this.Description == null)
        {
            writer.Write((byte)0);
            return;
        }

        writer.Write((byte)1);
        writer.Write(this.Description);
    }

    /// <summary>
    /// Returns a new instance of ReferenceResponse.
    /// </summary>
    /// <param name="reader">The reader that contains data.</param>
    /// <returns>Returns an instance of ReferenceResponse.</returns>
    public static ReferenceResponse Deserialize(System.IO.BinaryReader reader)
    {
        ReferenceResponse response = new ReferenceResponse();
        response.ReadFrom(reader);
        return response;
    }

    /// <summary>
    /// Reads instance data from the <paramref name="reader"/>.
    /// </summary>
    /// <param name="reader">The reader.</param>
    private void ReadFrom(System.IO.BinaryReader reader)
    {
        // Only a 0 flag means absent; any other byte reads the 4-byte Value into a new
        // ApplyPayload.
        if (reader.ReadByte() == 0)
        {
            this.Reference = null;
        }
        else
        {
            this.Reference = new ApplyPayload();
            this.Reference.Value = reader.ReadInt32();
        }

        // The comment flag and string are read after the reference and before the result code,
        // mirroring Serialize.
        if (reader.ReadByte() == 0)
        {
            this.Comment = null;
        }
        else
        {
            this.Comment = reader.ReadString();
        }

        // The result code is read as an int and cast without a range check.
        this.Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            this.Description = null;
            return;
        }

        this.Description = reader.ReadString();
    }
}
