/// <summary>
/// 連番付きのバイナリデータ
/// </summary>
internal sealed class FileRequest2 : BinaryPayload2
{
    /// <summary>
    /// 連番
    /// </summary>
    internal int sequence;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public FileRequest2()
    { }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="record_id"></param>
    /// <param name="data_checksum"></param>
    /// <param name="sequence"></param>
    public FileRequest2(int record_id, byte[] data_checksum, int sequence) :
        base(record_id, data_checksum)
    {
        this.sequence = sequence;
    }

    /// <summary>
    /// 連番
    /// </summary>
    /// <returns></returns>
    public int GetSequence()
    {
        return sequence;
    }

    /// <summary>
    /// IO書き込み処理</summary>
    /// <param name="bw">バイナリライタ</param>
    public void Write(System.IO.BinaryWriter bw)
    {
        // Field order is sequence, adrv, then the length and bytes; ReadFields must read them in
        // the same order.
        bw.Write(sequence);

        bw.Write(revision);
        if (payload == null)
        {
            // A length of -1 marks a null payload, so null and empty arrays stay distinct on read.
            bw.Write((int)-1);
            return;
        }

        bw.Write(payload.Length);
        bw.Write(payload, 0, payload.Length);
    }

    /// <summary>
    /// IO読込処理</summary>
    /// <param name="br">バイナリリーダ</param>
    /// <returns></returns>
    public static FileRequest2 Read(System.IO.BinaryReader br)
    {
        FileRequest2 csb = new FileRequest2();
        csb.ReadFields(br);
        return csb;
    }

    /// <summary>
    /// 読込関数
    /// </summary>
    /// <param name="br"></param>
    private void ReadFields(System.IO.BinaryReader br)
    {
        sequence = br.ReadInt32();

        revision = br.ReadInt32();

        // Any negative length is read back as a null payload.
        int n = br.ReadInt32();
        if (n < 0)
        {
            payload = null;
            return;
        }
        payload = new byte[n];
        // ReadBytes returns a new array, which may be shorter than n if the stream ends early.
        payload = br.ReadBytes(n);
    }
}
