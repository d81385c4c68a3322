namespace Octopus.Platform.Documents.ModelSupport
{
    /// <summary>
    /// How the server and a machine's Tentacle reach each other: a passive Tentacle listens for the
    /// server, an active one polls it.
    /// </summary>
    public enum CommunicationStyle
    {
        TentaclePassive,
        TentacleActive
    }
}
