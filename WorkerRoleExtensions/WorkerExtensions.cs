using Microsoft.Samples.ServiceHosting.StorageClient;
using Microsoft.ServiceHosting.ServiceRuntime;
using System;
using System.Linq;
using System.Threading;

namespace WorkerRoleExtensions
{
    public static class WorkerExtensions
    {

        /// <summary>
        /// Sleeps before each call, so the first check runs only after one full interval; the loop
        /// ends the first time the method returns false.
        /// </summary>
        public static void RunWorker(this RoleEntryPoint role, TimeSpan sleepTime, Func<bool> method)
        {
            do
            {
                System.Threading.Thread.Sleep(sleepTime);
            }
            while (method());
        }
        /// <summary>
        /// performs an action on every element of the sequence, then
        /// saves the changes to the data source.
        /// </summary>
        /// <typeparam name="T">a data entry type</typeparam>
        /// <param name="sequence">a sequence of data</param>
        /// <param name="action">the action to be performed</param>
        /// <param name="context">a context for save changes</param>
        public static void ProcessTableData<T>(this IQueryable<T> sequence, Action<T> action, TableStorageDataServiceContext context)
        {
            // The context saves only the elements marked as updated, so each one is marked after the action.
            sequence.ForAll(item => { action(item); context.UpdateObject(item); });
            context.SaveChanges();
        }
        /// <summary>
        /// Process all of the elements of the specified sequence.
        /// </summary>
        /// <typeparam name="T">Any type.</typeparam>
        /// <param name="sequence">The sequence of elements to be processed.</param>
        /// <param name="action">The action to perform will all elements.</param>
        public static void ForAll<T>(this IQueryable<T> sequence, Action<T> action)
        {
            // Enumerating the query is what sends it to the data source, once per call.
            foreach (T t in sequence)
            {
                action(t);
            }
        }
        /// <summary>
        /// Stops after processing a message whose action returns false; an empty or missing queue
        /// keeps it polling forever.
        /// </summary>
        public static void ProcessQueue(this MessageQueue queue, TimeSpan timeout, Func<Message, bool> action)
        {
            bool HasWork = true;

            // Continually pull work from the queue.
            while (HasWork)
            {
                System.Threading.Thread.Sleep(timeout);

                // If we entered the role before the queue was created, this will be
                // false.
                if (queue.DoesQueueExist())
                {
                    // Get a message and process it.
                    Message msg = queue.GetMessage();
                    if (msg != null)
                    {
                        // The message is deleted even when the action returns false, so the
                        // stopping message is not seen again.
                        HasWork = action(msg);

                        // Delete the work item from the queue so that it is not processed twice.
                        queue.DeleteMessage(msg);
                    }
                }
            }
        }
    }
}
