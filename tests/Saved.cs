namespace Documents.Model.Tests
{
    /// <summary>
    /// Sets a document's protected Id, as the document store does when it saves one.
    /// </summary>
    static class Saved
    {
        public static T WithId<T>(T document, string id)
        {
            typeof(T).GetProperty("Id").SetValue(document, id);
            return document;
        }
    }
}
