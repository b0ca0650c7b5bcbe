// O início: faz a parte do integrador (host) e nada mais. Lê o pedido no layout nacional, chama a
// operação do plug-in e escreve a resposta.
using System;
using System.IO;
using System.Xml.Serialization;
using nfsecomum;
using nfsetipos;

namespace example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			// With no operation name the program prints usage and exits with 2, the same code as
			// an unknown operation. Code 1 is used for exceptions and 0 for success.
			if (args.Length == 0)
			{
				Console.Error.WriteLine("Uso: example.exe OPERACAO [ARQUIVO.xml URL]");
				return 2;
			}
			IPluginSolucao plugin = new plugins.plugin_janela_unica();
			// The file and URL are optional. Without a file, arquivo stays null and File.OpenRead
			// throws in Le, which the catch turns into exit code 1; without a URL an empty string
			// is passed on.
			string arquivo = args.Length > 1 ? args[1] : null;
			string url = args.Length > 2 ? args[2] : "";
			string resposta = "";
			try
			{
				switch (args[0])
				{
					case "Versao":
						plugin.Versao(ref resposta);
						break;
					case "RetornaURLs":
						string homologacao = "";
						plugin.RetornaURLs(ref resposta, ref homologacao);
						// RetornaURLs fills both references, which are joined here into two
						// labelled lines.
						resposta = "Produção: " + resposta + Environment.NewLine + "Homologação: " + homologacao;
						break;
					case "EnviarLoteRps":
						// Each service call passes null as the certificate and writes its reply
						// into resposta, which is printed only when no exception escapes.
						plugin.BeltaroEnviarLoteRps(Le<BeltaroEnviarLoteRpsEnvio>(arquivo), url, null, ref resposta);
						break;
					case "EnviarLoteRpsSincrono":
						// The synchronous send asks for 1 attempt with an interval of 0.
						plugin.BeltaroEnviarLoteRpsSincrono(Le<BeltaroEnviarLoteRpsEnvio>(arquivo), url, null, 1, 0, ref resposta);
						break;
					case "ConsultarLoteRps":
						plugin.BeltaroConsultarLoteRps(Le<BeltaroConsultarLoteRpsEnvio>(arquivo), url, null, ref resposta);
						break;
					case "ConsultarNfseRps":
						plugin.BeltaroConsultarNfseRps(Le<BeltaroConsultarNfseRpsEnvio>(arquivo), url, null, ref resposta);
						break;
					case "ConsultarNfse":
						plugin.BeltaroConsultarNfse(Le<BeltaroConsultarNfseEnvio>(arquivo), url, null, ref resposta);
						break;
					case "CancelarNfse":
						plugin.BeltaroCancelarNfse(Le<BeltaroCancelarNfseEnvio>(arquivo), url, null, ref resposta);
						break;
					default:
						Console.Error.WriteLine("Operação desconhecida: " + args[0]);
						return 2;
				}
			}
			catch (Exception ex)
			{
				// Any exception, whether from reading the XML or from the plug-in, leaves its
				// message on stderr and exit code 1, with nothing written to stdout.
				Console.Error.WriteLine("Erro: " + ex.Message);
				return 1;
			}
			Console.WriteLine(resposta);
			return 0;
		}

		// Os pedidos vêm no namespace do layout nacional.
		public static T Le<T>(string arquivo)
		{
			using (Stream stream = File.OpenRead(arquivo))
			{
				// The second argument makes the ABRASF namespace the default, so the file's
				// elements must be in it; a root element in another namespace makes Deserialize
				// throw InvalidOperationException.
				return (T)new XmlSerializer(typeof(T), "http://www.abrasf.org.br/nfse.xsd").Deserialize(stream);
			}
		}
	}
}
