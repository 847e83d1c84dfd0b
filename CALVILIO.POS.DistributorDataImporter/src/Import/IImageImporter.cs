/*
 * Defines a contract for attaching an image file to a button style or a product data sheet.
 */
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.DistributorDataImporter.Import;

public interface IImageImporter
{
    void SetImage(Style style, string imageFile);
    void SetImage(ProductDataSheet dataSheet, string imageFile);
}
