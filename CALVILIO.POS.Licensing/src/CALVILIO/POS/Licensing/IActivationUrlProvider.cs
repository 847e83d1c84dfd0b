/*
 * Supplies the URL that the activation web service proxy is built with.
 */
namespace CALVILIO.POS.Licensing
{
	public interface IActivationUrlProvider
	{
		string Url { get; }
	}
}
