/*
 * Copies an edited style onto a stored Style: the back color directly, the text through the
 * translatable-string store under the given key, and the image through the image DAO, which is
 * replaced only when its bytes differ.
 */
namespace CALVILIO.POS.Server.Services.Impl;

using System;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Bus.Common.DTOs;

public class StyleService : IStyleService
{
    private readonly IImageDAO dao;
    private readonly ITranslatableStringDAO translatableStringDAO;

    public StyleService(IImageDAO dao,
        ITranslatableStringDAO translatableStringDAO)
    {
        this.dao = dao;
        this.translatableStringDAO = translatableStringDAO;
    }

    public void Synchronize(string key, StyleForEditionDTO newStyle, Style existingStyle)
    {
        existingStyle.BackColor = newStyle.BackColor;
        translatableStringDAO.Save(key, newStyle.Text, 
            value => existingStyle.Text = value.Trim());

        // A null or empty image removes the stored image and resets ImageId to Guid.Empty.
        if (newStyle.ImageContent == null || newStyle.ImageContent.Length == 0)
        {
            dao.Remove(existingStyle.ImageId);
            existingStyle.ImageId = Guid.Empty;
            return;
        }

        var image = dao.FindById(existingStyle.ImageId);
        // A missing stored image counts as changed, so a new one is added.
        var imageChanged = image == null || !image.Content.SequenceEqual(newStyle.ImageContent);

        if (imageChanged)
        {
            var newImage = new ImageDTO{
                Content = newStyle.ImageContent
            };
            // The new image is added before the old one is removed, and ImageId then takes the Id
            // that newImage holds after Add.
            dao.Add(newImage);
            dao.Remove(existingStyle.ImageId);

            existingStyle.ImageId = newImage.Id;
        }
    }
}
