using System;
using System.IO;
using System.Text;
using System.Xml;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.xml;
using JalvaTor.Framework.util.xml.PojoClasses;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// The stored identity files (i.cod) of the workstation.
    /// </summary>
    public class ArmIcodManager : OrmModelManager<ArmIcod>
    {
        private static readonly ArmIcodManager instance = new ArmIcodManager();

        public static ArmIcodManager Instance
        {
            get { return instance; }
        }

        public override Type getModelClass()
        {
            return typeof(ArmIcod);
        }

        /// <summary>
        /// What a received i.cod holds, or null when the bytes are not a readable i.cod.
        /// </summary>
        public IcodInfo ValidateNewIcod(byte[] data)
        {
            try
            {
                string text;
                using (StreamReader reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
                {
                    text = reader.ReadToEnd();
                }
                XmlDocument doc = XmlParser.Instance.LoadXml(text);
                if (doc == null)
                {
                    return null;
                }
                return XmlParser.Instance.GetXmlParser().GetIcodInfo(doc);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
