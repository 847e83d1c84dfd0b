using System.CodeDom.Compiler;
using System.Xml.Serialization;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlType(Namespace = "https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum IdOperacionesTrascendenciaTributariaType
{
    [XmlEnum("01")]
    Item01 = 0,
    [XmlEnum("02")]
    Item02 = 1,
    [XmlEnum("03")]
    Item03 = 2,
    [XmlEnum("04")]
    Item04 = 3,
    [XmlEnum("05")]
    Item05 = 4,
    [XmlEnum("06")]
    Item06 = 5,
    [XmlEnum("07")]
    Item07 = 6,
    [XmlEnum("08")]
    Item08 = 7,
    [XmlEnum("09")]
    Item09 = 8,
    [XmlEnum("10")]
    Item10 = 9,
    [XmlEnum("11")]
    Item11 = 10,
    [XmlEnum("14")]
    Item14 = 11,
    [XmlEnum("15")]
    Item15 = 12,
    [XmlEnum("17")]
    Item17 = 13,
    [XmlEnum("18")]
    Item18 = 14,
    [XmlEnum("19")]
    Item19 = 15,
    [XmlEnum("20")]
    Item20 = 16,
    [XmlEnum("21")]
    Item21 = 17
}

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
[XmlType(Namespace = "https://www2.agenciatributaria.gob.es/static_files/common/internet/dep/aplicaciones/es/aeat/tike/cont/ws/SuministroInformacion.xsd")]
public enum TipoPeriodoType
{
    [XmlEnum("01")]
    Item01 = 0,
    [XmlEnum("02")]
    Item02 = 1,
    [XmlEnum("03")]
    Item03 = 2,
    [XmlEnum("04")]
    Item04 = 3,
    [XmlEnum("05")]
    Item05 = 4,
    [XmlEnum("06")]
    Item06 = 5,
    [XmlEnum("07")]
    Item07 = 6,
    [XmlEnum("08")]
    Item08 = 7,
    [XmlEnum("09")]
    Item09 = 8,
    [XmlEnum("10")]
    Item10 = 9,
    [XmlEnum("11")]
    Item11 = 10,
    [XmlEnum("12")]
    Item12 = 11
}

namespace CALVILIO.POS.Server.Handlers
{
    public interface IMessageHandler
    {
        CALVILIO.POS.Bus.Common.Messages.AbstractMessage Handle(CALVILIO.POS.Bus.Common.Messages.AbstractMessage message);
    }
}

namespace CALVILIO.POS.Server.Hub
{
    public interface IDataSummaryFactory
    {
        CALVILIO.POS.Bus.Hub.DTOs.EntitySummaryDTO[] Create(System.Data.DataSet data);
    }
}

namespace CALVILIO.POS.Server.Extensions
{
    public interface IXOptional
    {
        bool IsPresent { get; }
        bool HasValue { get; }
        object Value { get; }
    }
}

namespace CALVILIO.POS.Server.IntegrationServices
{
    public interface ICanExportType
    {
        bool CanExport(string type);
    }
}

namespace CALVILIO.POS.Server.Hub
{
    public interface IUploadMessageProcessor
    {
        bool CanProcess(string type);
        void Process(CALVILIO.POS.Domain.Restaurant.Workplace workplace, System.Data.DataSet data);
    }
}

namespace CALVILIO.POS.Server.Hub
{
    using System.Collections.Generic;
    using CALVILIO.POS.Domain.ScaleSystem;
    using CALVILIO.POS.Domain.Accounting;
    using CALVILIO.POS.Domain.Documents;
    using CALVILIO.POS.Domain.Ordering;
    using CALVILIO.POS.Domain.Restaurant;
    using CALVILIO.POS.Domain.Warehouse;
    using CALVILIO.POS.Domain.Coupons;
    using CALVILIO.POS.Domain.Catalogue;
    using CALVILIO.POS.Domain.Attendance;
    using CALVILIO.POS.Bus.Security.DTOs;

    public interface IUploadMessageRegistry
    {
        void RegisterTicketFrozen(CALVILIO.POS.Domain.Ordering.Ticket ticket);
        void RegisterPreparationCompleted(int[] ticketLineIds);
        void RegisterTicketPayments(CALVILIO.POS.Domain.Ordering.Ticket ticket, IEnumerable<DocumentPayment> newPayments);
        void RegisterPosStatus(PosBase pos);
        void RegisterSystemCloseOut(SystemCloseOut closeOut, Workplace workplace);
        void RegisterSalesOrderCreated(CALVILIO.POS.Domain.Ordering.SalesOrder order);
        void RegisterSalesOrderDeleted(CALVILIO.POS.Domain.Ordering.SalesOrder order);
        void RegisterSalesOrderCancelled(CALVILIO.POS.Domain.Ordering.SalesOrder order);
        void RegisterTicketCancelled(CALVILIO.POS.Domain.Ordering.Ticket ticket);
        void RegisterDeliveryNoteCreated(CALVILIO.POS.Domain.Documents.DeliveryNote deliveryNote);
        void RegisterCashTransaction(CashTransaction transaction);
        void RegisterStockChange(CALVILIO.POS.Domain.Warehouse.StockChange stockChange);
        void RegisterPosCloseOut(PosCloseOut closeOut);
        void RegisterCustomerChanged(Customer customer);
        void RegisterProductCategoryAdded(ProductBase product, Category category);
        void RegisterProductCategoryRemoved(ProductBase product, Category category);
        void RegisterAuditEvents(IEnumerable<AuditEventDTO> events);
        void RegisterOccupancyStats();
        void RegisterInvoiceCreated(Invoice invoice);
        void RegisterInvoicePaymentChanged(Invoice invoice);
        void RegisterInvoiceTipAdded(Invoice invoice);
        void RegisterTicketPaymentsFrozen(Ticket ticket);
        void RegisterSalesOrderFrozen(SalesOrder order);
        void RegisterDeliveryNoteFrozen(DeliveryNote note);
        void RegisterTrainingSessionCompleted(CALVILIO.POS.Domain.Accounting.TrainingSession trainingSession);
        void RegisterSerieLatNumberExternallyUpdated(CALVILIO.POS.Domain.Restaurant.Serie serie);
        void RegisterDeliveryNoteDeleted(CALVILIO.POS.Domain.Documents.DeliveryNote deliveryNote);
        void RegisterAppointmentChanged(Appointment appointment);
        void RegisterAppointmentDeleted(Appointment appointment);
        void RegisterInvoiceCustomerUpdated(CALVILIO.POS.Domain.Documents.Invoice invoice);
        void RegisterDeliveryNoteCustomerUpdated(CALVILIO.POS.Domain.Documents.DeliveryNote note);
        void RegisterDeliveryNoteCustomerChanged(DeliveryNote note);
        void RegisterSalesOrderCustomerChanged(SalesOrder order);
        void RegisterWorkingPeriodChanged(WorkingPeriod period);
        void RegisterInvoiceProcessed(Invoice invoice);
        void RegisterInvoiceUnprocessed(Invoice invoice);
        void RegisterSalesOrderProcessed(SalesOrder order);
        void RegisterSalesOrderUnprocessed(SalesOrder order);
        void RegisterDeliveryNoteProcessed(DeliveryNote note);
        void RegisterDeliveryNoteUnprocessed(DeliveryNote note);
        void RegisterSalesOrderDeliveryStatusChanged(SalesOrder salesOrder);
        void RegisterDeliveryPersonBalanceChanged();
        void RegisterSalesOrderDeliveryPersonChanged(SalesOrder salesOrder);
        void RegisterScaleSaleItemsUpdated(CALVILIO.POS.Domain.ScaleSystem.ScaleSaleItem[] items);
        void RegisterCouponUpdated(Coupon coupon);
        void RegisterSalesOrderDeliveryAddressChangedEvent(SalesOrder order);
        void RegisterTicketTableCompanionsChangedEvent(Ticket ticket);
        void RegisterVerifactuDataUpdated(Invoice invoice);
        void RegisterSalesOrdersDelivered(SalesOrder[] deliveredOrders);
    }
}

namespace CALVILIO.POS.Server.Hub.Impl
{
    using System.Data;

    public interface IUploadMessagePreconditions
    {
        bool CanCreateDocumentFromTicket(int ticketId, string operationDescription, string messageType, DataSet data);
        bool CanChangeInvoicePayment(string serie, int number, string messageType, DataSet data);
        bool CanChangeProductCategory(int productId, int categoryId, string messageType, DataSet data);
    }
}

namespace CALVILIO.POS.Server.IntegrationServices
{
    using CALVILIO.POS.Bus.IntegrationServices.DTOs;

    /// <summary>
    /// Componente que exporta datos
    /// </summary>
    public interface IExporter<TDocument> : ICanExportType
    {
        /// <summary>
        /// Metodo que exporta un documento bajo unos parámetros determinados
        /// </summary>
        /// <param name="document">Documento</param>
        /// <param name="params">Parámetros de exportación</param>
        void ExportTo (TDocument document, ExportDataParamsDTO @params);
    }
    public interface IImporter<TDocument>
    {
        /// <summary>
        /// Valida el importador
        /// </summary>
        /// <param name="document">Documento</param>
        /// <returns>Resultado de la importacion</returns>
        ImportResult ValidateFrom (TDocument document);

        /// <summary>
        /// Importa los datos del documento
        /// </summary>
        /// <param name="document">DataSet con el documento</param>
        /// <returns>Resultado de la importacion</returns>
        ImportResult ImportFrom (TDocument document);
    }
    public interface IIntegrationService
    {
        /// <summary>
        /// Importa un contenido
        /// </summary>
        /// <param name="content">Contenido</param>
        /// <returns>Resultado de la imporacion</returns>
        ImportResult Import (string content);

        /// <summary>
        /// Exporta todos los datos historicos y presentes
        /// </summary>
        /// <param name="params">Parámetros de exportación</param>
        /// <returns>Contenido de los datos</returns>
        string ExportAllToString(ExportDataParamsDTO @params, bool requireLicense);

        /// <summary>
        /// Exporta un conjunto de datos relativos a entidades maestras
        /// </summary>
        /// <param name="params">Parámetros de exportación</param>
        /// <returns>Contenido de los datos</returns>
        string ExportMasterDataToString(ExportMasterDataParamsDTO @params);

        /// <summary>
        /// Exporta imágenes de productos a una cadena de carateres en formato XML.
        /// Solo productos vendibles en este TPV.
        /// </summary>
        /// <param name="productIds">Lista de identificadores de productos para exportar, si es NULL se exportan todos los productos</param>
        /// <returns>Contenido de los datos</returns>
        string ExportProductImagesToString(int[] productIds);

        /// <summary>
        /// Exporta los tickets abiertos
        /// </summary>
        /// <param name="params">Parametros de exportación</param>
        /// <returns>Contenido de los datos</returns>
        string ExportOpenedTickets(ExportOpenedTicketsParamsDTO @params);
    }
}

namespace CALVILIO.POS.Server.IntegrationServices
{
    using CALVILIO.POS.Domain.Documents;
    using CALVILIO.POS.Domain.Accounting;
    using CALVILIO.POS.Domain.Ordering;
    using CALVILIO.POS.Domain.Warehouse;

    /// <summary>
    /// Adaptador de la integración para XML
    /// </summary>
    public interface IXmlIntegrationService : IIntegrationService
    {
        /// <summary>
        /// Exporta una factura a un fichero .xml
        /// </summary>
        /// <param name="invoice">La factura a exportar</param>
        void ExportToFile(Invoice invoice);

        /// <summary>
        /// Exporta el cierre de caja en curso o no a un fichero .xml
        /// </summary>
        /// <param name="closeOut">El cierre de caja a exportar</param>
        void ExportToFile(PosCloseOut closeOut);

        /// <summary>
        /// Exporta el cierre de caja del sistema a un fichero .xml
        /// </summary>
        /// <param name="closeOut">El cierre de caja a exportar</param>
        void ExportToFile(CALVILIO.POS.Domain.Accounting.SystemCloseOut closeOut);

        /// <summary>
        /// Exporta un transacción de caja a un fichero .xml
        /// </summary>
        /// <param name="transaction">La transacción de caja a exportar</param>
        void ExportToFile(CashTransaction transaction);

        /// <summary>
        /// Exporta un albarán a un fichero .xml
        /// </summary>
        /// <param name="deliveryNote">El albarán a exportar</param>
        void ExportToFile(DeliveryNote deliveryNote);

        /// <summary>
        /// Exporta un pedido de venta a un fichero .xml
        /// </summary>
        /// <param name="salesOrder">El pedido a exportar</param>
        void ExportToFile(SalesOrder salesOrder);

        /// <summary>
        /// Exporta un pedido de compra a un fichero .xml
        /// </summary>
        /// <param name="purchaseOrder">El pedido a exportar</param>
        void ExportToFile(PurchaseOrder purchaseOrder);

        /// <summary>
        /// Exporta un albarán se entrada a un fichero .xml
        /// </summary>
        /// <param name="incomingDeliveryNote">El albaràn a exportar</param>
        void ExportToFile(IncomingDeliveryNote incomingDeliveryNote);

        /// <summary>
        /// Exporta una factura de compra a un fichero .xml
        /// </summary>
        /// <param name="purchaseInvoice">La factura a exportar</param>
        void ExportToFile(PurchaseInvoice purchaseInvoice);

        /// <summary>
        /// Valida una contenido xml
        /// </summary>
        /// <param name="xmlContent">Contenido xml</param>
        ImportResult Validate (string xmlContent);
    }
}

namespace CALVILIO.POS.Server.IntegrationServices
{
    using System.Collections.Generic;

    public interface IParser<TDocument>
    {
        TDocument Parse (string content);
    }
    public interface IModelWriter<TDocument>
    {
        void WriteTo<TModel> (TDocument document, string elementName, IEnumerable<TModel> items);
    }
    public interface IModelReader<TDocument>
    {
        ImportResult ReadFrom <TModel> (TDocument document, string elementName, out IEnumerable<TModel> items);
    }
    public interface IIntegrationServicesComponentFactory
    {
        IImporter<TDocument>[] CreateImporters<TDocument> ();
        IMasterDataExporter<TDocument>[] CreateMasterExporters<TDocument> ();
        IExporter<TDocument>[] CreateExporters<TDocument> ();
        Impl.IProductImagesExporter<TDocument> CreateProductImagesExporter<TDocument> ();
        IOpenedTicketsExporter<TDocument> CreateOpenedTicketsExporter<TDocument> ();
    }
    public interface IDocumentValidator<TDocument>
    {
        ImportResult ValidateFrom (TDocument document, string elementName);
    }
}

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public enum DocumentModelAutoPrint
    {
        /// <summary>
        /// No se imprime nunca
        /// </summary>
        Never = 0,
        /// <summary>
        /// Se imprime siempre
        /// </summary>
        Always = 1,
        /// <summary>
        /// Se imprime solo si es nuevo
        /// </summary>
        OnlyIfNew = 2
    }
    public enum DocumentModelAutoPrepare
    {
        /// <summary>
        /// No se prepara nunca
        /// </summary>
        Never = 0,
        /// <summary>
        /// Se prepara siempre
        /// </summary>
        Always = 1,
        /// <summary>
        /// Se prepara solo si es nuevo
        /// </summary>
        OnlyIfNew = 2
    }

    /// <summary>
    /// Interfaz para la propiedad que indica el tipo de serializador con que se debe exportar la propiedad.
    /// </summary>
    public interface ISerializationFormatAttribute
    {
        /// <summary>
        /// Metodo que obtiene el formato beneficiado de un valor
        /// </summary>
        /// <param name="value">Valor del que obtener el formato</param>
        /// <returns>El valor beneficiado</returns>
        string Format (object value);
    }
}

