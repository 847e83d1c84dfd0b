/*
 * Moves tax definitions between the integration document and the database by their numeric id. The
 * importer takes each VatModel through SaveItem in Id order and reports failures with
 * FormatErrorMessage. The exporter lists every stored Vat as a VatModel under the same Vats
 * element, always marking Enabled and VatType as present, so its output can be imported back
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.Stack.Persistence;
using log4net;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    /// <summary>
    /// Imports the taxes by their id (one of the ten tax slots): a missing one is created with that
    /// id, and an absent optional field keeps the stored value.
    /// </summary>
    public class VatImporter<TDocument> : Importer<TDocument, VatModel>
    {
        public VatImporter(ILog logger, IDocumentValidator<TDocument> validator, IModelReader<TDocument> reader, IObjectPersister<ServerSettings> settingsStore)
            : base(logger, validator, reader, settingsStore)
        {}

        protected override string ElementName
        {
            get { return "Vats"; }
        }

        protected override void SaveItem(VatModel model, GlobalData global)
        {
            // The id is the tax's key, so an import updates the existing tax in place instead of
            // adding another.
            var vat = UnitOfWork.CurrentSession.Get<Vat>(model.Id);
            if (vat == null)
            {
                // Unlike users, the id goes into the constructor and the object is saved in the
                // usual way; it also stays attached to the session after the flush.
                vat = new Vat(model.Id, model.Name, model.VatRate, model.SurchargeRate);
                UnitOfWork.CurrentSession.Save(vat);
            }
            // Name and both rates are required in the model and always overwrite the stored
            // values, even right after creation; only Enabled and VatType keep their stored values
            // when absent.
            vat.Name = model.Name;
            vat.VatRate = model.VatRate;
            vat.SurchargeRate = model.SurchargeRate;
            model.Enabled.IfPresent(x => vat.Enabled = x);
            model.VatType.IfPresent(x => vat.VatType = x);

            // Flushing per item raises database errors while this item is being saved, not during
            // a later item.
            UnitOfWork.CurrentSession.Flush();
        }

        protected override string FormatErrorMessage(VatModel item)
        {
            return Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_VAT, item.Id, item.Name);
        }

        protected override Func<VatModel, object> SortExpression
        {
            get { return x => x.Id; }
        }
    }

    /// <summary>
    /// Exports the ten tax slots.
    /// </summary>
    public class VatExporter<TDocument> : MasterDataExporter<TDocument, VatModel>
    {
        public VatExporter(IModelWriter<TDocument> writer) : base(writer) { }

        protected override string ElementName
        {
            get { return "Vats"; }
        }

        protected override IEnumerable<VatModel> GetItemsToExport(ExportMasterDataParamsDTO @params)
        {
            // Loads every row and projects in memory. The Select is lazy, so the models are built
            // as the writer enumerates them.
            return UnitOfWork.CurrentSession.QueryOver<Vat>()
                .List<Vat>()
                .Select(vat => new VatModel
                {
                    Id = vat.Id,
                    Name = vat.Name,
                    VatRate = vat.VatRate,
                    SurchargeRate = vat.SurchargeRate,
                    Enabled = vat.Enabled.AsFound("Enabled"),
                    VatType = vat.VatType.AsFound("VatType")
                });
        }
    }

    [SerializeAs("Vat")]
    public class VatModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public decimal VatRate { get; set; }
        public decimal SurchargeRate { get; set; }
        public XOptional<bool> Enabled { get; set; }
        public XOptional<VatType> VatType { get; set; }
    }
}
