// Stand-in for the document database client, which is not rebuilt (see the README).
namespace Raven.Imports.Newtonsoft.Json
{
    public enum ObjectCreationHandling
    {
        Auto,
        Reuse
    }
}
