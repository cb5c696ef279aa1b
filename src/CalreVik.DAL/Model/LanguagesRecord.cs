/*
 * Describes a language with English and native names, an LCID number, an ISO name, display keys,
 * an order, and IsDefault and IsVisible flags. It gathers the field values, translation labels,
 * users, export files and grid options that refer to it. The constructor creates all five
 * collections as empty HashSets.
 */
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

using System;
using System.Diagnostics;
using System.Collections.Generic;

[DebuggerDisplay("LanguagesRecord Id={LanguageId}")]
public class LanguagesRecord : IKeyedEntity
{
    public LanguagesRecord()
    {
        this.FieldValues = new HashSet<FieldValuesRecord>();
        this.TranslationLabels = new HashSet<TranslationLabelsRecord>();
        this.Users = new HashSet<UsersRecord>();
        this.ExportFiles = new HashSet<ExportFilesRecord>();
        this.UserGridOptions = new HashSet<UserGridOptionsRecord>();
    }

    public long LanguageId { get; set; }
    public string EnglishName { get; set; }
    public string NativeName { get; set; }
    public int LCID { get; set; }
    public string ISOName { get; set; }
    public string PictureKey { get; set; }
    public string StyleKey { get; set; }
    public Nullable<int> DisplayOrder { get; set; }
    /// <summary>
    /// IsDefault and IsVisible are independent flags stored on each row.
    /// </summary>
    public bool IsDefault { get; set; }
    public bool IsVisible { get; set; }

    public virtual ICollection<FieldValuesRecord> FieldValues { get; set; }
    public virtual ICollection<TranslationLabelsRecord> TranslationLabels { get; set; }
    public virtual ICollection<UsersRecord> Users { get; set; }
    public virtual ICollection<ExportFilesRecord> ExportFiles { get; set; }
    public virtual ICollection<UserGridOptionsRecord> UserGridOptions { get; set; }

    public bool IsNew => !EntityId.HasValue;

    /// <summary>
    /// A LanguageId of 0 gives a null EntityId and IsNew true.
    /// </summary>
    public long? EntityId => LanguageId != default ? LanguageId : null;
}
