/// <summary>
/// Response packet that carries an object reference.
/// </summary>
internal sealed class ObjectResponse : ItemBase
{
    /// <summary>
    /// The target object.
    /// </summary>
    internal ObjectRef Target;

    /// <summary>
    /// The remark.
    /// </summary>
    internal string Remark;

    /// <summary>
    /// Initializes a new instance of the <see cref="ObjectResponse"/> class.
    /// </summary>
    public ObjectResponse()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ObjectResponse"/> class.
    /// </summary>
    /// <param name="mode">The result code.</param>
    /// <param name="description">The description.</param>
    /// <param name="target">The target object.</param>
    public ObjectResponse(ResultCode mode, string description, ObjectRef target)
    : base(mode, description)
    {
        this.Target = target;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ObjectResponse"/> class.
    /// </summary>
    /// <param name="mode">The result code.</param>
    /// <param name="description">The description.</param>
    /// <param name="target">The target object.</param>
    /// <param name="remark">The remark.</param>
    public ObjectResponse(ResultCode mode, string description, ObjectRef target, string remark)
    : base(mode, description)
    {
        this.Target = target;
        this.Remark = remark;
    }

    /// <summary>
    /// Returns the remark.
    /// </summary>
    /// <returns>Returns the remark.</returns>
    public string GetRemark()
    {
        return this.Remark;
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
        return this.Target;
    } }

    /// <summary>
    /// Returns the target object.
    /// </summary>
    /// <returns>Returns the target object.</returns>
    public ObjectRef GetTarget()
    {
        return this.Target;
    }

    /// <summary>
    /// Writes the instance data.
    /// </summary>
    /// <param name="writer">The writer to write.</param>
    public void Serialize(System.IO.BinaryWriter writer)
    {
        // Only a presence flag is written for Target; none of its contents go on the wire.
        if (this.Target == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
        }

        // The remark uses a flag byte followed by the string when it is present.
        if (this.Remark == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Remark);
        }

        // The result code and optional description come last, matching the order in ReadFrom.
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
    /// Returns a new instance of ObjectResponse.
    /// </summary>
    /// <param name="reader">The reader that contains data.</param>
    /// <returns>Returns an instance of ObjectResponse.</returns>
    public static ObjectResponse Deserialize(System.IO.BinaryReader reader)
    {
        ObjectResponse response = new ObjectResponse();
        response.ReadFrom(reader);
        return response;
    }

    /// <summary>
    /// Reads instance data from the <paramref name="reader"/>.
    /// </summary>
    /// <param name="reader">The reader.</param>
    private void ReadFrom(System.IO.BinaryReader reader)
    {
        // A nonzero flag produces a fresh, default ObjectRef, because only presence is carried on
        // the wire.
        if (reader.ReadByte() == 0)
        {
            this.Target = null;
        }
        else
        {
            this.Target = new ObjectRef();
        }

        // The remark flag is read after the target flag and before the result code, mirroring
        // Serialize.
        if (reader.ReadByte() == 0)
        {
            this.Remark = null;
        }
        else
        {
            this.Remark = reader.ReadString();
        }

        this.Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            this.Description = null;
            return;
        }

        this.Description = reader.ReadString();
    }
}
