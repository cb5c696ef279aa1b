/*
 * Carries a mail template under the contract name MailTemplate: a template key, description,
 * title, body, default sender and two flags.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "MailTemplate")]
    [DebuggerDisplay("MailTemplateDTO Id={Id}")]
    public class MailTemplateDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string TemplateKey { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        [DataMember]
        public bool UserUpdatable { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Body { get; set; }
        /// <summary>
        /// IsHtml is a nullable bool, unlike UserUpdatable, so it can be sent as true, false or
        /// unset.
        /// </summary>
        [DataMember]
        public bool? IsHtml { get; set; }
        [DataMember]
        public string DefaultSender { get; set; }
    }

}