namespace CALVILIO.POS.Server.IntegrationServices
{
    using CALVILIO.POS.Bus.IntegrationServices.DTOs;

    public interface IProductImagesExporter<TDocument>
    {
        void ExportTo (TDocument document, int[] productIds);
    }
    public interface IOpenedTicketsExporter<TDocument>
    {
        void ExportTo (TDocument document, ExportOpenedTicketsParamsDTO @params);
    }
    public interface IMasterDataExporter<TDocument> : ICanExportType
    {
        void ExportTo(TDocument document, ExportMasterDataParamsDTO @params) ;
    }
}

namespace CALVILIO.POS.Server.IntegrationServices
{
    using CALVILIO.POS.Common;

    /// <summary>
    /// Creador de IIntegrationService
    /// </summary>
    public interface IIntegrationServiceFactory
    {
        /// <summary>
        /// Metodo que cread un IIntegrationService para un formato
        /// </summary>
        /// <param name="format">Formato con el que se quiere crear el IIntegrationService</param>
        /// <returns>El IIntegrationService que gestiona el formato</returns>
        IIntegrationService Create (SerializationFormat format);
    }
}

namespace CALVILIO.POS.Server.Mappers
{
    public interface IMapper<TSource, TTarget>
    {
        TTarget Map(TSource source);
    }
}

