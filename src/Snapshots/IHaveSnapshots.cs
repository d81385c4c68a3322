namespace Octopus.Platform.Documents.Model.Snapshots
{
    public interface IHaveSnapshots
    {
        /// <summary>
        /// A frozen copy that later changes to this document do not reach.
        /// </summary>
        object Snapshot();
    }
}
