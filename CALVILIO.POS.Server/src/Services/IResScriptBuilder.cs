/*
 * Declares a single operation that builds a script and returns it as a string.
 */
namespace CALVILIO.POS.Server.Services
{
	public interface IResScriptBuilder
	{
		string Build();
	}
}