namespace CALVILIO.POS.Server.Mappers.Impl
{
    using CALVILIO.POS.Domain.Attendance;
    using CALVILIO.POS.Domain.Restaurant;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;

    /// <summary>
    /// Interfaz que define un mapeador de <see cref="WorkingPeriod"/> a <see cref="WorkingPeriodForEditionDTO"/>
    /// </summary>
    public interface IWorkingPeriodToWorkingPeriodDTOMapper
    {
        /// <summary>
        /// Mapea un <see cref="WorkingPeriod"/> a un <see cref="WorkingPeriodForEditionDTO"/>, usando el editor dado
        /// como el usuario actual
        /// </summary>
        /// <param name="source">Un periodo de trabajo</param>
        /// <param name="editor">El usuario que va a poder editar o modificar los datos</param>
        /// <returns>El DTO <see cref="WorkingPeriodForEditionDTO"/> resultado</returns>
        WorkingPeriodForEditionDTO Map(WorkingPeriod source, User editor);
    }
}

namespace CALVILIO.POS.Server.ScaleSystem
{
    using System.Collections.Generic;
    using CALVILIO.POS.Domain.ScaleSystem;
    using CALVILIO.POS.Domain.Catalogue;
    using CALVILIO.POS.Server.Services;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;

    /// <summary>
    /// Entidad para obtener la información necesaria para las básculas
    /// </summary>
    public interface IScaleSystemDataProvider
    {
        /// <summary>
        /// Devuelve las listas de formatos para un contador
        /// </summary>
        /// <param name="counter">Contador</param>
        /// <param name="invalidFormats">Formatos inválidos</param>
        /// <returns>Las listas de formatos</returns>
        IEnumerable<SaleFormat> GetSaleFormatsFor (ScaleCounter counter, out IEnumerable<InvalidFormatForScaleCounter> invalidFormats);

