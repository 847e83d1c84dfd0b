/*
 * Maps an image file name to a Guid, with a separate method for each kind of owner: user, product,
 * payment method, predefined note and allergen.
 */
using System;

namespace CALVILIO.POS.ServerCfgApplication.Services
{
    public interface IImageIdProvider
    {
        Guid ForUser(string imageFile);

        Guid ForProduct(string imageFile);

        Guid ForPaymentMethod(string imageFile);

        Guid ForPredefinedNote(string imageFile);

        Guid ForAllergen(string imageFile);
    }
}
