/*
 * YAML root document for a semantic layer: it copies the name, description and datasets from an
 * existing layer and adds a version and custom extensions.
 */
using System;
using System.Collections.Generic;
using YamlDotNet.Serialization;

namespace CalreVik.BLL.Services.Export.Entities.Yaml
{
    public class OssieSemanticLayerDocument : OssieSemanticLayer
    {
        public OssieSemanticLayerDocument() 
        {
             
        }
        public OssieSemanticLayerDocument(OssieSemanticLayer semanticLayer)
        {
            this.Name = semanticLayer.Name;
            this.Description = semanticLayer.Description;
            this.Datasets = semanticLayer.Datasets;

        }

        /// <summary>
        /// Alias sets the YAML key name, and Order 0 places version ahead of the other ordered
        /// members.
        /// </summary>
        [YamlMember(Alias = "version", Order = 0)]
        public string Version { get; set; }

        [YamlMember(Alias = "custom_extensions", Order = 4)]
        public List<OssieCustomExtension> CustomExtensions { get; set; }
    }




}