        /// <summary>
        /// Devuelve los textos de propiedades marcadas para enviar a la báscula, de los formatos indicados
        /// </summary>
        /// <param name="formats">Formatos que obtener los textos</param>
        /// <returns>Lista indexada por ProductId y un string como texto pegado de propiedades</returns>
        IDictionary<int, string> GetProductDataSheetText (IEnumerable<SaleFormat> formats);
    }
    /// <summary>
    /// Entidad que parsea una linea del ticket de venta
    /// </summary>
    public interface IScaleSaleItemParser
    {
        /// <summary>
        /// Método que parsea una línea del ticket de venta
        /// </summary>
        /// <param name="ticketLine">Línea del ticket</param>
        /// <returns>El objeto <see cref="ScaleSaleItem"/> creado.</returns>
        ScaleSaleItem Parse (string ticketLine);
    }
    /// <summary>
    /// Entidad que trata el código de barras pasado para la báscula
    /// </summary>
    public interface IScaleSystemBarcodeProcessor
    {
        /// <summary>
        /// Método que trata el código de barras
        /// </summary>
        /// <param name="barcodeText">Texto del código de barras</param>
        /// <param name="ticketId">Ticket</param>
        /// <param name="ticketWasAlreadyRead">En caso de ser un ticket saber si ya ha sido leído</param>
        /// <returns>Los productos que contiene el cógido de barras.</returns>
        QuantifiedPricedProduct[] Process (string barcodeText, int ticketId, out bool ticketWasAlreadyRead);

