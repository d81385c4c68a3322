/*
 * Gathers the variable names as constants, grouped by the document they describe, so each name is
 * written only once. Because these are const, each value is copied into every assembly that uses
 * it; a changed value reaches another assembly only when that assembly is rebuilt.
 */
namespace Octopus.Platform.Variables
{
    /// <summary>
    /// The names of the variables the documents contribute; each is its path below this class.
    /// </summary>
    public static class SpecialVariables
    {
        public static class Environment
        {
            public const string Id = "Environment.Id";
            public const string Name = "Environment.Name";
            public const string SortOrder = "Environment.SortOrder";
        }

        public static class Machine
        {
            public const string Id = "Machine.Id";
            public const string Name = "Machine.Name";
            public const string Roles = "Machine.Roles";
            public const string Hostname = "Machine.Hostname";
        }

        public static class Deployment
        {
            public const string Id = "Deployment.Id";
            public const string Name = "Deployment.Name";
            public const string Created = "Deployment.Created";
            public const string Comments = "Deployment.Comments";
            public const string ForcePackageDownload = "Deployment.ForcePackageDownload";
            public const string SpecificMachines = "Deployment.SpecificMachines";
        }

        public static class Step
        {
            public const string Id = "Step.Id";
            public const string Name = "Step.Name";
        }

        public static class Action
        {
            public const string Id = "Action.Id";
            public const string Name = "Action.Name";
            /// <summary>
            /// Also serves as a property key on actions and on steps. A step's value, when set,
            /// takes precedence over its action's, and the value is split at commas into trimmed
            /// roles, with empty roles dropped.
            /// </summary>
            public const string TargetRoles = "Action.TargetRoles";

            public static class Package
            {
                /// <summary>
                /// An action holding a property under this key counts as a package action, and the
                /// first step with such an action marks where package acquisition happens.
                /// </summary>
                public const string NuGetPackageId = "Action.Package.NuGetPackageId";
            }
        }

        public static class Version
        {
            public const string LastMajor = "Version.LastMajor";
            public const string LastMinor = "Version.LastMinor";
            public const string NextPatch = "Version.NextPatch";
        }
    }
}
