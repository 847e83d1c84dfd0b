using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using CALVILIO.POS.Server.VerifactuService;

namespace CALVILIO.POS.Server.Verifactu.Impl
{
    public class VerifactuDataFactory: IVerifactuDataFactory
    {
        private readonly ISystemEnvironment environment;
        private readonly ServerSettings serverSettings;
        private readonly IMachineIdGenerator machineGenerator;
        private readonly IInvoiceRepository invoiceRepository;
        private readonly ISifSettingsRepository sifSettingsRepository;
        private readonly IVatRepository vatRepository;

        public VerifactuDataFactory(
            ISystemEnvironment environment,
            IObjectPersister<ServerSettings> settingsStore,
            IMachineIdGenerator machineGenerator,
            IInvoiceRepository invoiceRepository,
            ISifSettingsRepository sifSettingsRepository,
            IVatRepository vatRepository)
        {
            this.environment = environment;
            this.serverSettings = settingsStore.Load();
            this.machineGenerator = machineGenerator;
            this.invoiceRepository = invoiceRepository;
            this.sifSettingsRepository = sifSettingsRepository;
            this.vatRepository = vatRepository;
        }
        
        public VerifactuData Create(Invoice invoice)
        {
            var workplace = invoice.Pos.Workplace;
            if (!(workplace.EnableVerifactu))
            {
                return VerifactuData.Null;
            }

            if (invoice.HasTicketBAIData || (invoice.RelatedInvoice != null && invoice.RelatedInvoice.HasTicketBAIData))
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_CREATE_INVOICE_WITH_TICKET_BAI_DATA_FROM_VERIFACTU));
            }

            if ((invoice.BusinessDay.Date < workplace.SifSettings.VerifactuScheduleActivation.Date || workplace.SifSettings.VerifactuScheduleActivation == DateTime.MinValue))
            {
                return VerifactuData.Null;
            }

            Check.Require(workplace.SifSettings != null, "El SifSettings no puede ser nulo");

            if (invoice.User.IsTrainee)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_CREATE_INVOICE_WITH_VERIFACTU_DATA_FROM_TRAINGING_USER));
            }

            if(invoice.Type.IsBasic() && invoice.ApplySurcharge)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_VERIFACTU_INVALID_INVOICE_TYPE_WITH_SURCHARGE));
            }

            CheckForRepeatedVats(invoice);

            return GenerateVerifactuData(invoice);
        }

        private void CheckForRepeatedVats(Invoice invoice)
        {
            var groupByVatPercentage = invoice.Amount.NonZeroTaxes.GroupBy(x => x.VatPercentage);

            bool hasRepeatedVatPercentages = groupByVatPercentage.Any(s => s.Count() > 1);

            if (hasRepeatedVatPercentages)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_VERIFACTU_REPEATED_VATS));
            }

            var groupBySurchargePercentage = invoice.Amount.NonZeroTaxes.GroupBy(x => x.SurchargePercentage);
            bool hasRepeatedSurchargePercentages = groupBySurchargePercentage.Any(s => s.Count() > 1);

            if (hasRepeatedSurchargePercentages)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_VERIFACTU_REPEATED_SURCHARGE_PERCENTAGES));
            }
        }

        private bool MustCheckAndGenerateCustomer(Invoice invoice)
        {
            return invoice.Customer != null && invoice.Customer.Id != 0
                && (invoice.Type == DocumentType.StandardInvoice || invoice.Type == DocumentType.StandardRefund);
        }

        private VerifactuData GenerateVerifactuData(Invoice invoice)
        {
            var workPlace = GetWorkplaceToUse(invoice);

            var sifSettings = invoice.Pos.Workplace.SifSettings;
            var lastInvoiceInWorkPlace = invoiceRepository.FindLastBySifSettings(sifSettings.Id, workPlace?.Id);
            var hash = Sha256Hash(sifSettings.Cif, invoice.Type, invoice.SerialNumber.SerieName, invoice.SerialNumber.Number, invoice.CreationDate, invoice.Amount.Tax + invoice.Amount.Surcharge, invoice.Amount.Net, lastInvoiceInWorkPlace.Convert(p => p.VerifactuData.Hash).GetValueOr(string.Empty));

            var xmlVerifactu = XmlSerializer<RegistroFacturaType>.Serialize(CreateRegistroFactura(invoice, lastInvoiceInWorkPlace, hash, sifSettings)).Replace($"<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n", "");

            return new VerifactuData(sifSettings, xmlVerifactu, workPlace, hash, CreateVerifactuUrl(invoice, sifSettings));
        }

        private VatType GetTaxType(Invoice invoice)
        {
            VatType? vatType = null;
            var taxTypes = new Dictionary<decimal, decimal>();

            var allVats = vatRepository.FindAll().ToArray();
            var vatIds = invoice.Items.SelectMany(t => t.Lines.Select(l => l.Product.VatId)).ToHashSet();

            vatIds.Each(vatId =>
            {
                var vat = allVats.FirstOrDefault(v => v.Id == vatId);
                if (vatType != null && vatType != vat.VatType)
                {
                    throw new DomainException(Localize.Text(Res.Msg.MSG_VERIFACTU_MIXED_TAX_TYPES));
                }
                vatType = vat.VatType;

                if (taxTypes.ContainsKey(vat.VatPercentage))
                {
                    throw new DomainException(Localize.Text(Res.Msg.MSG_VERIFACTU_MIXED_TAX_RATES));
                }

                taxTypes.Add(vat.VatPercentage, vat.SurchargePercentage);
            });

            if (vatType == null)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_VERIFACTU_NO_TAXES));
            }

            return vatType.Value;
        }

        private ImpuestoType ToImpuestoType(VatType vatType)
        {
            // Mapping:
            // Item01 - IVA
            // Item02 - IPSI
            // Item03 - IGIC
            // Item05 - Otros

            if (vatType == VatType.IVA) return ImpuestoType.Item01;
            if (vatType == VatType.IPSI) return ImpuestoType.Item02;
            if (vatType == VatType.IGIC) return ImpuestoType.Item03;
            if (vatType == VatType.Others) return ImpuestoType.Item05;

            throw new DomainException(Localize.Text(Res.Msg.MSG_VERIFACTU_UNKNOWN_TAX_TYPE));
        }

        private RegistroFacturaType CreateRegistroFactura(Invoice invoice, Maybe<Invoice> previousInvoice, string hash, SifSettings sifSettings)
        {
            VatType taxType = GetTaxType(invoice);
            
            return new RegistroFacturaType
            {
                Item = new RegistroFacturacionAltaType
                {
                    IDVersion = VersionType.Item10,
                    IDFactura = new IDFacturaExpedidaType
                    {
                        IDEmisorFactura = sifSettings.Cif,
                        NumSerieFactura = invoice.SerialNumber.ToString(),
                        FechaExpedicionFactura = invoice.CreationDate.ToString("dd-MM-yyyy"),
                    },
                    NombreRazonEmisor = sifSettings.FiscalName,
                    TipoFactura = GetDocumentType(invoice.Type),
                    FechaOperacion = invoice.BusinessDay.ToString("dd-MM-yyyy"),
                    DescripcionOperacion = invoice.Type.GetDescription(),
                    Destinatarios = MustCheckAndGenerateCustomer(invoice) ? CreateCustomer(invoice) : null,
                    Desglose = GetTaxes(invoice).Select(tax => new DetalleType
                    {
                        Impuesto = ToImpuestoType(taxType),
                        ImpuestoSpecified = true,
                        Item = CalificacionOperacionType.S1,
                        ClaveRegimen = invoice.Customer != null && invoice.Customer.ApplySurcharge && taxType == VatType.IVA ? IdOperacionesTrascendenciaTributariaType.Item18 : IdOperacionesTrascendenciaTributariaType.Item01,
                        ClaveRegimenSpecified = taxType == VatType.IVA || taxType == VatType.IGIC,
                        TipoImpositivo = Math.Round(tax.VatRate * 100, 2).ToString(CultureInfo.InvariantCulture),
                        BaseImponibleOimporteNoSujeto = tax.Gross.ToString(CultureInfo.InvariantCulture),
                        CuotaRepercutida = tax.Tax.ToString(CultureInfo.InvariantCulture),
                        CuotaRecargoEquivalencia = invoice.Customer != null && invoice.Customer.ApplySurcharge 
                            ? tax.Surcharge.ToString(CultureInfo.InvariantCulture)
                            : null,
                        TipoRecargoEquivalencia = invoice.Customer != null && invoice.Customer.ApplySurcharge 
                            ? Math.Round(tax.SurchargeRate * 100, 2).ToString(CultureInfo.InvariantCulture)
                            : null,
                    })
                    .ToArray(),
                    CuotaTotal = (invoice.Amount.Tax + invoice.Amount.Surcharge).ToString(CultureInfo.InvariantCulture),
                    ImporteTotal = invoice.Amount.Net.ToString(CultureInfo.InvariantCulture),
                    Encadenamiento = new RegistroFacturacionAltaTypeEncadenamiento
                    {
                        Item = GetEncadenamientoItem(previousInvoice, sifSettings)
                    },
                    SistemaInformatico = new SistemaInformaticoType
                    {
                        NombreRazon = "EXAMPLE SOFTWARE SL",
                        Item = "B00000000",
                        NombreSistemaInformatico = "Ágora",
                        IdSistemaInformatico = "AG",
                        Version = environment.ApplicationVersion,
                        NumeroInstalacion = machineGenerator.Generate(),
                        TipoUsoPosibleSoloVerifactu = SiNoType.S,
                        TipoUsoPosibleMultiOT = SiNoType.S,
                        IndicadorMultiplesOT = sifSettingsRepository.HasSeveralSifSettingsInUse() ? SiNoType.S : SiNoType.N
                    },
                    FechaHoraHusoGenRegistro = DateTime.SpecifyKind(invoice.CreationDate.TruncToSeconds(), DateTimeKind.Local),
                    TipoHuella = TipoHuellaType.Item01,   // SHA-256
                    Huella = hash
                }
            };
        }

        private PersonaFisicaJuridicaType[] CreateCustomer(Invoice invoice)
        {
            if (invoice.Customer.CountryCode.ToLowerInvariant() == "es" && !SpanishIdValidator.IsValidSpanishId(invoice.Customer.Cif))
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_INVALID_NIF));
            }

            return new PersonaFisicaJuridicaType[] {
                new PersonaFisicaJuridicaType
                {
                    NombreRazon = invoice.Customer.FiscalName,
                    Item = invoice.Customer.CountryCode.ToLowerInvariant() != "es" ? new IDOtroType { ID = invoice.Customer.Cif, IDType = PersonaFisicaJuridicaIDTypeType.Item06, CodigoPaisSpecified = true, CodigoPais = (CountryType2)Enum.Parse(typeof(CountryType2), invoice.Customer.CountryCode) } : invoice.Customer.Cif,
                }
            };
        }

        private TaxAmount[] GetTaxes(Invoice invoice)
        {
            var vatIds = invoice.Items.SelectMany(t => t.Lines.Select(l => l.Product.VatId)).ToHashSet();

            var taxAmounts = new List<TaxAmount>();

            foreach (var vatId in vatIds)
            {
                var tax = invoice.Amount.AllTaxes.ToArray()[vatId - 1];

                tax.SurchargeRate = invoice.Customer != null && invoice.Customer.ApplySurcharge ? tax.SurchargeRate : 0;
                tax.Surcharge = invoice.Customer != null && invoice.Customer.ApplySurcharge ? tax.Surcharge : 0;
                tax.SurchargePercentage = invoice.Customer != null && invoice.Customer.ApplySurcharge ? tax.SurchargePercentage : 0;

                taxAmounts.Add(tax);
            }

            return taxAmounts.ToArray();
        }

        private object GetEncadenamientoItem(Maybe<Invoice> invoice, SifSettings sifSettings)
        {
            if (!invoice.HasValue)
            {
                return PrimerRegistroCadenaType.S;
            }

            return invoice.Convert(i => BuildEncadenamientoFacturaAnterior(i, sifSettings))
                          .GetValueOrThrow("Debe haber un valor para el previous invoice");
        }

        private EncadenamientoFacturaAnteriorType BuildEncadenamientoFacturaAnterior(Invoice invoice, SifSettings sifSettings)
        {
            return new EncadenamientoFacturaAnteriorType
            {
                FechaExpedicionFactura = invoice.CreationDate.ToString("dd-MM-yyyy"),
                IDEmisorFactura = sifSettings.Cif,
                NumSerieFactura = invoice.SerialNumber.ToString(),
                Huella = invoice.VerifactuData.Hash
            };
        }

        private Workplace GetWorkplaceToUse(Invoice invoice)
        {
            if (serverSettings.InstallationType == InstallationType.Hub
                || serverSettings.InstallationType == InstallationType.HubClient)
            {
                return invoice.Pos.Workplace;
            }
            return null;
        }

        public static string Sha256Hash(string cif, DocumentType documentType, string serie, int number, DateTime creationDate, decimal taxAndSurchargeAmount, decimal netAmount, string previousHash)
        {
            var text = $"IDEmisorFactura={cif}&NumSerieFactura={serie}-{number}&FechaExpedicionFactura={creationDate:dd-MM-yyyy}" +
                       $"&TipoFactura={GetDocumentType(documentType)}" +
                       $"&CuotaTotal={taxAndSurchargeAmount.ToString(CultureInfo.InvariantCulture)}&ImporteTotal={netAmount.ToString(CultureInfo.InvariantCulture)}&Huella={previousHash}" +
                       $"&FechaHoraHusoGenRegistro={DateTime.SpecifyKind(creationDate, DateTimeKind.Local):yyyy-MM-dd\"T\"HH:mm:sszzz}";

            using (var sha256 = SHA256.Create())
            {
                var hashBytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(text));
                return string.Join("", hashBytes.Select(x => x.ToString("X2")));
            }
        }

        private static ClaveTipoFacturaType GetDocumentType(DocumentType documentType)
        {
            if (!documentType.IsInvoice())
            {
                throw new ArgumentException($"Se está intentando facturar en Verifactu un documento no permitido: {documentType.GetDescription()}");
            }

            if (documentType.IsBasic())
            {
                return ClaveTipoFacturaType.F2;
            }

            return ClaveTipoFacturaType.F1;
        }

        private string CreateVerifactuUrl(Invoice invoice, SifSettings sifSettings)
        {
            var verifactuEnvironment = serverSettings.VerifactuEnvironment == VerifactuEnvironment.Production ? "https://www2.agenciatributaria.gob.es" : "https://prewww2.aeat.es";

            return @"{0}/wlpl/TIKE-CONT/ValidarQR?nif={1}&numserie={2}&fecha={3}&importe={4}".F(
                verifactuEnvironment,
                sifSettings.Cif,
                Uri.EscapeDataString(invoice.SerialNumber.ToString()),
                invoice.CreationDate.ToString("dd-MM-yyyy"),
                invoice.Amount.Net.ToString(CultureInfo.InvariantCulture)
            );
        }
    }

}
