using System.Net;
using System.Text;
using Octopus.Platform.Documents.Model.Events;

namespace Octopus.Platform.Documents.Model.Events
{
    public class EventFormatter
    {
        public static string ToHtml(Event @event)
        {
            var message = @event.Message ?? string.Empty;
            var builder = new StringBuilder();

            //the position tracks how much of the message text has been written so far
            var position = 0;
            // References must be ascending and non-overlapping within the message, else Substring
            // throws. E.g. "Deployed Release 1.0" with (9, 11) gives "Deployed <a
            // href='/r/releases-1'>Release 1.0</a>".
            foreach (var breadCrumb in @event.MessageReferences)
            {
                //write the text preceding the link
                builder.Append(WebUtility.HtmlEncode(message.Substring(position, breadCrumb.StartIndex - position)));

                //write the link around the referenced text
                builder.Append("<a href='/r/");
                builder.Append(WebUtility.HtmlEncode(breadCrumb.ReferencedDocumentId));
                builder.Append("'>");
                builder.Append(WebUtility.HtmlEncode(message.Substring(breadCrumb.StartIndex, breadCrumb.Length)));
                builder.Append("</a>");

                position = breadCrumb.StartIndex + breadCrumb.Length;
            }

            builder.Append(WebUtility.HtmlEncode(message.Substring(position)));

            return builder.ToString();
        }
    }
}
