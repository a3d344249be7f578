/*
 * Pairs a status text with a progress number; both are set once in the constructor and stay
 * read-only afterwards because their setters are private.
 */
using System;

namespace SOLLATRA.SeaTag.Tags
{
    public class ProgressReport
    {
        private double progress;

        public double Progress
        {
            get => progress;
            private set => progress = value;
        }

        private string status;

        public string Status
        {
            get => status;
            private set => status = value;
        }

        /// <summary>
        /// Both values are stored as given, with no range or null check.
        /// </summary>
        public ProgressReport(string status, double progress)
        {
            Progress = progress;
            Status = status;
        }
    }
}
