using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Octopus.Platform.Documents.Model
{
    /// <summary>
    /// Works out the single project and environment ID from a document's related IDs.
    /// </summary>
    static class RelatedDocumentReferences
    {
        /// <summary>
        /// Update the project and environment IDs from the collection of related document IDs.
        /// </summary>
        /// <param name="rrd">The object with IDs to be updated.</param>
        /// <exception cref="ArgumentNullException">rrd is null.</exception>
        public static void Update(IReferenceRelatedDocuments rrd)
        {
            if (rrd == null)
                throw new ArgumentNullException("rrd");

            // With no collection both IDs become null, so old values do not linger.
            if (rrd.RelatedDocumentIds == null)
            {
                rrd.ProjectId = null;
                rrd.EnvironmentId = null;
                return;
            }

            rrd.EnvironmentId = GetSingleGroupEntry(rrd.RelatedDocumentIds, "environments");
            rrd.ProjectId = GetSingleGroupEntry(rrd.RelatedDocumentIds, "projects");
        }

        static string GetSingleGroupEntry(IEnumerable<string> relatedDocumentIds, string group)
        {
            // SingleOrDefault throws when two IDs fall in the same group, so a document may refer
            // to at most one environment and one project; with none the result is null.
            return relatedDocumentIds.SingleOrDefault(id =>
            {
                string idgroup, idrest;
                DocumentIdParser.Split(id, out idgroup, out idrest);
                // Group names are compared without regard to case.
                return idgroup.Equals(group, StringComparison.InvariantCultureIgnoreCase);
            });
        }
    }
}
