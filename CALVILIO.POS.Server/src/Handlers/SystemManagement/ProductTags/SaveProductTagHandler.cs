/*
 * Creates or updates a product tag from its edition DTO, keeps its stored image in step with the
 * sent image bytes, persists it and writes an audit event. GetProductTag picks a new or an
 * existing entity and copies the fields onto it. SynchronizeImage then adds, replaces or removes
 * the image through the image DAO before the repository saves the tag.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using System;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ProductTags
{
    public class SaveProductTagHandler : AutoCommitMessageHandler<SaveProductTagRequest>
    {
        private readonly IProductTagRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly IImageDAO dao;

        public SaveProductTagHandler(IProductTagRepository repository, IAuditEventDAO auditory, IImageDAO dao)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.dao = dao;
        }

        protected override AbstractMessage Process(SaveProductTagRequest request)
        {
            var ProductTag = GetProductTag(request.Data);

            repository.Save(ProductTag);

            auditory.Register(
                              Audit
                                  .Event(Bus.Security.DTOs.AuditEventType.ProductTag_Save, request)
                                  .Text(global::CALVILIO.POS.Common.Localization.Res.Msg.MSG_PRODUCT_TAG_SAVED, Audit.String(ProductTag))
                             );

            return new SavePredefinedNoteResponse();
        }

        private Domain.Catalogue.ProductTag GetProductTag(ProductTagForEditionDTO dto)
        {
            // Id 0 marks a new tag, as produced by the create and duplicate handlers; any other Id
            // loads the stored tag to update.
            var ProductTag = dto.Id == 0 ? new Domain.Catalogue.ProductTag() : repository.FindById(dto.Id);

            // The name is trimmed before storing, matching the trimmed name that
            // ValidateProductTagHandler checks.
            ProductTag.Name = dto.Name.Trim();

            SynchronizeImage(dto, ProductTag);

            return ProductTag;
        }

        private void SynchronizeImage(ProductTagForEditionDTO newProductTag, Domain.Catalogue.ProductTag existingProductTag)
        {
            // A null or zero-length image means no image: the old one is removed and ImageId is
            // cleared to Guid.Empty.
            if (newProductTag.ImageContent == null || newProductTag.ImageContent.Length == 0)
            {
                dao.Remove(existingProductTag.ImageId);
                existingProductTag.ImageId = Guid.Empty;
                return;
            }

            var image = dao.FindById(existingProductTag.ImageId);
            // A new image is stored only if none is found for the current ImageId or its bytes
            // differ, so resaving identical bytes leaves the image untouched.
            if (image == null || !image.Content.SequenceEqual(newProductTag.ImageContent))
            {
                var imageDto = new ImageDTO
                               {
                    Content = newProductTag.ImageContent
                };

                // The new image is added before the old one is removed, and ImageId then takes the
                // Id that imageDto holds after Add.
                dao.Add(imageDto);
                dao.Remove(existingProductTag.ImageId);
                existingProductTag.ImageId = imageDto.Id;
            }
        }
    }
}