        /// <summary>
        /// Método que devuelve el producto del lookup
        /// </summary>
        /// <param name="lookUpInfo">Información del producto</param>
        /// <param name="ticketId">Id del ticket</param>
        /// <param name="useScalePrice">Usar precio de la báscula</param>
        /// <returns>El producto encontrado</returns>
        QuantifiedPricedProduct GetProduct (IProductLookUpInfo lookUpInfo, int ticketId, bool useScalePrice);
    }
    /// <summary>
    /// Entidad que externaliza los datos para la báscula
    /// </summary>
    public interface IScaleSystemDataExporter
    {
        /// <summary>
        /// Método que crea los fichero de datos de una báscula
        /// </summary>
        /// <param name="counters">Contadores</param>
        /// <param name="folder">Carpeta</param>
        ScaleExportSummary CreateAllDataFiles(IEnumerable<ScaleCounter> counters, string folder);

        /// <summary>
        /// Crea los ficheros de barcodes
        /// </summary>
        /// <param name="counters">Contadores</param>
        /// <param name="folder">Carpeta</param>
        void CreateBarcodesFile (IEnumerable<ScaleCounter> counters, string folder);
    }
    /// <summary>
    /// Entidad que actua con el matching de nombres de ficheros de la báscula
    /// </summary>
    public interface IScaleFileMatcher
    {
        /// <summary>
        /// Indica si un fichero es fichero de tickets
        /// </summary>
        /// <param name="fileName">Nombre del fichero</param>
        /// <returns>Indica si el fichero es un fichero de tickets</returns>
        bool IsTicketFile(string fileName);

