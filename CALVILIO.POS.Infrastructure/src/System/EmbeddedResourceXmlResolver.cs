using System;
using System.IO;
using System.Net;
using System.Xml;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.System
{
	/// <summary>
	/// Resolves XML includes from resources embedded next to the given type, so schemas and
	/// includes load without touching the file system.
	/// </summary>
	public class EmbeddedResourceXmlResolver : XmlResolver
    {
	    private readonly Type typeWithNamespace;

	    public EmbeddedResourceXmlResolver(Type typeWithNamespace)
		{
		    this.typeWithNamespace = typeWithNamespace;
		}

		public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn )
		{
		    // Only the file name part of the URI is used, so two includes with the same file name
		    // in different folders resolve to the same resource.
		    var stream = typeWithNamespace.Assembly.GetManifestResourceStream(typeWithNamespace, Path.GetFileName(absoluteUri.ToString()));
		    if (stream == null)
		    {
		        throw new FileNotFoundException("No se ha encontrado el recurso {0}".F(absoluteUri));
		    }
		    return stream;
		}

	    /// <summary>
	    /// Embedded resources need no credentials, so any value set here is ignored.
	    /// </summary>
	    public override ICredentials Credentials
		{
			set{}
		}
	}
}
