/*
 * Drives the plug-in end to end against the in-memory Janela Única server, which is started on a
 * free loopback port for each test instance. Every test therefore sees an empty server, and the
 * first lot it sends gets protocol 1. Requests are built from the XML samples in the exemplos
 * folder through example.Program.Le and then adjusted in code. Plug-in replies are checked by
 * reading ABRASF elements from the returned XML, and what the server stored is checked through the
 * NfseWSService proxy. The server processes a lot only after its delay has passed and only on a
 * later request, so tests that need issued NFS-e sleep before querying.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using janela_unica_ws;
using nfsecomum;
using nfsetipos;
using proxy_janela_unica;
using Xunit;

namespace plugin_janela_unica.Tests
{
	public class PluginJanelaUnicaTests : IDisposable
	{
		private static readonly XNamespace ABRASF = "http://www.abrasf.org.br/nfse.xsd";
		private readonly IPluginSolucao plugin = new plugins.plugin_janela_unica();
		private readonly ServidorJanelaUnica servidor;
		private readonly string url;

		/// <summary>
		/// Binding to port 0 makes the system pick a free port, which is read back and handed to
		/// the server once the probe listener stops.
		/// </summary>
		public PluginJanelaUnicaTests()
		{
			TcpListener livre = new TcpListener(IPAddress.Loopback, 0);
			livre.Start();
			url = "http://127.0.0.1:" + ((IPEndPoint)livre.LocalEndpoint).Port + "/";
			livre.Stop();
			// The last argument is a 1 s delay, so a lot counts as processed only on requests made
			// at least 1 s after it was received; the tests sleep 1100 ms for this.
			servidor = new ServidorJanelaUnica(url, "usuario", "senha", 1);
			servidor.Iniciar();
		}

		/// <summary>
		/// Closing the listener makes IsListening false, which ends the server's background loop
		/// after each test.
		/// </summary>
		public void Dispose()
		{
			servidor.Parar();
		}

		private static T Exemplo<T>(string arquivo)
		{
			return example.Program.Le<T>(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "exemplos", arquivo));
		}

		/// <summary>
		/// Returns the text of the first element with that local name in the ABRASF namespace, or
		/// null if there is none; a reply that is not XML makes XDocument.Parse throw.
		/// </summary>
		private static string Valor(string resposta, string nome)
		{
			return XDocument.Parse(resposta).Descendants(ABRASF + nome).Select(e => e.Value).FirstOrDefault();
		}

		private string EnviaLote(BeltaroEnviarLoteRpsEnvio envio)
		{
			string resposta = "";
			plugin.BeltaroEnviarLoteRps(envio, url, null, ref resposta);
			return resposta;
		}

		/// <summary>
		/// Only the lot's CpfCnpj changes; the inline comments on the theory show that different
		/// CNPJs bring in different provider options.
		/// </summary>
		private static BeltaroEnviarLoteRpsEnvio Lote(string cpfCnpj)
		{
			BeltaroEnviarLoteRpsEnvio envio = Exemplo<BeltaroEnviarLoteRpsEnvio>("EnviarLoteRps.xml");
			envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item = cpfCnpj;
			return envio;
		}

		/// <summary>
		/// Asks the server directly for filter type 2, protocol 1, which is the first lot of this
		/// test's fresh server; when no lot exists the server answers with a fault, which the proxy
		/// raises as a SoapException.
		/// </summary>
		private loteRPS LoteRecebido()
		{
			return new NfseWSService { Url = url }.buscarLote(2, 1);
		}

		[Fact]
		public void Versao_Informa3()
		{
			string versao = "";
			plugin.Versao(ref versao);
			Assert.Equal("3", versao);
		}

		[Fact]
		public void RetornaURLs_InformaProducaoEHomologacao()
		{
			string producao = "", homologacao = "";
			plugin.RetornaURLs(ref producao, ref homologacao);
			Assert.Equal("https://www.janelaunica.srv.br:8443/wsju/v09/NfseWS?wsdl", producao);
			Assert.Equal("https://www.janelaunica.net.br:8443/wsjuteste/v09/NfseWS?wsdl", homologacao);
		}

		/// <summary>
		/// The operation name in the expected message is LoteRpsSincrono, not
		/// EnviarLoteRpsSincrono.
		/// </summary>
		[Fact]
		public void EnviarLoteRpsSincrono_NaoImplementado()
		{
			string resposta = "";
			plugin.BeltaroEnviarLoteRpsSincrono(Lote("11222333000181"), url, null, 1, 0, ref resposta);
			Assert.Equal("Operação LoteRpsSincrono não implementada para este município", Valor(resposta, "Mensagem"));
		}

		[Fact]
		public void CancelarNfse_NaoImplementado()
		{
			string resposta = "";
			plugin.BeltaroCancelarNfse(new BeltaroCancelarNfseEnvio(), url, null, ref resposta);
			Assert.Equal("Operação CancelarNfse não implementada para este município", Valor(resposta, "Mensagem"));
		}

		/// <summary>
		/// Missing credentials surface as a thrown exception, not as an ABRASF reply.
		/// </summary>
		[Fact]
		public void EnviarLoteRps_SemCredenciais_Recusa()
		{
			BeltaroEnviarLoteRpsEnvio envio = Lote("11222333000181");
			envio.Credenciais = null;
			Assert.Contains("obrigatórios", Assert.Throws<Exception>(() => EnviaLote(envio)).Message);
		}

		[Fact]
		public void EnviarLoteRps_ForaDoSchema_RecusaSemEnviar()
		{
			BeltaroEnviarLoteRpsEnvio envio = Exemplo<BeltaroEnviarLoteRpsEnvio>("EnviarLoteRpsSemDiscriminacao.xml");
			// A sample without discriminacao fails schema validation with that element named in
			// the message.
			Assert.Contains("'discriminacao'", Assert.Throws<Exception>(() => EnviaLote(envio)).Message);
			// The server holds no lot afterwards, which shows the invalid lot was never sent.
			Assert.ThrowsAny<System.Web.Services.Protocols.SoapException>(() => LoteRecebido());
		}

		[Theory]
		[InlineData("11222333000181")] // TransmiteWebservice = sim
		[InlineData("99888777000166")] // sem opções: transmite
		public void EnviarLoteRps_PelasDuasTransmissoes_InformaProtocolo(string cpfCnpj)
		{
			// No fuso dos usuários, o wsu:Created em UTC da resposta tem de voltar como DataRecebimento UTC.
			string fuso = Environment.GetEnvironmentVariable("TZ");
			Environment.SetEnvironmentVariable("TZ", "America/Sao_Paulo");
			// ClearCachedData drops the cached local zone so the new TZ value is read; the finally
			// restores the previous value even when the send fails.
			TimeZoneInfo.ClearCachedData();
			string resposta;
			try { resposta = EnviaLote(Lote(cpfCnpj)); }
			finally { Environment.SetEnvironmentVariable("TZ", fuso); TimeZoneInfo.ClearCachedData(); }
			Assert.Equal("1", Valor(resposta, "Protocolo"));
			Assert.Equal("1", Valor(resposta, "NumeroLote"));
			DateTime recebimento = DateTime.Parse(Valor(resposta, "DataRecebimento"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
			// The receipt time has to be within one minute of now, either way.
			Assert.InRange((DateTime.UtcNow - recebimento).TotalMinutes, -1, 1);
			// Both receipts of the sample lot reach the server.
			Assert.Equal(2, LoteRecebido().recibosProvisoriosDeServicos.Length);
		}

		[Fact]
		public void EnviarLoteRps_ComSubitens_EnviaItensPeloSchemaAdaptado()
		{
			BeltaroEnviarLoteRpsEnvio envio = Lote("44555666000177");
			envio.ComplementoServicos = new[]
			{
				new tcComplementoServico { Quantidade = 2.5m, ValorUnitario = 40, Servico = new tcDadosServico { Discriminacao = "Hora técnica", Valores = new tcValoresDeclaracaoServico { ValorServicos = 100 } } }
			};
			Assert.Equal("1", Valor(EnviaLote(envio), "Protocolo"));
			// The item is read from the second receipt, index 1, and must be the only item there.
			item item = LoteRecebido().recibosProvisoriosDeServicos[1].itens.Single();
			Assert.Equal("Hora técnica", item.descricao);
			Assert.Equal(2m, item.quantidade);
			Assert.Equal(100m, item.total);
		}

		/// <summary>
		/// For this CNPJ the zero Cofins value is left out while Pis 6.5 is still sent;
		/// valorConfins is the proxy's own spelling.
		/// </summary>
		[Fact]
		public void EnviarLoteRps_NaoEnviarValoresZerados_OmiteSoOsZeros()
		{
			EnviaLote(Lote("33444555000188"));
			identificacaoPrestacaoServico servico = LoteRecebido().recibosProvisoriosDeServicos[0].identificacaoPrestacaoServico;
			Assert.False(servico.valorConfinsSpecified);
			Assert.True(servico.valorPisSpecified);
			Assert.Equal(6.5m, servico.valorPis);
		}

		[Fact]
		public void EnviarLoteRps_SenhaErrada_InformaAFalha()
		{
			BeltaroEnviarLoteRpsEnvio envio = Lote("11222333000181");
			envio.Credenciais.Senha = "errada";
			// A wrong password makes the server return a SOAP fault, whose text comes back in the
			// ABRASF Mensagem field instead of as an exception.
			Assert.Equal("Usuário ou senha inválidos", Valor(EnviaLote(envio), "Mensagem"));
		}

		[Fact]
		public void ConsultarLoteRps_InformaSituacaoDoLote()
		{
			EnviaLote(Lote("11222333000181"));
			BeltaroConsultarLoteRpsEnvio consulta = Exemplo<BeltaroConsultarLoteRpsEnvio>("ConsultarLoteRps.xml");
			string resposta = "";
			plugin.BeltaroConsultarLoteRps(consulta, url, null, ref resposta);
			// Right after sending, the server reports status 1 (Recebido), which the plug-in turns
			// into Situacao 2.
			Assert.Equal("2", Valor(resposta, "Situacao"));
			// Waiting past the 1 s delay lets the next request process the lot, so server status 3
			// (Processado) comes back as Situacao 4.
			Thread.Sleep(1100);
			plugin.BeltaroConsultarLoteRps(consulta, url, null, ref resposta);
			Assert.Equal("4", Valor(resposta, "Situacao"));
			consulta.ConsultarLoteRpsEnvio.Protocolo = "99";
			plugin.BeltaroConsultarLoteRps(consulta, url, null, ref resposta);
			// An unknown protocol gives Situacao 3, with the server's error text minus its
			// exception class prefix.
			Assert.Equal("3", Valor(resposta, "Situacao"));
			Assert.Equal("Lote não encontrado para o filtro 99", Valor(resposta, "Mensagem"));
		}

		[Fact]
		public void ConsultarNfseRps_InformaCodigoVerificacao()
		{
			EnviaLote(Lote("11222333000181"));
			Thread.Sleep(1100);
			BeltaroConsultarNfseRpsEnvio consulta = Exemplo<BeltaroConsultarNfseRpsEnvio>("ConsultarNfseRps.xml");
			string resposta = "";
			plugin.BeltaroConsultarNfseRps(consulta, url, null, ref resposta);
			// The plug-in's code must match the one the server issued for RPS 101, looked up
			// directly with filter type 6, which filters by RPS number.
			Assert.Equal(new NfseWSService { Url = url }.buscarNfse(6, "101").Single().codigoVerificacao, Valor(resposta, "CodigoVerificacao"));
			consulta.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero = "999";
			plugin.BeltaroConsultarNfseRps(consulta, url, null, ref resposta);
			// An RPS number that has no note yields the server's not-found message.
			Assert.Contains("Nenhuma NFS-e encontrada", Valor(resposta, "Mensagem"));
		}

		[Fact]
		public void ConsultarNfse_PorFaixa_InformaListaNfse()
		{
			EnviaLote(Lote("11222333000181"));
			Thread.Sleep(1100);
			BeltaroConsultarNfseEnvio consulta = Exemplo<BeltaroConsultarNfseEnvio>("ConsultarNfse.xml");
			string resposta = "";
			plugin.BeltaroConsultarNfse(consulta, url, null, ref resposta);
			// The reply root must carry exactly one ListaNfse.
			Assert.Single(XDocument.Parse(resposta).Root.Elements(ABRASF + "ListaNfse"));
			// With this final number the range matches no note, and the server's message comes
			// back.
			consulta.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseFinal = "20260009";
			plugin.BeltaroConsultarNfse(consulta, url, null, ref resposta);
			Assert.Contains("Nenhuma NFS-e encontrada", Valor(resposta, "Mensagem"));
		}

		/// <summary>
		/// Uses the proxy alone, without the plug-in, to check the round trip the plug-in relies
		/// on.
		/// </summary>
		[Fact]
		public void NfseWSService_GeraELocalizaLoteENfse()
		{
			NfseWSService servico = new NfseWSService { Url = url };
			loteRPS lote = new loteRPS
			{
				tipoLote = 1,
				iIdentLote = 7,
				recibosProvisoriosDeServicos = new[]
				{
					new reciboProvisorioDeServico
					{
						dataEmissaoRps = new DateTime(2026, 12, 14), numeroRps = 55, serieRps = "E", tipoRps = 1, statusRps = 1,
						prestadorServico = new prestadorServico { cpfCnpj = "11222333000181" },
						identificacaoPrestacaoServico = new identificacaoPrestacaoServico { discriminacao = "Consultoria", itemListaServico = "01.07", valorServico = 300 }
					}
				}
			};
			int protocolo;
			bool protocoloSpecified;
			servico.gerarNfse(lote, out protocolo, out protocoloSpecified);
			Assert.Equal(1, protocolo);
			loteRPS recebido = servico.buscarLote(2, protocolo);
			Assert.Equal(7, recebido.iIdentLote);
			// Status 1 before the delay and 3 after it, as the server reports lots.
			Assert.Equal(1, recebido.status);
			Thread.Sleep(1100);
			Assert.Equal(3, servico.buscarLote(2, protocolo).status);
			// Filter type 5 looks up a note by its own number; the first note issued is number 1.
			notaFiscalServicoEletronica nfse = servico.buscarNfse(5, "1").Single();
			Assert.Equal(55, nfse.rps.numeroRps);
			// The server uses the first 8 hex digits of a SHA1 hash of the receipt's XML as the
			// verification code.
			Assert.Equal(8, nfse.codigoVerificacao.Length);
		}
	}
}
