using System;
using System.Threading.Tasks;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// Creates background tasks and starts them later.
    /// </summary>
    internal class TaskHelper
    {
        internal Task CreateNewTask(Action action)
        {
            return new Task(action);
        }

        internal void StartTask(Task task)
        {
            task.Start();
        }
    }
}
