using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Grain.models;

namespace JalvaTor.Grain.util.xml {

	/** 
	* Класс обеспечивает создание xml из сущности в объектной модели
	*/
	public class XmlBuilder {

		/**
		* Seri - сериализация сущности в объекной модели,
		* remove - на выходе получаем строку но с xml заголовком
		* который нам не нужен
		*
		* @param arm
		*      арм
		* @return xml 
		* @xmlns = "" - пространство имен которое записывается в xml по умолчанию, мы отменяем добавления xmlns
		* @throws AppXMLBuiderException ошибка при создании xml
		*/
		private static string BuildArmInfo(Arm arm) {
			try {
				PojoClasses.ArmInfo ai = new PojoClasses.ArmInfo(arm);
				XmlSerializer xs = new XmlSerializer(ai.GetType());
				System.Text.StringBuilder sb = new System.Text.StringBuilder ();
				StringWriter sw = new StringWriter(sb, CultureInfo.InvariantCulture);
				// The empty prefix-to-namespace mapping stops the serializer from adding the xsi
				// and xsd xmlns attributes to the root element.
				xs.Serialize(sw, ai, new XmlSerializerNamespaces(new XmlQualifiedName[] { new XmlQualifiedName("", "") }));
				// The count IndexOf("?>") + 2 equals the declaration length only because the
				// declaration starts at index 0. With a StringWriter it reads encoding="utf-16"
				// and is 39 characters long, with "?>" at 37, so 37 + 2 = 39 characters are cut.
				// This lets the fragment sit inside the packet.
				return sb.ToString().Remove(sb.ToString().IndexOf("<?"), sb.ToString().IndexOf("?>") + 2);
			} catch (Exception e) {
				throw new AppXMLBuiderException("error_buildingxml_arminfo", e);
			}
		}

		/**
		* Seri - сериализация сущности в объекной модели,
		* remove - на выходе получаем строку но с xml заголовком
		* который нам не нужен
		*
		* @param certificate
		*      И.У. сертификации
		* @return xml 
		* @xmlns = "" - пространство имен которое записывается в xml по умолчанию, мы отменяем добавления xmlns
		* @throws AppXMLBuiderException ошибка при создании xml
		*/
		private static string BuildCertificate(Certificate certificate) {
			try {
				XmlSerializer xs = new XmlSerializer(certificate.GetType());
				System.Text.StringBuilder sb = new System.Text.StringBuilder ();
				StringWriter sw = new StringWriter(sb, CultureInfo.InvariantCulture);
				xs.Serialize(sw, certificate, new XmlSerializerNamespaces(new XmlQualifiedName[] { new XmlQualifiedName("", "") }));
				// Same declaration removal as in BuildArmInfo.
				return sb.ToString().Remove(sb.ToString().IndexOf("<?"), sb.ToString().IndexOf("?>") + 2);
			} catch (Exception e) {
				throw new AppXMLBuiderException("error_buildingxml_certificate", e);
			}
		}

		/**
		* Seri - сериализация сущности в объекной модели,
		* remove - на выходе получаем строку но с xml заголовком
		* который нам не нужен
		*
		* @param certificates
		*      И.У. сертификации
		* @param arm
		*      арм
		* @return xml 
		* @xmlns = "" - пространство имен которое записывается в xml по умолчанию, мы отменяем добавления xmlns
		* @throws AppXMLBuiderException ошибка при создании xml
		*/
		public static string BuildCertificatePackage(Arm arm, IList<Certificate>  certificates) {
			try {
				System.Text.StringBuilder xml = new System.Text.StringBuilder ();
				// This packet has no XML declaration; an empty certificate list gives a packet
				// with only the arm info.
				xml.AppendLine("<dataPacket version=\"2.0\" name=\"mcod\">");
				xml.AppendLine(BuildArmInfo(arm));
				foreach (Certificate certificate in certificates) {
					xml.AppendLine(BuildCertificate(certificate));
				}
				xml.AppendLine("</dataPacket>");
				return xml.ToString();
			}
			catch (AppXMLBuiderException e) {
				// Rethrown as is, so the specific key (error_buildingxml_arminfo or
				// error_buildingxml_certificate) is kept instead of error_buildxml.
				throw e;
			}
			catch (Exception e) {
				throw new AppXMLBuiderException("error_buildxml", e);
			}
		}

		/**
		* Seri - сериализация сущности в объекной модели,
		* remove - на выходе получаем строку но с xml заголовком
		* который нам не нужен
		*
		* @param certificates
		*      список И.У. 
		* @param arm
		*      арм
		* @return xml 
		* @xmlns = "" - пространство имен которое записывается в xml по умолчанию, мы отменяем добавления xmlns
		* @throws AppXMLBuiderException ошибка при создании xml
		*/
		public static string BuildCertificatePackageForLocalFile(IList<Certificate> certificates, Arm arm) {
			try {
				System.Text.StringBuilder xml = new System.Text.StringBuilder ();
				// The declaration claims UTF-8, so the returned string has to be written out as
				// UTF-8.
				xml.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>");
				xml.AppendLine("<dataPacket version=\"2.0\" name=\"mcod\" Program=\"GZCT-1.exe\" NumBELMEVEL=\"" + arm.Belmevel.Idx + "\" NumARM=\"" + arm.Idx + "\" ProgramVersion=\"" + arm.ArmVersion + "\" ProgramFullVersion=\"" + arm.ArmFullVersion + "\" DateOfCreate=\"" + DateTime.Now.ToString("dd.MM.yyyy") + "\">");
				// Only the first sync info is read; a null or empty list, or a null first entry,
				// gives lastKnownChange="0".
				xml.AppendLine("<arm lastKnownChange=\"" + (arm.ArmSyncInfos == null || arm.ArmSyncInfos.Count == 0 || arm.ArmSyncInfos[0] == null ? "0" : arm.ArmSyncInfos[0].LastChangeId.ToString()) + "\"/>");
				foreach (Certificate certificate in certificates) {
					xml.AppendLine(BuildCertificate(certificate));
				}
				xml.AppendLine("</dataPacket>");
				return xml.ToString();
			}
			catch (AppXMLBuiderException e) {
				throw e;
			}
			catch (Exception e) {
				throw new AppXMLBuiderException("error_buildxml", e);
			}
		}
	}
}
