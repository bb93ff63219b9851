using System.Threading;
using System.Threading.Tasks;

namespace Solletia.Basic.Extensions.Hosting
{
    /// <summary>Služba na pozadí, ktorú možno zastaviť a znova spustiť; kým beží, ďalšie spustenie nič nerobí</summary>
    public abstract class BackgroundService : Microsoft.Extensions.Hosting.BackgroundService
    {
        /// <summary>
        /// True from StopAsync until a later StartAsync takes over. It tells StartAsync that the
        /// running task is ending, not live.
        /// </summary>
        private bool lc_StopRequested;

        public override async Task StartAsync(CancellationToken cancellationToken)
        {
            if (ExecuteTask != null && !ExecuteTask.IsCompleted)
            {
                // Already running and not stopping, so starting again does nothing.
                if (!lc_StopRequested) { return; }

                //Služba sa ešte zastavuje: počká sa na jej koniec, ďalšie spustenia medzitým nič nerobia
                lc_StopRequested = false;
                // WhenAny waits for the task to finish without rethrowing its exception or
                // cancellation.
                await Task.WhenAny(ExecuteTask);
                // StopAsync was called during the wait, so the restart is abandoned.
                if (lc_StopRequested) { return; }
            }

            lc_StopRequested = false;
            await base.StartAsync(cancellationToken);
        }

        public override Task StopAsync(CancellationToken cancellationToken)
        {
            // Set before the base stop so that a concurrent StartAsync sees it.
            lc_StopRequested = true;
            return base.StopAsync(cancellationToken);
        }
    }
}
