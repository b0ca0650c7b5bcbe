// Stand-in das bibliotecas comuns do integrador (nfsecomum), o programa que carrega os plug-ins e
// que não está disponível aqui: só os membros que o plug-in e o exemplo chamam.
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Schema;
using nfsetipos;

namespace nfsecomum
{
	public interface IPluginSolucao
	{
		void Versao(ref string versao);
		void RetornaURLs(ref string producao, ref string homologacao);
		void BeltaroEnviarLoteRps(BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
		void BeltaroEnviarLoteRpsSincrono(BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, int tentativas, int intervalo, ref string resposta);
		void BeltaroConsultarLoteRps(BeltaroConsultarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
		void BeltaroConsultarNfseRps(BeltaroConsultarNfseRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
		void BeltaroConsultarNfse(BeltaroConsultarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
		void BeltaroCancelarNfse(BeltaroCancelarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
	}

	public static class Log
	{
		private static readonly object trava = new object();

		// Acrescenta a linha, com data e hora, ao arquivo de log ao lado do programa.
		public static void WriteLine(string linha)
		{
			lock (trava)
			{
				File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "integrador.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + linha + Environment.NewLine);
			}
		}
	}

	public static class ValidadorXml
	{
		// Valida o documento pelo schema da pasta Schemas ao lado do programa; o primeiro erro vira
		// a mensagem da exceção.
		public static void ValidaXML(string targetNamespace, string arquivoSchema, XmlDocument doc)
		{
			doc.Schemas = new XmlSchemaSet();
			doc.Schemas.Add(targetNamespace, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schemas", arquivoSchema));
			string erro = null;
			doc.Validate((sender, e) => { if (erro == null) erro = e.Message; });
			if (erro != null) throw new Exception("XML inválido pelo schema " + arquivoSchema + ": " + erro);
		}
	}

	public static class Rotinas
	{
		public static string OperacaoNaoImplementada(string operacao)
		{
			return "<" + operacao + "Resposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Operação " + operacao + " não implementada para este município</Mensagem></MensagemRetorno></ListaMensagemRetorno></" + operacao + "Resposta>";
		}
	}
}
