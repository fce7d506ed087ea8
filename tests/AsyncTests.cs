/*
 * Checks that the asynchronous calls of both service proxies deliver their return value and out
 * values through their completed events, against the python service run by the shared Stub
 * fixture. Each call is started inside wait, which blocks the test until the event has fired, and
 * the three calls run one after another.
 */
using System.ComponentModel;
using System.Threading;
using RenleNia;
using Xunit;

namespace Tests
{
    public class AsyncTests : IClassFixture<Stub>
    {
        private readonly Stub stub;

        public AsyncTests(Stub stub)
        {
            this.stub = stub;
        }

        /// <summary>
        /// start is handed a callback that stores the event arguments and sets the event. The test
        /// fails if no event fires within 20000 ms, about 20 seconds.
        /// </summary>
        private static T wait<T>(System.Action<System.Action<T>> start) where T : AsyncCompletedEventArgs
        {
            T args = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // The callback runs on the thread that raises the completed event, so args is only
            // read after WaitOne has seen the event set.
            start(e => { args = e; done.Set(); });
            Assert.True(done.WaitOne(20000));
            return args;
        }

        [Fact]
        public void completedEventsGiveReturnAndOutValues()
        {
            // The answers come on the thread pool, not on a window's message loop.
            SynchronizationContext.SetSynchronizationContext(null);
            // One work request is queued, so getFirstInLine answers with it rather than with the
            // empty answer.
            stub.queue("{\"requisitionNumber\":\"A1\",\"patientName\":\"Rex\",\"doctorLastname\":\"Vet\",\"services\":[\"CBC\"]}");
            LorberexService output = new LorberexService { Url = stub.Url + "soapOutput" };
            LorberexInputService input = new LorberexInputService { Url = stub.Url + "soapInput" };

            getFirstInLineCompletedEventArgs first = wait<getFirstInLineCompletedEventArgs>(done =>
            {
                output.getFirstInLineCompleted += (s, e) => done(e);
                output.getFirstInLineAsync(Stub.Password, "7");
            });
            // 0 means a request came back; readWorkRequests in Main keeps asking until the answer
            // is 1.
            Assert.Equal(0, first.Result);
            // unitId is passed by ref and is expected back as the "7" that was sent.
            Assert.Equal("7 A1 Rex Vet", string.Join(" ", first.unitId, first.requisitionNumber, first.patientName, first.doctorLastname));
            Assert.Equal(new[] { "CBC" }, first.services);

            sendResultCompletedEventArgs result = wait<sendResultCompletedEventArgs>(done =>
            {
                input.sendResultCompleted += (s, e) => done(e);
                // A wrong password still completes normally, with Result 0 and a message naming
                // the requisition.
                input.sendResultAsync("wrong", "7", "A1", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", new singleResult[0]);
            });
            Assert.Equal(0, result.Result);
            Assert.Equal("Wrong password for requisition A1", result.message);

            sendReferencelabResultCompletedEventArgs lab = wait<sendReferencelabResultCompletedEventArgs>(done =>
            {
                input.sendReferencelabResultCompleted += (s, e) => done(e);
                input.sendReferencelabResultAsync(Stub.Password, "Lee", new singlePanel[0], "", "", "", "", "", "L1", "", "", "", "", "", "", "", "", "", "", new singlePracticePhone[0],
                    "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            });
            // With the right password, the reference lab call answers 1.
            Assert.Equal(1, lab.Result);
            Assert.Equal("sendReferencelabResult received for requisition L1", lab.message);
        }
    }
}
