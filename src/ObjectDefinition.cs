using System;
using UnityEngine;
using System.Collections.Generic;

//superclasse que vai ser utilizada pelos XML's na classe GameData para construir os objetos e os arrays com listas de objetos
public abstract class ObjectDefinition
{
	//método que lê estrutura do XML e instancia os objetos já carregados em uma lista recebida por parâmetro
	public static void LoadXmlIntoList<T> (string xml, List<T> objectsList) where T : ObjectDefinition, new()
	{
		//pega nome do XML
		string key = xml.Substring (xml.IndexOf ('<') + 1, xml.IndexOf ('>') - xml.IndexOf ('<') - 1);

		while (xml.Length > 0) {
			//verifica se o XML é vázio
			int s = xml.IndexOf ("<" + key + ">");
			int e = xml.IndexOf ("</" + key + ">");
			if (s == -1 || e == -1) {
				return;
			}
		
			//instancia o novo objeto
			T o = new T ();
			
			//avança a string do XML
			xml = xml.Substring (s + key.Length + 2);
		
			//chama o método overwriteáveis que vai ser usado com base nos parâmetros do objeto para cada item do XML
			int i = 0;
			while (i < e) {
				string n = xml.Substring (xml.IndexOf ("<") + 1, xml.IndexOf ("=") - xml.IndexOf ("<") - 1);
				xml = xml.Substring (xml.IndexOf ("\"") + 1);
				string val = xml.Substring (0, xml.IndexOf ("\"/"));
				o.SetValue (n, val);
				xml = xml.Substring (xml.IndexOf ("\"/") + 2);
				i = xml.IndexOf ("<");
				e = xml.IndexOf ("</" + key + ">");
			}

			xml = xml.Substring (e + key.Length + 3);
		
			objectsList.Add (o);
		}
	}

	public abstract void SetValue (string name, string value);
}