        /// <summary>
        /// Indica si un fichero es un fichero de mantenimiento
        /// </summary>
        /// <param name="fileName">Nombre del fichero</param>
        /// <returns>Indica si el fichero es de mantenimiento</returns>
        bool IsMaintenanceFile (string fileName);
    }

    /// <summary>
    /// Entidad que procesa objetos obtenidos de una báscula
    /// </summary>
    public interface IScaleSystemManager
    {
        /// <summary>
        /// Incia el gestor del sistema de básculas
        /// </summary>
        void Start();

        /// <summary>
        /// Detiene el gestor del sistema de básculas
        /// </summary>
        void Stop();
    }

    /// <summary>
    /// Entidad que gestiona el servicio del sistema de básculas
    /// </summary>
    public interface IScaleSystemServiceController
    {
        /// <summary>
        /// Inicia el sistema de básculas
        /// </summary>
        void Init ();

        /// <summary>
        /// Exporta los códigos de barras a las básculas
        /// </summary>
        void ExportBarcodes ();

        /// <summary>
        /// Exporta todos los datos a las básculas
        /// </summary>
        ScaleExportSummary ExportAll ();
    }
    /// <summary>
    /// Entidad de validación de los contadores de la báscula
    /// </summary>
    public interface IScaleCounterValidator
    {
        /// <summary>
        /// Valida los datos de un contador de la báscula
        /// </summary>
        /// <param name="data">Información del contador</param>
        /// <returns>Una notificación con el resultado de la validación</returns>
        NotificationDTO Validate(ScaleCounterForEditionDTO data);
    }
}
