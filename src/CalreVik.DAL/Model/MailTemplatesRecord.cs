/*
 * Holds a mail template found by TemplateKey, with a title, a body, a default sender, a
 * UserUpdatable flag and a nullable IsHtml that can be true, false or unset. It has no
 * navigations, and a MailTemplateId of 0 marks it as new.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System;
using System.Diagnostics;

[DebuggerDisplay("MailTemplatesRecord Id={MailTemplateId}")]
public class MailTemplatesRecord : IKeyedEntity
{
    public MailTemplatesRecord()
    {
    }

    public long MailTemplateId { get; set; }
    public string TemplateKey { get; set; }
    public string InternalDescription { get; set; }
    public bool UserUpdatable { get; set; }
    public string Title { get; set; }
    public string Body { get; set; }
    public Nullable<bool> IsHtml { get; set; }
    public string DefaultSender { get; set; }

    public bool IsNew => !EntityId.HasValue;

    public long? EntityId => MailTemplateId != default ? MailTemplateId : null;
}
