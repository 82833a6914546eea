namespace Batch
{
    using System.Collections.Generic;

    /// <summary>
    /// Result details for a code: the error type, plus any applications the code requires that are
    /// not present.
    /// </summary>
    public class CodeErrorInfo
    {
        public CodeErrorInfo()
        {
        }

        public CodeErrorInfo(CodeErrorInfoType type, List<Application> MissingApplications = null)
        {
            // Type is set only here or by a subclass.
            this.Type = type;
            // A null list leaves MissingApplications null, so callers should check with
            // HasMissingApplications.
            if (MissingApplications != null)
                this.MissingApplications = MissingApplications;
        }

        /// <summary>
        /// The type of error for this code.
        /// </summary>
        public CodeErrorInfoType Type
        {
            get;
            protected set;
        }

        /// <summary>
        /// Indicates if there are any missing applications.
        /// </summary>
        /// <returns>True if the MissingApplications property is set and has applications, false otherwise.</returns>
        public bool HasMissingApplications()
        {
            // Both a null and an empty list count as no missing applications.
            return (MissingApplications != null && MissingApplications.Count > 0);
        }

        /// <summary>
        /// List of missing applications if any.
        /// </summary>
        public List<Application>    MissingApplications
        {
            get;
            protected set;
        }
    }
}
