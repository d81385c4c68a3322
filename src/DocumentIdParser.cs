namespace Octopus.Platform.Documents.Model
{
    /// <summary>
    /// Ids read "&lt;group&gt;-&lt;rest&gt;", e.g. "environments-1" or "deploymentprocess-projects-1"; the
    /// group is what stands before the first '-'.
    /// </summary>
    static class DocumentIdParser
    {
        /// <summary>
        /// An id with no '-' is all group, with an empty rest.
        /// </summary>
        public static void Split(string id, out string group, out string rest)
        {
            var dash = id.IndexOf('-');
            if (dash < 0)
            {
                group = id;
                rest = string.Empty;
                return;
            }

            group = id.Substring(0, dash);
            rest = id.Substring(dash + 1);
        }
    }
}
