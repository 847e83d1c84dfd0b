/*
 * Publishes the smart menu, either all of it or a preview of one digital menu, and exposes
 * publishing status, resource extraction, sender creation and owner assignment for a menu or a
 * workplace.
 */
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.SmartMenu.DTOs;
using CALVILIO.POS.Server.SmartMenu.Impl;

namespace CALVILIO.POS.Server.SmartMenu;

public interface ISmartMenuService
{
    SmartMenuPublishStatus PublishStatus { get; }

    void PublishAll();
    /// <summary>
    /// The id of the published preview is handed back through the out parameter.
    /// </summary>
    void PublishPreview(DigitalMenu digitalMenu, out string previewId);

    IEnumerable<string> ExtractAllResources();
    void SetOwner(DigitalMenu menu);
    SenderSMDTO CreateSender();
    void SetOwner(Workplace workplace);
}
