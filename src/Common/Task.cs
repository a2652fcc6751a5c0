using System.Collections;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// Runs a coroutine in the engine's frame loop, for code that is not a MonoBehaviour.
    /// </summary>
    public class Task
    {
        private static TaskRunner _runner;

        public Task(IEnumerator routine, bool autoStart)
        {
            if (autoStart) Runner.StartCoroutine(routine);
        }

        public static Task CreateTask(IEnumerator routine, bool autoStart)
        {
            return new Task(routine, autoStart);
        }

        private static TaskRunner Runner
        {
            get
            {
                if (_runner == null) _runner = new GameObject("TaskRunner").AddComponent<TaskRunner>();
                return _runner;
            }
        }

        private class TaskRunner : MonoBehaviour
        {
        }
    }
}
