using System;

namespace SOLLATRA
{
    /// <summary>
    /// Marks code that an issue of the named repository concerns.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class GitHubIssueReferenceAttribute : Attribute
    {
        public string Repository { get; private set; }
        public string Branch { get; private set; }
        public int Issue { get; private set; }

        public GitHubIssueReferenceAttribute(string repository, string branch, int issue)
        {
            Repository = repository;
            Branch = branch;
            Issue = issue;
        }
    }
}
