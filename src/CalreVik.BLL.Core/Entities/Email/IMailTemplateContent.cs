/*
 * Read-only mail template content: key, internal description, update flag, title, body, an
 * optional HTML flag and a default sender.
 */
namespace CalreVik.BLL.Core.Entities.Email
{
    public interface IMailTemplateContent
    {
        string TemplateKey { get; }

        string InternalDescription { get; }

        bool UserUpdatable { get; }

        string Title { get; }

        string Body { get; }

        bool? IsHtml { get; }

        string DefaultSender { get; }
    }
}
