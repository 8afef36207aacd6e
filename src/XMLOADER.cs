/*
 * Lee y escribe objetos como XML (las CutScenes) con XmlSerializer.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

public class XMLOADER {
	public static object DeserializeObject(string xml, Type type) {
		XmlSerializer xs = new XmlSerializer(type);
		using (StringReader reader = new StringReader(xml)) {
			return xs.Deserialize(reader);
		}
	}
	
	//el texto se declara utf-16, CreateXML lo guarda así
	public static string SerializeObject(object obj, Type type) {
		XmlSerializer xs = new XmlSerializer(type);
		StringWriter writer = new StringWriter();
		xs.Serialize(writer, obj);
		return writer.ToString();
	}
	
	//crea la carpeta si no existe
	public static bool CreateXML(string folder, string fileName, string text) {
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, fileName), text, Encoding.Unicode);
		return true;
	}
}
