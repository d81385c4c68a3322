/*
 * Checks the life cycle of an interruption: it starts pending with an empty form and leaves that
 * state once, by either submitting or cancelling.
 */
using System;
using Octopus.Platform.Documents.Model.ServerTasks;
using Xunit;

namespace Documents.Model.Tests
{
    public class InterruptionTests
    {
        /// <summary>
        /// Each test gets its own fresh pending interruption from these fixed ids, so a status
        /// change in one cannot reach another.
        /// </summary>
        static Interruption NewInterruption()
        {
            return new Interruption("actors-1", "Approve production", "correlation-1", "ServerTasks-1");
        }

        [Fact]
        public void NewInterruptionIsPendingWithAnEmptyForm()
        {
            var interruption = NewInterruption();

            Assert.True(interruption.IsPending);
            Assert.Empty(interruption.Form.Values);
            Assert.Empty(interruption.Form.Elements);
        }

        [Fact]
        public void SubmitOrCancelHappensOnce()
        {
            var submitted = NewInterruption();
            submitted.Submit();
            var cancelled = NewInterruption();
            cancelled.Cancel();

            Assert.Equal(InterruptionStatus.Submitted, submitted.Status);
            Assert.Equal(InterruptionStatus.Cancelled, cancelled.Status);
            Assert.False(submitted.IsPending);
            // After the one allowed change, a further submit or cancel throws
            // InvalidOperationException, whichever way the first went.
            Assert.Throws<InvalidOperationException>(() => submitted.Submit());
            Assert.Throws<InvalidOperationException>(() => submitted.Cancel());
            Assert.Throws<InvalidOperationException>(() => cancelled.Submit());
        }
    }
}
