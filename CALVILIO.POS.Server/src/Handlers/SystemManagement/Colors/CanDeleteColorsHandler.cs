/*
 * Reports whether a color may be deleted. A color may go only when the size-and-color DAO finds no
 * movement for it. The check is a public static method, so SaveColorsHandler applies the same rule
 * with its own DAO before deleting colors. Process only wraps the result in the response.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.Colors;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;

/// <summary>
/// Handler for delete colors
/// </summary>
public class CanDeleteColorsHandler : AutoCommitMessageHandler<CanDeleteColorRequest>
{
    private readonly ISizeAndColorDAO sizeAndColorDAO;

    /// <summary>
    /// Initializes a new instance of the <see cref="CanDeleteColorsHandler" /> class.
    /// </summary>
    public CanDeleteColorsHandler(ISizeAndColorDAO sizeAndColorDAO)
    {
        this.sizeAndColorDAO = sizeAndColorDAO;
    }

    /// <inheritdoc/>
    protected override AbstractMessage Process(CanDeleteColorRequest request)
    {
        bool canDeleteColor = CanDeleteColor(this.sizeAndColorDAO, request.Data.Id);

        return new CanDeleteColorResponse
        {
            CanDelete = canDeleteColor
        };
    }

    /// <summary>
    /// The single id is wrapped in a one-element array because ExistsAnyColorMovement takes an
    /// array of ids. A true result from this method means no movement exists.
    /// </summary>
    public static bool CanDeleteColor(ISizeAndColorDAO sizeAndColorDAO, int colorId)
    {
        return !sizeAndColorDAO.ExistsAnyColorMovement(new[] { colorId });
    }
}
