namespace Octopus.Platform.Documents.Model.Users
{
    /// <summary>
    /// Both properties are filled through setters after construction by the deserializer.
    /// </summary>
    public class ExternalSecurityGroup
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }

        public ExternalSecurityGroup()
        {
            // Default ctor needed for JSON deserialization.
        }
    }
}
