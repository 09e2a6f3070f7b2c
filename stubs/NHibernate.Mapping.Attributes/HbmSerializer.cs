// Stand-in for NHibernate.Mapping.Attributes, written for this project from how its models use
// the library. Not the original library.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace NHibernate.Mapping.Attributes
{
    /// <summary>
    /// Turns a class marked with [Class] and its mapped members into an hbm.xml document
    /// (urn:nhibernate-mapping-2.2) for Configuration.AddInputStream.
    /// </summary>
    public class HbmSerializer
    {
        public const string MappingNamespace = "urn:nhibernate-mapping-2.2";

        private static readonly HbmSerializer defaultSerializer = new HbmSerializer();

        public static HbmSerializer Default => defaultSerializer;

        /// <summary>
        /// Returns the mapping of one class as a stream positioned at its start.
        /// </summary>
        public Stream Serialize(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            ClassAttribute classAttribute = (ClassAttribute)Attribute.GetCustomAttribute(type, typeof(ClassAttribute), false);
            if (classAttribute == null)
            {
                throw new ArgumentException("Type " + type.FullName + " has no [Class] mapping attribute.", "type");
            }

            MemoryStream stream = new MemoryStream();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("hibernate-mapping", MappingNamespace);
                writer.WriteStartElement("class", MappingNamespace);
                BaseAttribute.Write(writer, "name", classAttribute.Name ?? BaseAttribute.ClassName(classAttribute.NameType ?? type));
                BaseAttribute.Write(writer, "table", classAttribute.Table);
                BaseAttribute.Write(writer, "lazy", classAttribute.LazyValue);

                List<KeyValuePair<MemberInfo, BaseAttribute[]>> groups = CollectGroups(type);
                // The schema wants the id before all other members.
                foreach (KeyValuePair<MemberInfo, BaseAttribute[]> group in groups.Where(g => g.Value[0] is IdAttribute))
                {
                    WriteGroup(writer, group.Key, group.Value);
                }
                foreach (KeyValuePair<MemberInfo, BaseAttribute[]> group in groups.Where(g => !(g.Value[0] is IdAttribute)))
                {
                    WriteGroup(writer, group.Key, group.Value);
                }

                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// One entry per member element: the element attribute followed by the attributes nested
        /// in it, in position order. Inherited members are included; a member redeclared in a
        /// derived class is taken once, from the most derived declaration.
        /// </summary>
        private static List<KeyValuePair<MemberInfo, BaseAttribute[]>> CollectGroups(Type type)
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            List<MemberInfo> members = new List<MemberInfo>();
            members.AddRange(type.GetProperties(flags));
            members.AddRange(type.GetFields(flags));

            List<KeyValuePair<MemberInfo, BaseAttribute[]>> groups = new List<KeyValuePair<MemberInfo, BaseAttribute[]>>();
            HashSet<string> seen = new HashSet<string>();
            foreach (MemberInfo member in members)
            {
                BaseAttribute[] attributes = (BaseAttribute[])Attribute.GetCustomAttributes(member, typeof(BaseAttribute), true);
                if (attributes.Length == 0 || !seen.Add(member.Name))
                {
                    continue;
                }
                // Reflection returns attributes in no fixed order; at equal positions the element
                // attribute goes first.
                BaseAttribute[] sorted = attributes
                    .Select((a, i) => new { Attribute = a, Index = i })
                    .OrderBy(x => x.Attribute.Position)
                    .ThenBy(x => x.Attribute.IsMemberElement ? 0 : 1)
                    .ThenBy(x => x.Index)
                    .Select(x => x.Attribute)
                    .ToArray();

                List<BaseAttribute> current = null;
                foreach (BaseAttribute attribute in sorted)
                {
                    if (attribute.IsMemberElement)
                    {
                        if (current != null)
                        {
                            groups.Add(new KeyValuePair<MemberInfo, BaseAttribute[]>(member, current.ToArray()));
                        }
                        current = new List<BaseAttribute>();
                    }
                    else if (current == null)
                    {
                        throw new InvalidOperationException("Mapping attribute " + attribute.GetType().Name + " on "
                            + member.DeclaringType.FullName + "." + member.Name + " is not inside an Id, Property, ManyToOne or Bag.");
                    }
                    current.Add(attribute);
                }
                if (current != null)
                {
                    groups.Add(new KeyValuePair<MemberInfo, BaseAttribute[]>(member, current.ToArray()));
                }
            }
            return groups;
        }

        private static void WriteGroup(XmlWriter writer, MemberInfo member, BaseAttribute[] group)
        {
            writer.WriteStartElement(group[0].ElementName, MappingNamespace);
            group[0].WriteXmlAttributes(writer, member, group);
            for (int i = 1; i < group.Length; i++)
            {
                writer.WriteStartElement(group[i].ElementName, MappingNamespace);
                group[i].WriteXmlAttributes(writer, member, group);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
