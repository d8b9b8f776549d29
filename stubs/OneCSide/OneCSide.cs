// Stand-in for the 1C side of the exporter (1C:Enterprise with its exchange module), a host that
// can't be had here. It connects to the IPC channel that ExporterBridge opens, takes each queued
// task and answers it with a neutral reply: a success of the type the waiting call reads, holding
// no data. Start: mono OneCSide.exe [key [shared]], with the key and flag that RecordService.Configure
// hands to ExporterBridge (the data file and the read-only flag; none for the in-process service).

using System;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using TortaRo.ExporterLib;

/// <summary>
/// The stand-in 1C side: polls the application's <see cref="Exporter"/> and answers its tasks.
/// </summary>
public static class OneCSide
{
    /// <summary>
    /// Serves the channel named by the key and flag given, until the process is ended.
    /// </summary>
    public static void Main(string[] args)
    {
        string key = args.Length > 0 ? args[0] : null;
        bool shared = args.Length > 1 && bool.Parse(args[1]);
        string channelName = SystemDefaults.BuildKey(key, shared);
        Console.WriteLine(channelName);
        Serve(channelName, new ManualResetEvent(false));
    }

    /// <summary>
    /// Takes and answers the tasks queued on the named channel until the stop handle is set.
    /// While the application's channel is not open the calls fail and are tried again.
    /// </summary>
    public static void Serve(string channelName, WaitHandle stop)
    {
        IpcClientChannel channel = new IpcClientChannel();
        if (ChannelServices.GetChannel(channel.ChannelName) == null)
            ChannelServices.RegisterChannel(channel, false);
        Exporter exporter = (Exporter)Activator.GetObject(typeof(Exporter), "ipc://" + channelName + "/" + LocalizedStrings.LocalizedString144());
        while (!stop.WaitOne(0))
        {
            try
            {
                ulong taskId;
                TaskObject task = exporter.TakeTask(out taskId);
                if (task == null)
                {
                    stop.WaitOne(100);
                    continue;
                }
                exporter.PutResult(taskId, Answer(task));
            }
            catch (RemotingException)
            {
                stop.WaitOne(500);
            }
        }
    }

    /// <summary>
    /// The neutral reply to a task: a success of the type its caller reads, with nothing in it.
    /// </summary>
    public static byte[] Answer(TaskObject task)
    {
        using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                switch (task.GetKind())
                {
                    case TaskKinds.GetBeginSaldo:
                        new ParameterTable(ResultCode.Success, null).Serialize(bw);
                        break;
                    case TaskKinds.GetDocs:
                        new TaggedValue(ResultCode.Success, null).Serialize(bw);
                        break;
                    case TaskKinds.GetKindsAndCurrencies:
                        new SavedState(ResultCode.Success, null).Write(bw);
                        break;
                    case TaskKinds.GetPairing:
                        WritePairing(task, bw);
                        break;
                    case TaskKinds.GetPaymentOrders:
                        new ColumnTable(ResultCode.Success, null).Serialize(bw);
                        break;
                    case TaskKinds.GetCurrencyDeposits:
                        new IntArrayRecord(ResultCode.Success, null, null).WriteTo(bw);
                        break;
                    case TaskKinds.GetMetrics:
                        new EntryList(ResultCode.Success, null, null).WriteTo(bw);
                        break;
                    case TaskKinds.CheckReload1C:
                        new NameNode(ResultCode.Success, null, null).Serialize(bw);
                        break;
                }
                bw.Flush();
                return ms.ToArray();
            }
    }

    /// <summary>
    /// The pairing tasks carry the catalog asked for; each catalog has its own reply type.
    /// </summary>
    private static void WritePairing(TaskObject task, BinaryWriter bw)
    {
        PayloadEnvelope envelope;
        using (MemoryStream ms = new MemoryStream(task.GetPayload()))
            using (BinaryReader br = new BinaryReader(ms))
                envelope = PayloadEnvelope.ReadFrom(br);
        switch (envelope.GetKind())
        {
            case CatalogKind.PairSets:
                new SchemaDefinition(ResultCode.Success, null).Serialize(bw);
                break;
            case CatalogKind.PairShetaSets:
                new DatabaseSchema(ResultCode.Success, null).Serialize(bw);
                break;
            case CatalogKind.ShetaSets:
                new SchemaDefinition2(ResultCode.Success, null).Serialize(bw);
                break;
            case CatalogKind.Currencies:
                new TableDescriptor2(ResultCode.Success, null).WriteTo(bw);
                break;
            case CatalogKind.Japanese:
                new ItemResult3(ResultCode.Success, null).WriteTo(bw);
                break;
            case CatalogKind.BankAccounts:
                new RuleSet(ResultCode.Success, null).Serialize(bw);
                break;
        }
    }
}
