/*
 * Maps one metadata history entry to a view model. Load takes its modification date and, for each
 * author history, builds an AuthorHistoryModel through that model's own Load, appending it to the
 * list the constructor creates empty.
 */
using CalreVik.BLL.Services.Historical;
using System;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Common.Models.MetaHistories;

public class MetadataHistoryModel
{
    public MetadataHistoryModel()
    {
        AuthorHistories = new List<AuthorHistoryModel>();
    }
    /// <summary>
    /// Date de modification de la métadonnée
    /// </summary>
    public DateTime ModifiedDate { get; set; }


    public List<AuthorHistoryModel> AuthorHistories { get; }

    public void Load(MetadataHistory metadataHistorical)
    {
        ModifiedDate = metadataHistorical.ModifiedDate;
        foreach (var authorHistory in metadataHistorical.AuthorHistories)
        {
            var authorHistoryModel = new AuthorHistoryModel();
            authorHistoryModel.Load(authorHistory);
            AuthorHistories.Add(authorHistoryModel);
        }
    }
}
