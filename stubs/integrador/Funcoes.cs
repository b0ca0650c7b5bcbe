// Stand-in das funções genéricas do integrador (Funcoes): lê as opções do configurador de cada
// prestador no configurador.xml ao lado do programa.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Funcoes
{
	public static class FunGenericas
	{
		// <configurador><prestador cpfCnpj="..."><complemento nome="...">valor</complemento></prestador></configurador>
		// Devolve "" quando falta o arquivo, o prestador ou a opção.
		public static string BuscaComplementosConfigurador(string cpfCnpj, string nome)
		{
			string arquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "configurador.xml");
			if (!File.Exists(arquivo)) return "";
			XElement complemento = XDocument.Load(arquivo).Root.Elements("prestador")
				.Where(p => (string)p.Attribute("cpfCnpj") == cpfCnpj)
				.Elements("complemento").FirstOrDefault(c => (string)c.Attribute("nome") == nome);
			return complemento == null ? "" : complemento.Value;
		}
	}
}
