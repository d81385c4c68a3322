/*
 * Checks the fluent event builder and the HTML formatter for events. The builder accumulates
 * message text and records a start index and length for each referenced document. It derives the
 * related ids, and from them the project and environment ids, out of those references and any
 * extra ids. The formatter then uses the same references to turn the message into HTML links.
 */
using System;
using System.Linq;
using Octopus.Platform.Documents.Model.Events;
using Xunit;

namespace Documents.Model.Tests
{
    public class EventTests
    {
        [Fact]
        public void BuilderGivesMessageReferencesAndRelatedIds()
        {
            // Assigning the builder to an Event relies on its conversion to Event, which builds it
            // without an explicit Build call.
            Event evt = Event.Build(EventCategory.Created)
                .Append("Deployed ")
                .AppendReference("Web", "projects-1")
                .Append(" to ")
                .AppendReference("Production", "environments-1")
                .AlsoRelatesTo("PROJECTS-1")
                .AlsoRelatesTo("releases-1")
                .WithComment("Hotfix")
                .By("bob", "users-1");

            Assert.Equal("Deployed Web to Production", evt.Message);
            // "Deployed " is 9 characters, so "Web" starts at 9 with length 3; "Deployed Web to "
            // is 16, so "Production" starts at 16 with length 10.
            Assert.Equal(new[] { 9, 16 }, evt.MessageReferences.Select(r => r.StartIndex));
            Assert.Equal(new[] { 3, 10 }, evt.MessageReferences.Select(r => r.Length));
            // The project was given as both "projects-1" and "PROJECTS-1", yet only one id
            // remains, so related ids are merged without regard to case.
            Assert.Equal(new[] { "environments-1", "PROJECTS-1", "releases-1" }, evt.RelatedDocumentIds.OrderBy(id => id, StringComparer.OrdinalIgnoreCase));
            // The project id keeps the casing passed to AlsoRelatesTo, not that of the reference.
            Assert.Equal("PROJECTS-1", evt.ProjectId);
            Assert.Equal("environments-1", evt.EnvironmentId);
            Assert.Equal(EventCategory.Created, evt.Category);
            Assert.Equal("Hotfix", evt.Comments);
            Assert.Equal("bob", evt.Username);
            Assert.Equal("users-1", evt.UserId);
        }

        [Fact]
        public void EventRelatedToTwoProjectsThrows()
        {
            var builder = Event.Build(EventCategory.Modified)
                .AppendReference("Web", "projects-1")
                .AlsoRelatesTo("projects-2");

            // Two different project ids on one event make Build throw instead of picking one.
            Assert.Throws<InvalidOperationException>(() => builder.Build());
        }

        [Fact]
        public void HtmlEncodesTheTextAndLinksEachReference()
        {
            Event evt = Event.Build(EventCategory.Modified)
                .Append("Changed <b> in ")
                .AppendReference("R&D", "projects-1")
                .Append("!");

            // Plain text is HTML-encoded, and each reference becomes a link built from its
            // document id, with its label also encoded.
            Assert.Equal("Changed &lt;b&gt; in <a href='/r/projects-1'>R&amp;D</a>!", EventFormatter.ToHtml(evt));
        }
    }
}
