/*
 * Extends Progress<ProgressReport> to remember the last status and progress, so callers can update
 * either one alone and still report both.
 */
using NLog;
using System;

namespace SOLLATRA.SeaTag.Tags
{
    public class ProgressReporter : Progress<ProgressReport>
    {
        double _curProgress;
        string _curStatus;

        public ProgressReporter()
        { }

        protected override void OnReport(ProgressReport value)
        {
            _curProgress = value.Progress;
            _curStatus = value.Status;

            base.OnReport(value);
        }

        public void Report(string status)
        {
            _curStatus = status;
            // Calls base.OnReport directly, skipping the override, because the stored values are
            // already current.
            base.OnReport(new ProgressReport(_curStatus, _curProgress));
        }

        public void Report(double progress)
        {
            _curProgress = progress;
            base.OnReport(new ProgressReport(_curStatus, _curProgress));
        }
    }
}
