using System;
using System.Threading;

namespace SpExec.WebDrive.LocalCache.Helpers {
    /// <summary>
    /// Runs an operation that may fail for a moment (a file held by another process), trying it
    /// again after a short wait. The last failure is thrown.
    /// </summary>
    public static class RetryableOperation {
        private const int MaxAttempts = 3;

        private const int WaitBetweenAttemptsMs = 200;

        public static void DoOperation(Action operation) {
            for (int attempt = 1; ; attempt++) {
                try {
                    operation();
                    return;
                } catch (Exception) {
                    if (attempt >= MaxAttempts) {
                        throw;
                    }
                    Thread.Sleep(WaitBetweenAttemptsMs);
                }
            }
        }
    }
}
