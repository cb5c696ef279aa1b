/*
 * Carries one 'MailTemplate' row under the contract name "MailTemplate": a key string, an optional
 * language link, a subject-style title, a body, an HTML flag and a default sender. Nothing is
 * validated.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'MailTemplate'.
    /// </summary>
    [DebuggerDisplay("MailTemplateDTO Id={Id}")]
    [DataContract(Name = "MailTemplate")]
    public class MailTemplateDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        /// <summary>
        /// LanguageId is nullable, so a template can be sent without any language.
        /// </summary>
        [DataMember]
        public Int64? LanguageId { get; set; }
        [DataMember]
        public String TemplateKey { get; set; }
        [DataMember]
        public String InternalDescription { get; set; }
        [DataMember]
        public Boolean UserUpdatable { get; set; }
        [DataMember]
        public String Title { get; set; }
        [DataMember]
        public String Body { get; set; }
        /// <summary>
        /// IsHtml is a nullable Boolean, so it has three states: true, false and unset.
        /// UserUpdatable, by contrast, falls back to false.
        /// </summary>
        [DataMember]
        public Boolean? IsHtml { get; set; }
        [DataMember]
        public String DefaultSender { get; set; }
    }
}
