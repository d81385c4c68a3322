/*
 * Pairs a library variable set id with a variable set snapshot id; both are fixed by the
 * constructor and have private setters.
 */
namespace Octopus.Platform.Documents.Model.Variables
{
    public class LibraryVariableSetSnapshot
    {
        public LibraryVariableSetSnapshot(string libraryVariableSetId, string variableSetSnapshotId)
        {
            VariableSetSnapshotId = variableSetSnapshotId;
            LibraryVariableSetId = libraryVariableSetId;
        }

        public string LibraryVariableSetId { get; private set; }
        public string VariableSetSnapshotId { get; private set; }
    }
}
