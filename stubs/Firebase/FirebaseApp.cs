// Stand-in for Firebase (Firebase.FirebaseApp, Firebase.Unity.Editor, Firebase.Extensions): the app handle; the database URL is never contacted; ContinueWithOnMainThread runs on the loop's thread.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();
    }
}

namespace Firebase.Unity.Editor
{
    public static class FirebaseEditorExtensions
    {
        /// <summary>
        /// The URL is ignored here, while the real Firebase extension sets it for editor use.
        /// </summary>
        public static void SetEditorDatabaseUrl(this FirebaseApp app, string url) { }
    }
}

namespace Firebase.Extensions
{
    public static class TaskExtension
    {
        public static Task ContinueWithOnMainThread(this Task task, Action<Task> continuation)
        {
            return task.ContinueWith(t => EngineHost.Post(() => continuation(t)), TaskContinuationOptions.ExecuteSynchronously);
        }

        public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation)
        {
            return task.ContinueWith(t => EngineHost.Post(() => continuation(t)), TaskContinuationOptions.ExecuteSynchronously);
        }
    }
}
