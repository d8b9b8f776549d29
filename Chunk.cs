using System;
using System.IO;

/// <summary>
/// Фрагмент двоичных данных с версией.
/// </summary>
internal sealed class Chunk : BinaryPayload2
{
    /// <summary>
    /// Версия.
    /// </summary>
    internal int version;

    /// <summary>
    /// Конструктор по умолчанию.
    /// Используется при чтении из бинарного потока.
    /// </summary>
    public Chunk()
    {
    }

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="rev">Номер ревизии.</param>
    /// <param name="data">Двоичные данные.</param>
    /// <param name="ver">Версия.</param>
    public Chunk(int rev, byte[] data, int ver) : base(rev, data)
    {
        // Version is the first field written by Save, ahead of the revision.
        version = ver;
    }

    /// <summary>
    /// Возвращает версию.
    /// </summary>
    /// <returns>Версия.</returns>
    public int GetVersion()
    {
        return version;
    }

    /// <summary>
    /// Запись параметров в бинарный поток.
    /// </summary>
    /// <param name="bw">Бинарный поток на запись.</param>
    public void Save(BinaryWriter bw)
    {
        // Layout is version, revision, length and then the raw bytes; Read follows the same order.
        bw.Write(version);
        bw.Write(revision);

        if (payload == null)
        {
            // A length of -1 stands for a null payload, so an empty payload (length 0) round-trips
            // as empty, not as null.
            bw.Write((Int32)(-1));
            return;
        }

        bw.Write(payload.Length);
        bw.Write(payload, 0, payload.Length);
    }

    /// <summary>
    /// Создание объекта и инициализация
    /// его параметров из бинарного потока.
    /// </summary>
    /// <param name="br">Бинарный поток на чтение.</param>
    /// <returns>Объект с заполненными полями.</returns>
    public static Chunk Load(BinaryReader br)
    {
        Chunk chunk = new Chunk();
        chunk.Read(br);

        return chunk;
    }

    /// <summary>
    /// Чтение параметров из бинарного потока.
    /// </summary>
    /// <param name="br">Бинарный поток на чтение.</param>
    void Read(BinaryReader br)
    {
        version = br.ReadInt32();
        revision = br.ReadInt32();

        int count = br.ReadInt32();

        if (count < 0)
        {
            payload = null;
            return;
        }

        // ReadBytes can return fewer than count bytes at end of stream, and no check for that is
        // made here.
        payload = br.ReadBytes(count);
    }
}
