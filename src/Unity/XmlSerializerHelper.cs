using System;
using System.IO;
using System.Xml.Serialization;

namespace Beldevo.Year_2020_Rep.Unity
{
    public static class XmlSerializerHelper
    {
        /// <summary>
        /// Deserializes the XML text into T; extraTypes, when not null, names the further types
        /// the text may hold.
        /// </summary>
        public static T XmlToObject<T>(string xml, Type[] extraTypes)
        {
            XmlSerializer serializer = extraTypes == null ? new XmlSerializer(typeof(T)) : new XmlSerializer(typeof(T), extraTypes);
            using (StringReader reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }
    }
}
