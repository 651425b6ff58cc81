// Plain stand-in for the host workstation framework: the background job queue.
using System;
using System.Collections.Generic;
using System.Threading;
using Micaps.Core;

namespace Micaps.Base.Services
{
    /// <summary>
    /// Progress of one job; disposed when the job is done.
    /// </summary>
    public interface IProgressMonitor : IDisposable
    {
        /// <summary>
        /// 0 to 1, or NaN when unknown.
        /// </summary>
        double Progress { get; set; }
    }

    /// <summary>
    /// A job: a method, its argument and a name. The queue does not use the estimated cost.
    /// </summary>
    public class JobTask
    {
        private Action<object, IProgressMonitor> method;
        private object argument;
        private string name;

        public JobTask(Action<object, IProgressMonitor> method, object argument, string name, double cost)
        {
            this.method = method;
            this.argument = argument;
            this.name = name;
        }

        public string Name
        {
            get { return name; }
        }

        public void Run(IProgressMonitor monitor)
        {
            method(argument, monitor);
        }
    }

    /// <summary>
    /// Runs its jobs one after another on a worker thread.
    /// </summary>
    public class AsynchronousJobQueue
    {
        private Queue<JobTask> jobs = new Queue<JobTask>();
        private bool busy = false;

        /// <summary>
        /// True from AddJob until the last queued job has run.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                lock (jobs)
                {
                    return busy;
                }
            }
        }

        public void AddJob(JobTask job)
        {
            lock (jobs)
            {
                jobs.Enqueue(job);
                if (busy)
                {
                    return;
                }
                busy = true;
            }
            ThreadPool.QueueUserWorkItem(delegate { RunJobs(); });
        }

        private void RunJobs()
        {
            while (true)
            {
                JobTask job;
                lock (jobs)
                {
                    if (jobs.Count == 0)
                    {
                        busy = false;
                        return;
                    }
                    job = jobs.Dequeue();
                }
                try
                {
                    job.Run(new ProgressMonitor());
                }
                catch (Exception ex)
                {
                    // A failed job does not stop the ones after it.
                    LoggingService.Debug(job.Name + ": " + ex.Message);
                }
            }
        }

        private class ProgressMonitor : IProgressMonitor
        {
            public double Progress { get; set; }

            public void Dispose()
            {
            }
        }
    }
}
