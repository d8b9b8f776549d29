using System.Threading;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// The 1C exchange: ExporterBridge queues a task on its IPC channel, the stand-in 1C side
    /// (stubs/OneCSide) takes it over the channel and answers, and the answer comes back to the
    /// waiting call. The bridge is set up as RecordService.Configure sets it up in process.
    /// </summary>
    public class ExporterTests
    {
        [Fact]
        public void TaskIsTakenOverIpcAndAnswered()
        {
            ExporterBridge.Configure(null, null, false, false, null);
            ManualResetEvent stop = new ManualResetEvent(false);
            Thread oneC = new Thread(() => OneCSide.Serve(SystemDefaults.BuildKey(null, false), stop));
            oneC.IsBackground = true;
            oneC.Start();
            try
            {
                EntryList result = ExporterBridge.ExecuteActionTask(new KindRecord(1, null, (FieldKind)1));

                Assert.True(ExporterBridge.IsInitialized());
                Assert.Equal(ResultCode.Success, result.GetMode());
                Assert.Null(result.GetDescription());
            }
            finally
            {
                stop.Set();
                oneC.Join();
            }
        }

        [Fact]
        public void WithoutOneCSideTheCallEndsInConnectionError()
        {
            ExporterBridge.Configure(null, null, false, false, null);

            IntArrayRecord result = ExporterBridge.ExecuteDataTask(new DataRequest());

            Assert.Equal(ResultCode.OneCConnectionError, result.GetMode());
        }
    }
}
