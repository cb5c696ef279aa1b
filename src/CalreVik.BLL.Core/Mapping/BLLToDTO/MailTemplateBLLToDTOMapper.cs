/*
 * Copies mail templates between the MailTemplate entity and MailTemplateDTO in both directions.
 * This covers the template key, the title and body text, the HTML flag, the default sender and
 * whether users may update the template. All eight properties keep their names on both sides and
 * are assigned directly, with no validation or transformation, and the mapper holds no state.
 */
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO
{
    public class MailTemplateBLLToDTOMapper : BaseMapper<Entities.Email.MailTemplate, MailTemplateDTO>
    {
        public override MailTemplateDTO Map(Entities.Email.MailTemplate source)
        {
            var ret = new MailTemplateDTO();
            this.MapToInstance(source, ret);
            return ret;
        }

        public override Entities.Email.MailTemplate ReverseMap(MailTemplateDTO source)
        {
            var ret = new Entities.Email.MailTemplate();
            this.ReverseMapToInstance(source, ret);
            return ret;
        }

        public override void MapToInstance(Entities.Email.MailTemplate source, MailTemplateDTO target)
        {
            target.Id = source.Id;
            target.TemplateKey = source.TemplateKey;
            target.InternalDescription = source.InternalDescription;
            target.UserUpdatable = source.UserUpdatable;
            target.Title = source.Title;
            target.Body = source.Body;
            target.IsHtml = source.IsHtml;
            target.DefaultSender = source.DefaultSender;
        }

        /// <summary>
        /// UserUpdatable is written back from the DTO like every other property, so the entity gets
        /// whatever flag the caller sends.
        /// </summary>
        public override void ReverseMapToInstance(MailTemplateDTO source, Entities.Email.MailTemplate target)
        {
            target.Id = source.Id;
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
