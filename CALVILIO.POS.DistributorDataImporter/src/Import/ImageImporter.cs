/*
 * Loads an image from a local path or URL, resizes and encodes it, and stores it as a new image
 * record. The image is then linked to a style or a product data sheet, and the previously linked
 * image is removed. Styles get a 120 by 120 bound and PNG encoding. Data sheets get a 1920 by 1920
 * bound and JPEG encoding at quality 40. Any load or encode failure surfaces as ArgumentException.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.Http;
using System;
using System.Drawing;
using System.IO;
using System.Net.Http;

namespace CALVILIO.POS.DistributorDataImporter.Import;

public class ImageImporter : IImageImporter
{
    private enum ImageFor { Style, DataSheet };

    /// <summary>
    /// One static client with proxy use turned off is shared by all instances for URL downloads.
    /// </summary>
    private static readonly HttpClient httpClient = HttpClientFactory.Create(null, x =>
    {
        x.UseProxy = false;
        x.Proxy = null;
    });

    private readonly IImageDAO imageDAO;

    public ImageImporter(IImageDAO imageDAO)
    {
        this.imageDAO = imageDAO;
    }

    public void SetImage(Style style, string imageFile)
    {
        var image = new POS.Bus.Common.DTOs.ImageDTO()
        {
            Id = Guid.NewGuid(),
            Content = GetImageFrom(imageFile, ImageFor.Style)
        };

        // The content was produced in the initializer above, so a failed load throws before this
        // line and the old image stays.
        imageDAO.Remove(style.ImageId);
        imageDAO.Add(image);

        style.ImageId = image.Id;
    }

    public void SetImage(ProductDataSheet dataSheet, string imageFile)
    {
        var image = new POS.Bus.Common.DTOs.ImageDTO()
        {
            Id = Guid.NewGuid(),
            Content = GetImageFrom(imageFile, ImageFor.DataSheet)
        };

        imageDAO.Remove(dataSheet.ImageId);
        imageDAO.Add(image);

        dataSheet.ImageId = image.Id;
    }

    private byte[] GetImageFrom(string fileOrUrl, ImageFor imageFor)
    {
        try
        {
            // The image kind picks both the bound and the format, for example 120/PNG for a style
            // and 1920/JPEG for a data sheet.
            var image = LoadImage(fileOrUrl).GetResized(imageFor == ImageFor.Style ? 120 : 1920, imageFor == ImageFor.Style ? 120 : 1920);
            return imageFor == ImageFor.Style ? image.ToPngByteArray() : image.ToJpegByteArray(40);
        }
        catch (Exception e)
        {
            // Every failure, including HTTP status and decoding errors, becomes an
            // ArgumentException carrying only the source and the inner message.
            throw new ArgumentException("No se ha podido cargar el fichero de imagen '{0}'.\r\n{1}".F(fileOrUrl, e.Message));
        }
    }

    private Image LoadImage(string fileOrUrl)
    {
        // File URIs load from disk. Anything else, such as an http address, is fetched with a GET
        // request.
        if (ConvertToUri(fileOrUrl).IsFile) return Image.FromFile(fileOrUrl);

        using (var request = new HttpRequestMessage(HttpMethod.Get, fileOrUrl))
        using (var response = httpClient.Send(request, HttpCompletionOption.ResponseHeadersRead))
        {
            response.EnsureSuccessStatusCode();
            using (Stream stream = response.Content.ReadAsStream())
            {
                // The body is copied into a MemoryStream because Image.FromStream needs its stream
                // to stay open while the image is used, and the response stream is disposed when
                // this block ends.
                var memory = new MemoryStream();
                stream.CopyTo(memory);
                memory.Position = 0;
                return Image.FromStream(memory);
            }
        }
    }

    private Uri ConvertToUri(string path)
    {
        try
        {
            return new Uri(path);
        }
        catch (UriFormatException)
        {
            path = Path.GetFullPath(path);
            return new Uri(path);
        }
    }
}
