using CALVILIO.POS.Server.VerifactuService;
namespace Server.TicketBai.SuministroInformacion {
    using System.Xml.Serialization;
    using System.Diagnostics;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
    public class CabeceraType {
        
        private PersonaFisicaJuridicaESType obligadoEmisionField;
        
        private PersonaFisicaJuridicaESType representanteField;
        
        private CabeceraTypeRemisionVoluntaria remisionVoluntariaField;
        
        private CabeceraTypeRemisionRequerimiento remisionRequerimientoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PersonaFisicaJuridicaESType ObligadoEmision {
            get {
                return this.obligadoEmisionField;
            }
            set {
                this.obligadoEmisionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public PersonaFisicaJuridicaESType Representante {
            get {
                return this.representanteField;
            }
            set {
                this.representanteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public CabeceraTypeRemisionVoluntaria RemisionVoluntaria {
            get {
                return this.remisionVoluntariaField;
            }
            set {
                this.remisionVoluntariaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public CabeceraTypeRemisionRequerimiento RemisionRequerimiento {
            get {
                return this.remisionRequerimientoField;
            }
            set {
                this.remisionRequerimientoField = value;
            }
        }
    }
}
