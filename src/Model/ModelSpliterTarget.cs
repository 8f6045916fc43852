/*
 * Holds one split target for XML serialization: a name written as the "name" attribute, the Excel
 * path as an "excelpath" element, and its data copy entries as "datacopy" items inside a
 * "datacopies" element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Controls;

namespace Beldevo.Year_2020_Rep.ExcelSpliter.Model
{
    [Serializable]
    public class ModelSpliterTarget
    {
        private string _Name;
        [XmlAttribute("name")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _ExcelPath;
        [XmlElement("excelpath")]
        public string ExcelPath
        {
            get { return _ExcelPath; }
            set { _ExcelPath = value; }
        }

        /// <summary>
        /// No list is created here, so a newly constructed target has DataCopies null until it is
        /// assigned or filled by deserialization.
        /// </summary>
        private List<ModelSpliterDataCopy> _DataCopies;
        [XmlArray("datacopies")]
        [XmlArrayItem("datacopy")]
        public List<ModelSpliterDataCopy> DataCopies
        {
            get { return _DataCopies; }
            set { _DataCopies = value; }
        }

    }
}
