using System;

namespace Octopus.Platform.Documents.Model
{
    /// <summary>
	///     Marks a property as one that can be restricted to particular properties
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class RestrictableAttribute : Attribute
	{
	    /// <summary>
	    /// The scope names the document group ("environments" on DeploymentEnvironment.Id) whose
	    /// IDs can restrict access.
	    /// </summary>
	    readonly string scope;

		public RestrictableAttribute(string scope)
		{
			this.scope = scope;
		}

		public string Scope
		{
			get { return scope; }
		}
	}
}
