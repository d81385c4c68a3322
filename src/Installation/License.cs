/*
 * Stores license text as a document under the fixed CurrentId; Name is implemented explicitly, so
 * it always reads "License" and is visible only through IDocument.
 */
namespace Octopus.Platform.Documents.Model.Installation
{
    public class License : IDocument
    {
        public const string CurrentId = "licenses-current";

        public License(string licenseText)
        {
            LicenseText = licenseText;
        }

        public string Id { get; set; }

        public string LicenseText { get; set; }

        string IDocument.Name
        {
            get { return "License"; }
        }
    }
}
