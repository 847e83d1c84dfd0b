/*
 * Lists the three outcomes of a registration call, which are serialized to XML by member name.
 */
namespace CALVILIO.POS.Infrastructure.Proxies {
    
    
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.calvilio.es/")]
    public enum RegistrationResult {
        
        UserCreated,
        
        UserUpdated,
        
        InvalidPassword,
    }
}
