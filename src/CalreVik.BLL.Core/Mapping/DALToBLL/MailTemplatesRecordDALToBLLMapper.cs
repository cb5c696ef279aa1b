/*
 * Converts mail template rows to MailTemplate entities and back, copying key, description, title,
 * body, HTML flag, default sender and the UserUpdatable flag one to one.
 */
using CalreVik.BLL.Core.Entities.Email;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using System;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Maps MailTemplatesRecord rows to MailTemplate entities and back.
    /// </summary>
    public class MailTemplatesRecordDALToBLLMapper : BaseMapper<MailTemplatesRecord, MailTemplate>
    {

        public override MailTemplate Map(MailTemplatesRecord source)
        {
            var target = new MailTemplate();
            MapToInstance(source, target);
            return target;
        }

        public override MailTemplatesRecord ReverseMap(MailTemplate source)
        {
            var target = new MailTemplatesRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <summary>
        /// All eight values are copied as they are, with no defaults or trimming.
        /// </summary>
        public override void MapToInstance(MailTemplatesRecord source, MailTemplate target)
        {
            target.Id = source.MailTemplateId;
            target.TemplateKey = source.TemplateKey;
            target.InternalDescription = source.InternalDescription;
            target.UserUpdatable = source.UserUpdatable;
            target.Title = source.Title;
            target.Body = source.Body;
            target.IsHtml = source.IsHtml;
            target.DefaultSender = source.DefaultSender;
        }

        /// <summary>
        /// Mirrors MapToInstance. The key is set only when the entity has an Id, so for an unsaved
        /// template ReverseMap leaves MailTemplateId at its default.
        /// </summary>
        public override void ReverseMapToInstance(MailTemplate source, MailTemplatesRecord target)
        {
            if (source.Id.HasValue)
            {
                target.MailTemplateId = source.Id.Value;
            }

            target.TemplateKey = source.TemplateKey;
            target.InternalDescription = source.InternalDescription;
            target.UserUpdatable = source.UserUpdatable;
            target.Title = source.Title;
            target.Body = source.Body;
            target.IsHtml = source.IsHtml;
            target.DefaultSender = source.DefaultSender;
        }
    }
}
