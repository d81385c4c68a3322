namespace Octopus.Platform.Documents.Model
{
    /// <summary>
    /// A document that chooses its own id when first stored, rather than taking a generated one.
    /// </summary>
    public interface IHaveCustomId
    {
        string GetInitialCustomId();
    }
}
