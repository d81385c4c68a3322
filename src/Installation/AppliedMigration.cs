/*
 * Records one applied migration key and the UTC time it was applied. Both values are set only
 * through the constructor, which the JSON deserializer also uses.
 */
using System;
using Raven.Imports.Newtonsoft.Json;

namespace Octopus.Platform.Documents.Model.Installation
{
    public class AppliedMigration
    {
        public string Key { get; private set; }
        public DateTime AppliedAtUtc { get; private set; }

        [JsonConstructor]
        public AppliedMigration(string key, DateTime appliedAtUtc)
        {
            Key = key;
            AppliedAtUtc = appliedAtUtc;
        }
    }
}
