/*
 * Imports ColorModel items from the Colors element, creating missing colors under the incoming id
 * and updating existing ones. SaveItem loads by id from the current session and inserts through
 * Replicate when the color is absent. It then overwrites name and priority, applies the value only
 * when the document carries one, and finally flushes and evicts.
 */
using System;
using DrawingColor = System.Drawing.Color;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using NHibernate;
using CALVILIO.Stack.Persistence;
using log4net;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class ColorImporter<TDocument> : Importer<TDocument, ColorModel>
    {
        public ColorImporter(ILog logger, IDocumentValidator<TDocument> validator, IModelReader<TDocument> reader, IObjectPersister<ServerSettings> settingsStore)
            : base(logger, validator, reader, settingsStore)
        {}

        protected override string ElementName
        {
            get { return "Colors"; }
        }

        protected override void SaveItem(ColorModel model, GlobalData global)
        {
            var color = UnitOfWork.CurrentSession.Get<Color>(model.Id);
            if (color == null) {
                // A new color needs a value at construction, so a missing one defaults to black.
                var value = model.Value.IsPresent ? model.Value.Value : DrawingColor.Black;
                color = new Color(model.Name, model.Priority, value).SetIdFromIntegrationServices(model.Id);
                // ReplicationMode.Exception inserts under the preset id and throws instead of
                // overwriting a row that already has it.
                UnitOfWork.CurrentSession.Replicate(color, ReplicationMode.Exception);
            }
            color.Name = model.Name;
            color.Priority = model.Priority;

            // An absent Value leaves an existing color's value untouched.
            model.Value.IfPresent(value => color.Value = value);

            UnitOfWork.CurrentSession.Flush();
            // Evicting after the flush detaches the color, so the session stops tracking it for
            // later items.
            UnitOfWork.CurrentSession.Evict(color);
        }

        protected override string FormatErrorMessage(ColorModel item)
        {
            return Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_COLOR, item.Id, item.Name);
        }

        /// <summary>
        /// Priority is offered as the sort key for imported colors.
        /// </summary>
        protected override Func<ColorModel, object> SortExpression
        {
            get { return x => x.Priority; }
        }
    }

    [SerializeAs("Color")]
    public class ColorModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public XOptional<DrawingColor> Value { get; set; }
        public int Priority { get; set; }
    }
}
