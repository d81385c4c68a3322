/*
 * A singleton settings document holding an optional age after which unreleased packages are
 * deleted.
 */
using System;

namespace Octopus.Platform.Documents.Model.NuGet
{
    public class BuiltInRepositoryConfiguration
    {
        public static string SingletonId = "builtinrepositoryconfigurations-single";

        public string Id { get; set; }
        public TimeSpan? DeleteUnreleasedPackagesAfter { get; set; }
    }
}
