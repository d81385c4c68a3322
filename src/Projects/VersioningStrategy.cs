using Octopus.Platform.Variables;

namespace Octopus.Platform.Documents.Model.Projects
{
    /// <summary>
    /// Describes a strategy for versioning a project
    /// </summary>
    public class VersioningStrategy
    {
        /// <summary>
        /// Gives a template such as "#{...LastMajor}.#{...LastMinor}.#{...NextPatch}", which keeps
        /// major and minor and moves on the patch number.
        /// </summary>
        public static readonly string DefaultVariable = "#{" + SpecialVariables.Version.LastMajor + "}.#{" + SpecialVariables.Version.LastMinor + "}.#{" + SpecialVariables.Version.NextPatch + "}";

        /// <summary>
        /// If we have a donor package, its used as the basis for the next version. We use the
        /// version number of the latest release of this package.
        /// </summary>
        public string DonorPackageStepId { get; set; }

        /// <summary>
        /// If there is no donor package, we have to make something up. We can create something
        /// simple in this format
        /// </summary>
        public string Template { get; set; }
    }
}
