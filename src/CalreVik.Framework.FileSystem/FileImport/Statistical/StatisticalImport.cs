/*
 * Accumulates import outcome counts that callers record one event at a time. Every Add method
 * increments its counter under the single shared lock, so concurrent workers can report into one
 * instance. The getters return the current value of each counter. BeginDate, EndDate and Duration
 * are plain properties that callers set; nothing here computes them.
 */
using System;

namespace CalreVik.Framework.FileSystem.FileImport.Statistical
{
    public class StatisticalImport
    {
        private int _errorMapping = 0;
        private int _error = 0;
        private int _warning = 0;
        private int _update = 0;
        private int _insert = 0;
        private int _noChange = 0;
        private int _treatedLines = 0;
        /// <summary>
        /// Unlike the other counters, this one is a long.
        /// </summary>
        private long _notFound = 0;
        /// <summary>
        /// One lock guards all eight counters, so increments to different counters also wait on
        /// each other.
        /// </summary>
        private readonly object _lock = new object();
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Duration is not derived from BeginDate and EndDate here, and its unit is whatever the
        /// caller stores.
        /// </summary>
        public double Duration { get; set; }

        public void AddError()
        {
            lock (_lock)
            {
                _error += 1;
            }
        }


        public void AddErrorMapping()
        {
            lock (_lock)
            {
                _errorMapping += 1;
            }
        }

        public void AddWarning()
        {
            lock (_lock)
            {
                _warning += 1;
            }
        }

        public void AddUpdate()
        {
            lock (_lock)
            {
                _update += 1;
            }
        }

        public void AddInsert()
        {
            lock (_lock)
            {
                _insert += 1;
            }
        }

        public void AddNoChange()
        {
            lock (_lock)
            {
                _noChange += 1;
            }
        }

        public void AddTreatLine()
        {
            lock (_lock)
            {
                _treatedLines += 1;
            }
        }

        public void AddNotFound()
        {
            lock (_lock)
            {
                _notFound += 1;
            }
        }

        /// <summary>
        /// The getters read without taking the lock, so while workers are still calling Add methods
        /// a returned count may already be behind.
        /// </summary>
        public int ErrorMapping()
        {
            return _errorMapping;
        }
        public int Error()
        {
            return _error;
        }
        public int Warning()
        {
            return _warning;
        }
        public int Update()
        {
            return _update;
        }
        public int Insert()
        {
            return _insert;
        }
        public int NoChange()
        {
            return _noChange;
        }

        public int TreatedLines()
        {
            return _treatedLines;
        }

        public long NotFound()
        {
            return _notFound;
        }
    }
}
