/*
 * Turns product data sheets into image records encoded in Base64 and writes them to a document.
 * The requested ids go to the data-sheet provider, each returned sheet becomes a
 * ProductImageModel, and the sequence goes to the writer under the "ProductImages" element.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.IntegrationServices.Impl;

public interface IProductImagesExporter<in TDocument> : IModelExporter<TDocument, int[]>;

public class ProductImagesExporter<TDocument> : IProductImagesExporter<TDocument>
{
    private readonly IProductDataSheetProvider provider;
    private readonly IModelWriter<TDocument> writer;

    public ProductImagesExporter(IProductDataSheetProvider provider,
                                 IModelWriter<TDocument> writer)
    {
        this.provider = provider;
        this.writer = writer;
    }

    public void ExportTo(TDocument document, int[] productIds)
    {
        // GetDataSheets is called immediately, but the Select is deferred, so each sheet is
        // converted only when the writer enumerates the sequence. A null ImageContent makes
        // Convert.ToBase64String throw ArgumentNullException at that point.
        var productImages = provider.GetDataSheets(productIds)
                                    .Select(dataSheet => new ProductImageModel
                                                         {
                                                             ProductId = dataSheet.ProductId,
                                                             ImageContent = Convert.ToBase64String(dataSheet.ImageContent)
                                                         });

        writer.WriteTo(document, "ProductImages", productImages);
    }
}


[SerializeAs("ProductImage")]
public class ProductImageModel
{
    public int ProductId { get; set; }

    public string ImageContent { get; set; }
}
