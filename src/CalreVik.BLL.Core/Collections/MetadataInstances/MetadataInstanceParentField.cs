/*
 * Turns one DataRow into an instance id plus one name/value pair for each other column. The
 * MetadataId column supplies the id, and every remaining column becomes a ParentField. Load
 * rebuilds the list on each call, so loading a second row replaces the first row's fields instead
 * of adding to them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace CalreVik.BLL.Core.Collections.MetadataInstances
{
    public class MetadataInstanceParentField
    {
        public long MetadataInstanceId { get; set; }
        public List<ParentField> ParentFields { get; set; }

        public MetadataInstanceParentField()
        {
            ParentFields = new List<ParentField>();   
        }

        public void Load(DataRow row, DataColumnCollection columns)
        {
            // Resetting here means repeated Load calls never accumulate fields from earlier rows.
            ParentFields = new List<ParentField>();
            foreach (DataColumn column in columns)
            {
                if (column.Caption != "MetadataId")
                {

                    ParentField ParentField = new ParentField()
                    {
                        InternalName = Regex.Replace(column.Caption, @"[\[\]]", ""),
                        ValueField = row.ItemArray[column.Ordinal].ToString(), 
                    };
                    ParentFields.Add(ParentField);
                }
                else
                {
                    // Unboxing requires the MetadataId cell to hold a boxed long; DBNull or an int
                    // there throws InvalidCastException.
                    this.MetadataInstanceId = (long)row.ItemArray[column.Ordinal];
                }
            }
        }
    }
}
