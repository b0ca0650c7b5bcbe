/*
 * Sends RPS lots and NFS-e queries to a SOAP NFS-e web service and rewrites its replies as
 * nfse.xsd-namespace response XML, returned through the ref resposta parameter. Sending a lot
 * converts the request into a loteRPS object, serializes it, validates it against one of two XSDs,
 * reshapes it by string replacement and posts it. Lot sending and both NFS-e queries pick a
 * transport from the per-CNPJ "TransmiteWebservice" setting. TransmiteWebservice builds a complete
 * envelope with a UTC timestamp, while transmite prepends only the envelope opening and header to
 * a body that brings its own closing tags. Every reply has the same prefixes stripped before
 * parsing, and a reply that cannot be read becomes a fixed E99 message rather than an exception.
 * The lot lookup always uses TransmiteWebservice, and synchronous sending and cancellation only
 * return a not-implemented message.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Xml;
using System.Security.Cryptography.X509Certificates;
using nfsecomum;
using nfsetipos;
using proxy_janela_unica;
using Microsoft.Web.Services2.Security.Tokens;
using System.Xml.Serialization;
using Funcoes;
using System.Security.Cryptography;

namespace plugins
{
	/// <summary>
	/// Holds no instance fields, so every operation works only from its arguments and from
	/// configurator settings looked up by the lot's or provider's CPF/CNPJ.
	/// </summary>
	public class plugin_janela_unica : IPluginSolucao
	{
		/// <summary>
		/// Handed out by Versao; VERSAO below is only written into the log lines that each
		/// operation emits.
		/// </summary>
		private const string VERSAONOVA = "3";
		private const string VERSAO = "v3 02/07/2025";
		private const string CABECALHO = "<cabecalho versao=\"1.00\"><versaoDados>1.00</versaoDados></cabecalho>";
		private const string NAMESPACE = "";

		public void Versao(ref string versao) { versao = VERSAONOVA; }

		/// <summary>
		/// Fills both endpoint slots at once; the operations below never read these values and post
		/// to whatever url they are given.
		/// </summary>
		public void RetornaURLs(ref string producao, ref string homologacao)
		{
			producao = "https://www.janelaunica.srv.br:8443/wsju/v09/NfseWS?wsdl";
			homologacao = "https://www.janelaunica.net.br:8443/wsjuteste/v09/NfseWS?wsdl";
		}

		/// <summary>
		/// Shared by both transports as the server-certificate callback. It logs the certificate
		/// subject and accepts the connection only when SslPolicyErrors is None, so a name mismatch
		/// or chain error ends the request with a WebException that has no response body.
		/// </summary>
		static bool ValidaCertificado(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
		{
			nfsecomum.Log.WriteLine("Validando certificado: " + certificate.GetName());
			return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
		}

		/// <summary>
		/// Credentials are required before any work starts. The lot is converted, serialized,
		/// validated, reshaped, sent with the transport chosen by configuration, and the reply is
		/// mapped to either a protocol response or an error list.
		/// </summary>
		public void BeltaroEnviarLoteRps(BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
		{
			if (envio.Credenciais == null) throw new Exception("O usuário/senha são obrigatórios para esse município");

			nfsecomum.Log.WriteLine("plugin_janela_unica BeltaroEnviarLoteRps " + VERSAO);
			// Both settings are looked up by the lot's CPF/CNPJ and compared case-insensitively
			// with "sim". Any other string selects the alternative branch.
			string opcaoEnviarLoteRps = Funcoes.FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "TransmiteWebservice");
			string opcaoEnviarServicos = Funcoes.FunGenericas.BuscaComplementosConfigurador(envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "EnviarSubitens");
			loteRPS loteRPS = ConverteEnviarLoteRpsEnvio(envio);

			// 512000 is only the starting capacity; the MemoryStream grows if the serialized lot
			// is larger. Seek back to 0 is required because serialization leaves the position at
			// the end, and a Read from there returns no bytes, leaving a zero-filled buffer that
			// LoadXml rejects.
			Stream memoryStream = new MemoryStream(512000);
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(loteRPS));
			xmlSerializer.Serialize(memoryStream, loteRPS);
			memoryStream.Seek(0, SeekOrigin.Begin);

			byte[] writebuffer = new byte[memoryStream.Length];
			memoryStream.Read(writebuffer, 0, (int)memoryStream.Length);
			string xmlString = System.Text.Encoding.UTF8.GetString(writebuffer);

			XmlDocument doc = new XmlDocument();
			nfsecomum.Log.WriteLine("ENVIO convertido com quebra de linha\r\n" + xmlString);
			// Every '\n' becomes a space before parsing and before the string replacements below.
			// Any '\r' characters stay in place. The text is logged both before and after this
			// step.
			xmlString = retiraQuebraLinha(xmlString);
			nfsecomum.Log.WriteLine("ENVIO convertido sem querbra de linha\r\n" + xmlString);
			doc.LoadXml(xmlString);
			// The adapted schema goes with EnviarSubitens "sim" because only under that setting
			// does ConverteEnviarLoteRpsEnvio fill the item list. ValidaXML runs outside the try
			// below, so anything it throws reaches the caller.
			if (opcaoEnviarServicos.Equals("sim", StringComparison.OrdinalIgnoreCase))
			{
				nfsecomum.ValidadorXml.ValidaXML("", "nfse_janela_unica_adaptado_v2.xsd", doc);
			}
			else
			{
				nfsecomum.ValidadorXml.ValidaXML("", "nfse_janela_unica.xsd", doc);
			}

			// These replacements run after validation, so the text sent differs from the text
			// validated. Each Replace fires only on an exact match. For example, the root tag must
			// list xmlns:xsd before xmlns:xsi with exactly these URIs, or it keeps its loteRPS
			// name and declarations.
			xmlString = xmlString.Replace("<loteRPS xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">", "<loteRPServico>");
			xmlString = xmlString.Replace("</loteRPS>", "</loteRPServico>");
			// Removes the XML declaration without an encoding attribute, which is the form the
			// serializer writes to a plain stream.
			xmlString = xmlString.Replace("<?xml version=\"1.0\"?>", "");
			// Everything between the opening and closing recibosProvisoriosDeServicos tags ends up
			// inside a single reciboProvisorioDeServico element, however many RPS the lot holds.
			xmlString = xmlString.Replace("<recibosProvisoriosDeServicos>", "<recibosProvisoriosDeServicos><reciboProvisorioDeServico>");
			xmlString = xmlString.Replace("</recibosProvisoriosDeServicos>", "</reciboProvisorioDeServico></recibosProvisoriosDeServicos>");
			string Retorno = "";

			if (opcaoEnviarLoteRps.Equals("sim", StringComparison.OrdinalIgnoreCase))
			{
				// Only the operation element goes here; TransmiteWebservice supplies the Body and
				// Envelope around it.
				string SOAP_Body = string.Format(
						   @"<v09:gerarNfse>{0}</v09:gerarNfse>", xmlString);

				nfsecomum.Log.WriteLine("Soap body " + SOAP_Body);
				Retorno = TransmiteWebservice(url, envio.Credenciais.Usuario, envio.Credenciais.Senha, SOAP_Body, certificado);
			}
			else
			{
				// transmite prepends only the envelope opening and the header, so this string must
				// bring its own Body element and the closing Envelope tag.
				string SOAP_Body =
				"<soapenv:Body><v09:gerarNfse>" + xmlString + "</v09:gerarNfse></soapenv:Body></soapenv:Envelope>";
				Retorno = transmite(url, certificado, "", SOAP_Body, envio.Credenciais, envio.Ambiente, envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item);
			}
			// The same four removals are applied to every reply in this class before parsing. The
			// lookups below pass "*" as namespace, so they match on local name alone.
			Retorno = Retorno.Replace("wsu:", "").Replace("wsse:", "").Replace("soap:", "").Replace("br.com.core.exception.LoteException: ", "");
			nfsecomum.Log.WriteLine("RESPOSTA\r\n" + Retorno);

			// Fault takes priority over protocolo. If neither appears, resposta keeps the value
			// the caller passed in. Any exception in this block yields the fixed E99 reply,
			// including a reply that is not XML, such as a bare transport error message.
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.LoadXml(Retorno);
				XmlNodeList xmlErro = xmlDocument.GetElementsByTagName("Fault", "*");
				XmlNodeList xmlNodeProtocolo = xmlDocument.GetElementsByTagName("protocolo", "*");
				XmlNodeList xmlNodeCreated = xmlDocument.GetElementsByTagName("Created", "*");

				if (xmlErro != null && xmlErro.Count > 0)
				{
					XmlNodeList xmlCodigo = xmlDocument.GetElementsByTagName("faultcode", "*");
					XmlNodeList xmlMensagem = xmlDocument.GetElementsByTagName("faultstring", "*");
					// Uses the first faultcode and faultstring. If either is absent, the indexer
					// returns null, InnerText throws, and the catch answers instead. Both values
					// are inserted as text without escaping.
					resposta = "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>" + xmlCodigo[0].InnerText + "</Codigo><Mensagem>" + xmlMensagem[0].InnerText + "</Mensagem></MensagemRetorno></ListaMensagemRetorno></EnviarLoteRpsResposta>";
				}
				else if (xmlNodeProtocolo != null && xmlNodeProtocolo.Count > 0)
				{
					// Created is the first element with that local name anywhere in the reply.
					// Convert.ToDateTime turns a Z-suffixed value into local time, and
					// ToUniversalTime brings it back, so on a UTC−3 machine "12:00:00Z" becomes
					// 09:00 local and is written as "12:00:00.000Z".
					DateTime DhRecBanco = Convert.ToDateTime(xmlNodeCreated[0].InnerText).ToUniversalTime();
					string DataHoraRecebimento = DhRecBanco.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
					resposta = "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><NumeroLote>" + envio.EnviarLoteRpsEnvio.LoteRps.NumeroLote + "</NumeroLote><DataRecebimento>" + DataHoraRecebimento + "</DataRecebimento><Protocolo>" + xmlNodeProtocolo[0].InnerText + "</Protocolo></EnviarLoteRpsResposta>";
				}
			}
			catch (Exception ex)
			{
				nfsecomum.Log.WriteLine("Erro ao ler a resposta: " + ex.Message);
				resposta = "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_janela_unica</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></EnviarLoteRpsResposta>";
			}

		}

		/// <summary>
		/// The retry count and interval are accepted but unused. Nothing is sent, and resposta
		/// always receives the not-implemented text for "LoteRpsSincrono".
		/// </summary>
		public void BeltaroEnviarLoteRpsSincrono(BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, int tentativas, int intervalo, ref string resposta)
		{
			nfsecomum.Log.WriteLine("plugin_janela_unica BeltaroEnviarLoteRpsSincrono " + VERSAO);
			resposta = nfsecomum.Rotinas.OperacaoNaoImplementada("LoteRpsSincrono");
		}

		/// <summary>
		/// Queries by the protocol number in the request. Unlike the other operations, it does not
		/// read the TransmiteWebservice setting and always uses the full-envelope transport.
		/// </summary>
		public void BeltaroConsultarLoteRps(BeltaroConsultarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
		{
			nfsecomum.Log.WriteLine("plugin_janela_unica BeltaroConsultarLoteRps " + VERSAO);
			string SOAP_Body = string.Format(@"<v09:buscarLote>
					  <tipofiltroLote>2</tipofiltroLote>
					  <filtroLote>{0}</filtroLote>
					</v09:buscarLote>", envio.ConsultarLoteRpsEnvio.Protocolo);

			// `envio.Credenciais` is dereferenced outside the try block. Null credentials here
			// throw to the caller, unlike the explicit check in `BeltaroEnviarLoteRps`.
			string Retorno = TransmiteWebservice(url, envio.Credenciais.Usuario, envio.Credenciais.Senha, SOAP_Body, certificado);

			Retorno = Retorno.Replace("wsu:", "").Replace("wsse:", "").Replace("soap:", "").Replace("br.com.core.exception.LoteException: ", "");
			nfsecomum.Log.WriteLine("RESPOSTA\r\n" + Retorno);
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.LoadXml(Retorno);
				XmlNodeList xmlErro = xmlDocument.GetElementsByTagName("Fault", "*");
				XmlNodeList xmlNodeCreated = xmlDocument.GetElementsByTagName("Created", "*");
				XmlNodeList xmlNodeProtocolo = xmlDocument.GetElementsByTagName("protocolo", "*");
				XmlNodeList xmlNodeCodigo = xmlDocument.GetElementsByTagName("status", "*");
				XmlNodeList xmlFaultString = xmlDocument.GetElementsByTagName("faultstring", "*");

				// The presence of protocolo alone chooses the branch. If status is missing,
				// xmlNodeCodigo[0] is null and the catch answers with Situacao 3. A status other
				// than 1, 2 or 3 leaves resposta as the caller passed it.
				if (xmlNodeProtocolo != null && xmlNodeProtocolo.Count > 0)
				{
					if (xmlNodeCodigo[0].InnerText.Equals("1") || xmlNodeCodigo[0].InnerText.Equals("2"))//qdo estiver Processado ou Recebido retorna como Em Processamento
					{
						resposta = "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>2</Situacao><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Nota em Processamento</Mensagem><Correcao>Realizar operação ConsultaLote</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarLoteRpsResposta>";
					}
					else if (xmlNodeCodigo[0].InnerText.Equals("3"))// No caso a janela única só trata como sucesso a situação 3
					{
						// Only the three date fields come from the reply, all filled with the
						// first Created value. The NFS-e number, verification code and RPS
						// identity are fixed literals.
						resposta = "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>4</Situacao><ListaNfse><CompNfse><Nfse><InfNfse><Numero>0</Numero><CodigoVerificacao>0</CodigoVerificacao><DataEmissao>" + xmlNodeCreated[0].InnerText + "</DataEmissao><DeclaracaoPrestacaoServico><InfDeclaracaoPrestacaoServico><Rps><IdentificacaoRps><Numero>0</Numero><Serie>E</Serie><Tipo>1</Tipo></IdentificacaoRps><DataEmissao>" + xmlNodeCreated[0].InnerText + "</DataEmissao><Status>1</Status></Rps><Competencia>" + xmlNodeCreated[0].InnerText + "</Competencia></InfDeclaracaoPrestacaoServico></DeclaracaoPrestacaoServico></InfNfse></Nfse></CompNfse></ListaNfse></ConsultarLoteRpsResposta>";
					}
				}
				else
				{
					// With no protocolo, the first faultstring becomes the message. A reply with
					// neither protocolo nor faultstring gives a null node here, so the catch
					// answers instead, also with Situacao 3.
					resposta = "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>3</Situacao><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>" + xmlFaultString[0].InnerText + "</Mensagem><Correcao>Realizar operação ConsultaLote</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarLoteRpsResposta>";
				}
			}
			catch (Exception ex)
			{
				nfsecomum.Log.WriteLine("Erro ao ler a resposta: " + ex.Message);
				resposta = "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>3</Situacao><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_janela_unica</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarLoteRpsResposta>";
			}
		}

		/// <summary>
		/// Looks up an NFS-e by RPS number, with the transport chosen by the TransmiteWebservice
		/// setting. Only IdentificacaoRps.Numero is sent. Serie and Tipo are copied from the
		/// request into the response and never compared with the reply.
		/// </summary>
		public void BeltaroConsultarNfseRps(BeltaroConsultarNfseRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
		{
			nfsecomum.Log.WriteLine("plugin_janela_unica BeltaroConsultarNfseRps " + VERSAO);
			string opcaoEnviarLoteRps = Funcoes.FunGenericas.BuscaComplementosConfigurador(envio.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.Item, "TransmiteWebservice");
			string Retorno = "";
			if (opcaoEnviarLoteRps.Equals("sim", StringComparison.OrdinalIgnoreCase))
			{
				// The verbatim string keeps its line breaks and indentation, and
				// TransmiteWebservice inserts it into the Body unchanged.
				string SOAP_Body = string.Format(@"<v09:buscarNfse>
			  <tipofiltroNota>6</tipofiltroNota>
				  <filtroNota>{0}</filtroNota>
				</v09:buscarNfse>", envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero);

				nfsecomum.Log.WriteLine("Soap body \n" + SOAP_Body);
				Retorno = TransmiteWebservice(url, envio.Credenciais.Usuario, envio.Credenciais.Senha, SOAP_Body, certificado);
			}
			else
			{
				// Same query on one line, closing Body and Envelope itself because transmite adds
				// only the opening and header.
				string SOAP_Body =
				"<soapenv:Body><v09:buscarNfse><tipofiltroNota>6</tipofiltroNota><filtroNota>" + envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero + "</filtroNota></v09:buscarNfse></soapenv:Body></soapenv:Envelope>";
				nfsecomum.Log.WriteLine("Soap: " + SOAP_Body);
				Retorno = transmite(url, certificado, "", SOAP_Body, envio.Credenciais, envio.Ambiente, envio.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.Item);
			}

			Retorno = Retorno.Replace("wsu:", "").Replace("wsse:", "").Replace("soap:", "").Replace("br.com.core.exception.LoteException: ", "");
			nfsecomum.Log.WriteLine("RESPOSTA\r\n" + Retorno);

			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.LoadXml(Retorno);
				XmlNodeList NfSeRetorno = xmlDocument.GetElementsByTagName("nfs-e", "*");
				XmlNodeList xmlNodeCreated = xmlDocument.GetElementsByTagName("Created", "*");
				XmlNodeList xmlNodeCodVerf = xmlDocument.GetElementsByTagName("codChave", "*");
				XmlNodeList xmlNodeFaultCode = xmlDocument.GetElementsByTagName("faultcode", "*");
				XmlNodeList xmlFaultString = xmlDocument.GetElementsByTagName("faultstring", "*");

				// Checked before nfs-e, so a reply carrying any faultcode yields the error reply
				// even if it also holds an nfs-e. faultstring is optional here and becomes an
				// empty suffix when absent.
				if (xmlNodeFaultCode.Count > 0)
				{
					resposta = "<ConsultarNfseRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro ao consultar nfse : " + (xmlFaultString.Count > 0 ? xmlFaultString[0].InnerText : "") + "</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarNfseRpsResposta>";
					return;
				}

				if (NfSeRetorno != null && NfSeRetorno.Count > 0)
				{
					// Needs codChave and Created whenever nfs-e is present; a missing one makes
					// the indexer return null and the catch answers. The Numero from the request
					// appears both as the NFS-e number and as the RPS number.
					resposta = "<ConsultarNfseRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><CompNfse><Nfse><InfNfse><Numero>" + envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero + "</Numero><CodigoVerificacao>" + xmlNodeCodVerf[0].InnerText + "</CodigoVerificacao><DataEmissao>" + xmlNodeCreated[0].InnerText + "</DataEmissao><DeclaracaoPrestacaoServico><InfDeclaracaoPrestacaoServico><Rps><IdentificacaoRps><Numero>" + envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero + "</Numero><Serie>" + envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Serie + "</Serie><Tipo>" + envio.ConsultarNfseRpsEnvio.IdentificacaoRps.Tipo + "</Tipo></IdentificacaoRps><DataEmissao>" + xmlNodeCreated[0].InnerText + "</DataEmissao><Status>1</Status></Rps><Competencia>" + xmlNodeCreated[0].InnerText + "</Competencia></InfDeclaracaoPrestacaoServico></DeclaracaoPrestacaoServico></InfNfse></Nfse></CompNfse></ConsultarNfseRpsResposta>";
				}
				else
				{
					// Reached only with no faultcode and no nfs-e. Each Fault element adds its
					// first two child nodes as code and message, and with no Fault the list is
					// empty. A Fault with fewer than two children throws into the catch.
					XmlNodeList XmlNodeErro = xmlDocument.GetElementsByTagName("Fault", "*");
					Retorno = "";

					foreach (XmlNode node in XmlNodeErro)
					{
						Retorno = Retorno + "<MensagemRetorno><Codigo>" + node.ChildNodes.Item(0).InnerText + "</Codigo><Mensagem>" + node.ChildNodes.Item(1).InnerText + "</Mensagem></MensagemRetorno>";
					}

					resposta = "<ConsultarNfseRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" + Retorno + "</ListaMensagemRetorno></ConsultarNfseRpsResposta>";
				}
			}
			catch (Exception ex)
			{
				nfsecomum.Log.WriteLine("Erro ao ler a resposta: " + ex.Message);
				resposta = "<ConsultarNfseRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_janela_unica</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarNfseRpsResposta>";
			}
		}

		/// <summary>
		/// Sends only the final number of the range; NumeroNfseFinal alone drives the query.
		/// </summary>
		public void BeltaroConsultarNfse(BeltaroConsultarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
		{
			nfsecomum.Log.WriteLine("plugin_janela_unica BeltaroConsultarNfse " + VERSAO);
			// The setting picks the transport. The next statement drops the first four characters
			// of NumeroNfseFinal and parses the rest, so "1234000567" becomes "000567" and then
			// 567, sent as "567". A value shorter than four characters or non-numeric throws
			// there, before the try, and reaches the caller.
			string opcaoEnviarLoteRps = Funcoes.FunGenericas.BuscaComplementosConfigurador(envio.ConsultarNfseFaixaEnvio.Prestador.CpfCnpj.Item, "TransmiteWebservice");
			//converte de string para decimal removendo os quatro primeiros numero.
			decimal numeroNota = Convert.ToInt64(envio.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseFinal.Substring(4));
			string Retorno = "";

			if (opcaoEnviarLoteRps.Equals("sim", StringComparison.OrdinalIgnoreCase))
			{
				string SOAP_Body = string.Format(@"<v09:buscarNfse>
			  <tipofiltroNota>5</tipofiltroNota>
				  <filtroNota>{0}</filtroNota>
				</v09:buscarNfse>", numeroNota);

				nfsecomum.Log.WriteLine("Soap body \n" + SOAP_Body);
				Retorno = TransmiteWebservice(url, envio.Credenciais.Usuario, envio.Credenciais.Senha, SOAP_Body, certificado);
			}
			else
			{
				string SOAP_Body =
				"<soapenv:Body><v09:buscarNfse><tipofiltroNota>5</tipofiltroNota><filtroNota>" + numeroNota + "</filtroNota></v09:buscarNfse></soapenv:Body></soapenv:Envelope>";
				nfsecomum.Log.WriteLine("Soap: " + SOAP_Body);
				Retorno = transmite(url, certificado, "", SOAP_Body, envio.Credenciais, envio.Ambiente, envio.ConsultarNfseFaixaEnvio.Prestador.CpfCnpj.Item);
			}

			Retorno = Retorno.Replace("wsu:", "").Replace("wsse:", "").Replace("soap:", "").Replace("br.com.core.exception.LoteException: ", "");
			nfsecomum.Log.WriteLine("RESPOSTA\r\n" + Retorno);

			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.LoadXml(Retorno);
				XmlNodeList xmlFaultCode = xmlDocument.GetElementsByTagName("faultcode", "*");
				XmlNodeList xmlFaultString = xmlDocument.GetElementsByTagName("faultstring", "*");
				// faultcode is checked first, as in BeltaroConsultarNfseRps, and any fault ends
				// the method with the E99 reply.
				if (xmlFaultCode.Count > 0)
				{
					resposta = "<ConsultarNfseFaixaResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro ao consultar nfse : " + (xmlFaultString.Count > 0 ? xmlFaultString[0].InnerText : "") + "</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarNfseFaixaResposta>";
					return;
				}
				XmlNodeList xmlErro = xmlDocument.GetElementsByTagName("Fault", "*");
				XmlNodeList NfSeRetorno = xmlDocument.GetElementsByTagName("nfs-e", "*");
				XmlNodeList xmlNodeCreated = xmlDocument.GetElementsByTagName("Created", "*");
				XmlNodeList xmlNodeCodVerf = xmlDocument.GetElementsByTagName("codChave", "*");

				if (NfSeRetorno != null && NfSeRetorno.Count > 0)
				{
					// Only Created reaches the caller. The number, verification code and RPS
					// identity are fixed literals, whatever nfs-e content the reply holds.
					resposta = "<ConsultarNfseFaixaResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaNfse><CompNfse><Nfse><InfNfse><Numero>0</Numero><CodigoVerificacao>0</CodigoVerificacao><DataEmissao>" + xmlNodeCreated[0].InnerText + "</DataEmissao><DeclaracaoPrestacaoServico><InfDeclaracaoPrestacaoServico><Rps><IdentificacaoRps><Numero>0</Numero><Serie>E</Serie><Tipo>1</Tipo></IdentificacaoRps><DataEmissao>" + xmlNodeCreated[0].InnerText + "</DataEmissao><Status>1</Status></Rps><Competencia>" + xmlNodeCreated[0].InnerText + "</Competencia></InfDeclaracaoPrestacaoServico></DeclaracaoPrestacaoServico></InfNfse></Nfse></CompNfse></ListaNfse></ConsultarNfseFaixaResposta>";
				}
				else
				{
					// Same Fault-to-message loop as BeltaroConsultarNfseRps, reached only when no
					// faultcode and no nfs-e were found.
					XmlNodeList XmlNodeErro = xmlDocument.GetElementsByTagName("Fault", "*");
					Retorno = "";

					foreach (XmlNode node in XmlNodeErro)
					{
						Retorno = Retorno + "<MensagemRetorno><Codigo>" + node.ChildNodes.Item(0).InnerText + "</Codigo><Mensagem>" + node.ChildNodes.Item(1).InnerText + "</Mensagem></MensagemRetorno>";
					}

					resposta = "<ConsultarNfseFaixaResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" + Retorno + "</ListaMensagemRetorno></ConsultarNfseFaixaResposta>";
				}
			}
			catch (Exception ex)
			{
				nfsecomum.Log.WriteLine("Erro ao ler a resposta: " + ex.Message);
				resposta = "<ConsultarNfseFaixaResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_janela_unica</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarNfseFaixaResposta>";
			}
		}

		/// <summary>
		/// Nothing is sent; resposta always receives the not-implemented text for "CancelarNfse".
		/// </summary>
		public void BeltaroCancelarNfse(BeltaroCancelarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta)
		{
			nfsecomum.Log.WriteLine("plugin_janela_unica BeltaroCancelarNfse " + VERSAO);
			resposta = Rotinas.OperacaoNaoImplementada("CancelarNfse");
		}

		/// <summary>
		/// Builds one reciboProvisorioDeServico per RPS, sized by QuantidadeRps, so ListaRps must
		/// hold at least that many entries or the indexer throws. Three settings are read once by
		/// the lot's CPF/CNPJ: item list, omission of zero amounts and integer quantities.
		/// </summary>
		private loteRPS ConverteEnviarLoteRpsEnvio(BeltaroEnviarLoteRpsEnvio orig)
		{
			string opcaoEnviarServicos = Funcoes.FunGenericas.BuscaComplementosConfigurador(orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "EnviarSubitens");
			bool naoEnviarValoresZerados = Funcoes.FunGenericas.BuscaComplementosConfigurador(orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "NaoEnviarValoresZerados").Equals("sim", StringComparison.OrdinalIgnoreCase);
			string EnviarquantidadeInteiro = Funcoes.FunGenericas.BuscaComplementosConfigurador(orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "EnviarQuantidadeInteiro");

			loteRPS dest = new loteRPS();
			// NumeroLote must parse as Int64. This conversion runs before the try in
			// BeltaroEnviarLoteRps, so a failure propagates to the caller. tipoLote is always 1.
			dest.iIdentLote = Convert.ToInt64(orig.EnviarLoteRpsEnvio.LoteRps.NumeroLote);
			dest.tipoLote = 1;
			dest.recibosProvisoriosDeServicos = new reciboProvisorioDeServico[orig.EnviarLoteRpsEnvio.LoteRps.QuantidadeRps];
			for (int k = 0; k < orig.EnviarLoteRpsEnvio.LoteRps.QuantidadeRps; k++)
			{
				dest.recibosProvisoriosDeServicos[k] = new reciboProvisorioDeServico();
				dest.recibosProvisoriosDeServicos[k].identificacaoPrestacaoServico = new identificacaoPrestacaoServico();
				//acrescentado o prestador intermediario
				dest.recibosProvisoriosDeServicos[k].identificacaoIntermediarioServico = new identificacaoIntermediarioServico();
				dest.recibosProvisoriosDeServicos[k].identificacaoIntermediarioServico.cpfCnpj = orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item;
				dest.recibosProvisoriosDeServicos[k].identificacaoIntermediarioServico.inscricaoMunicipal = orig.EnviarLoteRpsEnvio.LoteRps.InscricaoMunicipal;
				//fim

				identificacaoPrestacaoServico Dest = dest.recibosProvisoriosDeServicos[k].identificacaoPrestacaoServico;
				tcInfDeclaracaoPrestacaoServico Orig = orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[k].InfDeclaracaoPrestacaoServico;
				reciboProvisorioDeServico Rps = dest.recibosProvisoriosDeServicos[k];
				tcInfRps Inf = orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[k].InfDeclaracaoPrestacaoServico.Rps;
				tcDadosServico Serv = Orig.Servico;

				// With "sim", every RPS in the lot gets the same item list, built from all entries
				// of orig.ComplementoServicos rather than one entry per RPS.
				if (opcaoEnviarServicos.Equals("sim", StringComparison.OrdinalIgnoreCase))
				{
					int j = orig.ComplementoServicos.Length;

					Rps.itens = new item[j];
					for (int l = 0; l < j; l++)
					{
						// All three Specified flags are true, so quantity, unit value and total
						// are always serialized. With EnviarQuantidadeInteiro "sim", the (int)
						// cast truncates toward zero: 2.75 becomes 2 and -1.5 becomes -1.
						Rps.itens[l] = new item()
						{
							quantidadeSpecified = true,
							totalSpecified = true,
							valorUnitarioSpecified = true,
							descricao = orig.ComplementoServicos[l].Servico.Discriminacao,
							quantidade = EnviarquantidadeInteiro.Equals("sim", StringComparison.OrdinalIgnoreCase) ? Convert.ToDecimal((int)orig.ComplementoServicos[l].Quantidade) : orig.ComplementoServicos[l].Quantidade,
							valorUnitario = orig.ComplementoServicos[l].ValorUnitario,
							total = orig.ComplementoServicos[l].Servico.Valores.ValorServicos
						};
					}
				}

				// The RPS number must parse as Int64, or the conversion throws out of the whole
				// lot.
				Rps.numeroRps = Convert.ToInt64(Inf.IdentificacaoRps.Numero);
				Rps.serieRps = Inf.IdentificacaoRps.Serie;
				Rps.tipoRps = Inf.IdentificacaoRps.Tipo;
				Rps.dataEmissaoRps = Inf.DataEmissao;
				Rps.statusRps = Inf.Status;

				// The regime is copied with its own Specified flag, so the element is omitted
				// exactly when it was absent in the input.
				Dest.regimeEspecialTributacaoSpecified = Orig.RegimeEspecialTributacaoSpecified;
				Dest.regimeEspecialTributacao = Orig.RegimeEspecialTributacao;
				Dest.optanteSimplesNacional = Orig.OptanteSimplesNacional;
				Dest.incentivoFiscal = Orig.IncentivoFiscal;
				tcValoresDeclaracaoServico decServ = Serv.Valores;

				// valorServico is always sent. Each call below copies one amount and sets its
				// Specified flag. With NaoEnviarValoresZerados "sim", a zero amount is left out of
				// the serialized XML.
				Dest.valorServico = decServ.ValorServicos;
				AtribuirValorSeDiferenteDeZero(naoEnviarValoresZerados, decServ.ValorDeducoes, out Dest.valorDeducoes, out Dest.valorDeducoesSpecified);
				AtribuirValorSeDiferenteDeZero(naoEnviarValoresZerados, decServ.ValorPis, out Dest.valorPis, out Dest.valorPisSpecified);
				AtribuirValorSeDiferenteDeZero(naoEnviarValoresZerados, decServ.ValorCofins, out Dest.valorConfins, out Dest.valorConfinsSpecified);
				AtribuirValorSeDiferenteDeZero(naoEnviarValoresZerados, decServ.ValorCsll, out Dest.valorCsll, out Dest.valorCsllSpecified);
				AtribuirValorSeDiferenteDeZero(naoEnviarValoresZerados, decServ.ValorInss, out Dest.valorInss, out Dest.valorInssSpecified);
				AtribuirValorSeDiferenteDeZero(naoEnviarValoresZerados, decServ.ValorIr, out Dest.valorIr, out Dest.valorIrSpecified);
				AtribuirValorSeDiferenteDeZero(naoEnviarValoresZerados, decServ.OutrasRetencoes, out Dest.outrasRetencoes, out Dest.outrasRetencoesSpecified);
				AtribuirValorSeDiferenteDeZero(naoEnviarValoresZerados, decServ.ValorIss, out Dest.valorIss, out Dest.valorIssSpecified);
				AtribuirValorSeDiferenteDeZero(naoEnviarValoresZerados, decServ.DescontoIncondicionado, out Dest.descontoIncondicionado, out Dest.descontoIncondicionadoSpecified);
				AtribuirValorSeDiferenteDeZero(naoEnviarValoresZerados, decServ.DescontoCondicionado, out Dest.descontoCondicionado, out Dest.descontoCondicionadoSpecified);
				// Aliquota keeps the input's Specified flag and ignores the zero-value setting.
				Dest.aliquota = decServ.Aliquota;
				Dest.aliquotaSpecified = decServ.AliquotaSpecified;
				Dest.issRetido = Serv.IssRetido;
				Dest.responsavelRetencao = Serv.ResponsavelRetencao;
				Dest.itemListaServico = Serv.ItemListaServico;
				Dest.codigoCnae = Serv.CodigoCnae.ToString();
				Dest.codigoTributacaoMunicipio = Serv.CodigoTributacaoMunicipio;
				Dest.discriminacao = Serv.Discriminacao;
				// The service municipality code also becomes municipioIncidencia for exigibility
				// 1, 6 or 7. For other values, municipioIncidenciaSpecified stays as the new
				// object left it.
				Dest.municipioPrestacaoServico = Serv.CodigoMunicipio;
				// CodigoPais goes through Convert.ToInt32. For exigibility 4 with a Tomador, it is
				// replaced further down.
				Dest.paisPrestacaoServico = Convert.ToInt32(Serv.CodigoPais);
				// competencia takes the RPS issue date instead of any separate competence field.
				Dest.competencia = Inf.DataEmissao;
				Dest.exigibilidadeIss = Serv.ExigibilidadeISS;

				if (Serv.ExigibilidadeISS == 1 || Serv.ExigibilidadeISS == 6 || Serv.ExigibilidadeISS == 7)
				{
					Dest.municipioIncidenciaSpecified = true;
					Dest.municipioIncidencia = Serv.CodigoMunicipio;
				}

				Rps.prestadorServico = new prestadorServico();
				Dest.numeroProcesso = Serv.NumeroProcesso;
				Rps.prestadorServico.cpfCnpj = Orig.Prestador.CpfCnpj.Item;
				Rps.prestadorServico.inscricaoMunicipal = Orig.Prestador.InscricaoMunicipal;
				// Without a Tomador, no identificacaoTomadorServico is created and the
				// intermediary set above is kept.
				if (Orig.Tomador != null)
				{
					Rps.identificacaoTomadorServico = new identificacaoTomadorServico();
					identificacaoTomadorServico dt = Rps.identificacaoTomadorServico;
					tcDadosTomador T = Orig.Tomador;
					// CPF/CNPJ, municipal registration and contact are copied only when
					// IdentificacaoTomador exists. Contato is read only inside this branch, so
					// contact data without an identification is dropped. razaoSocial is copied in
					// either case.
					if (T.IdentificacaoTomador != null)
					{
						if (T.IdentificacaoTomador.CpfCnpj != null)
						{
							dt.cpfCnpj = T.IdentificacaoTomador.CpfCnpj.Item;
						}
						dt.inscricaoMunicipal = T.IdentificacaoTomador.InscricaoMunicipal;

						if (T != null && T.Contato != null)
						{
							dt.telefone = T.Contato.Telefone;
							dt.email = T.Contato.Email;
						}
					}
					dt.razaoSocial = T.RazaoSocial;
					// For exigibility 4, the country comes from the ComplementoServicos entry at
					// the same index k as this RPS, unlike the item loop that uses all entries. A
					// null CodigoPais keeps the value set earlier.
					if (Serv.ExigibilidadeISS == 4)
					{
						if (orig.ComplementoServicos[k].Servico.CodigoPais != null)
							Dest.paisPrestacaoServico = Convert.ToInt32(orig.ComplementoServicos[k].Servico.CodigoPais);
					}
					if (T.Endereco != null)
					{
						// The address is copied only when Uf is not exactly "EX", compared
						// case-sensitively. A null Uf throws.
						if (!T.Endereco.Uf.Equals("EX"))
						{
							dt.endereco = T.Endereco.Endereco;
							dt.numeroEndereco = T.Endereco.Numero;
							dt.complementoEndereco = T.Endereco.Complemento;
							dt.bairro = T.Endereco.Bairro;
							dt.uf = T.Endereco.Uf;
							dt.cep = T.Endereco.Cep;
						}
					}


					// RPS that reach this point, which are those with a Tomador, are serialized
					// without the intermediary set at the top of the loop.
					Rps.identificacaoIntermediarioServico = null;
				}


			}
			return dest;
		}

		/// <summary>
		/// Builds a complete envelope with a WS-Security header: a five-minute Timestamp from the
		/// current UTC time, and a UsernameToken with the plaintext password, a random nonce and a
		/// GUID id. It posts the envelope and returns the reply body. A WebException returns an
		/// error body or message instead, and other exceptions propagate.
		/// </summary>
		public static string TransmiteWebservice(string url, string usuario, string senha, string soapBody, X509Certificate2 certificado)
		{
			try
			{
				// Gera data de criação em formato ISO 8601 UTC
				DateTime now = DateTime.UtcNow;
				// If now is 12:00:00.000Z, Expires is 12:05:00.000Z. The same Created string is
				// repeated inside the UsernameToken.
				DateTime expires = now.AddMinutes(5);

				string createdStr = now.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
				string expiresStr = expires.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");

				// Gera nonce aleatório de 16 bytes e converte para Base64
				byte[] nonceBytes = new byte[16];
				// Sixteen random bytes encode to 24 Base64 characters, ending in "==".
				var rng = new RNGCryptoServiceProvider();
				rng.GetBytes(nonceBytes);
				string nonceBase64 = Convert.ToBase64String(nonceBytes);

				// Gera ID único para security token
				string tokenId = "SecurityToken-" + Guid.NewGuid().ToString();

				// Monta o envelope SOAP com header e body completo
				string soapTransmite = $@"<?xml version=""1.0"" encoding=""utf-8""?>
							<soapenv:Envelope
								xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/""
								xmlns:v09=""http://www.janelaunicaws.com.br/nfsews/v09"">
								<soapenv:Header>
									<wsse:Security soapenv:mustUnderstand=""1""
										xmlns:wsse=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd""
										xmlns:wsu=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd"">
										<wsu:Timestamp wsu:Id=""_0"">
											<wsu:Created>{createdStr}</wsu:Created>
											<wsu:Expires>{expiresStr}</wsu:Expires>
										</wsu:Timestamp>
										<wsse:UsernameToken wsu:Id=""{tokenId}"">
											<wsse:Username>{usuario}</wsse:Username>
											<wsse:Password Type=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordText"">{senha}</wsse:Password>
											<wsse:Nonce EncodingType=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary"">{nonceBase64}</wsse:Nonce>
											<wsu:Created>{createdStr}</wsu:Created>
										</wsse:UsernameToken>
									</wsse:Security>
								</soapenv:Header>
								<soapenv:Body>
							    {soapBody}
							  </soapenv:Body>
							</soapenv:Envelope>";

				// The password is masked in the log by replacing the exact text
				// ">senha</wsse:Password>". The envelope itself is sent unmasked.
				Log.WriteLine("soap transmite \n" + soapTransmite.Replace(">" + senha + "</wsse:Password>", ">****</wsse:Password>"));
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.ServerCertificateValidationCallback = ValidaCertificado;
				request.Method = "POST";
				request.ContentType = "text/xml; charset=utf-8";
				// The SOAPAction header is empty, without quotes. transmite instead sends the
				// action wrapped in quotes.
				request.Headers.Add("SOAPAction", "");

				// A client certificate is attached only for https URLs and only when one was
				// given.
				if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase) && certificado != null)
				{
					request.ClientCertificates.Add(certificado);
				}

				// ContentLength must be the UTF-8 byte count, not the character count, and must be
				// set before GetRequestStream. For example, "é" counts as two bytes.
				byte[] data = System.Text.Encoding.UTF8.GetBytes(soapTransmite);
				request.ContentLength = data.Length;

				using (Stream stream = request.GetRequestStream())
				{
					stream.Write(data, 0, data.Length);
				}

				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				using (StreamReader reader = new StreamReader(response.GetResponseStream()))
				{
					return reader.ReadToEnd();
				}
			}
			catch (WebException ex)
			{
				string mensagemErro = ex.Message;

				// HTTP error statuses such as a 500 carrying a SOAP Fault arrive here with a
				// Response, and that body is returned as if it were a success so callers can parse
				// the Fault. Without a response, for example after ValidaCertificado rejects the
				// server, only the plain message is returned, which callers cannot parse and turn
				// into E99.
				if (ex.Response != null)
				{
					using (HttpWebResponse resp = (HttpWebResponse)ex.Response)
					using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
					{
						mensagemErro = reader.ReadToEnd();
						Log.WriteLine("Erro HTTP (" + (int)resp.StatusCode + "): \n" + mensagemErro);
						return mensagemErro;
					}
				}
				else
				{
					Log.WriteLine("Erro na requisição\n" + ex.Message);
					return ex.Message;
				}
			}
		}

		/// <summary>
		/// Prepends the envelope opening and WS-Security header to soapResp, which must supply the
		/// Body and the closing Envelope tag. The timestamp comes from the local clock plus an
		/// offset, not from UTC.
		/// </summary>
		private string transmite(string url, X509Certificate2 certificado, string soapAction, string soapResp, tcCredenciais credenciais, string ambiente, string cnpj)
		{
			string Retorno = "";
			// agora is local time. The Z added when it is formatted below does not convert it.
			DateTime agora = DateTime.Now;
			// Se for produção e não tiver configuração no config ou no configurador vai pegar o horario do ambiente de produção 
			string timeStamp = Funcoes.FunGenericas.BuscaComplementosConfigurador(cnpj, "TimeStamp");

			// The `TimeStamp` setting is read as three colon-separated parts: hours, minutes and
			// seconds. For example, "03:00:01" adds 3 h, 0 min and 1 s to local time.
			if (timeStamp != "")
			{
				// Any parse failure is logged and leaves agora as plain local time, because agora
				// is reassigned only after all three parts convert. "03:00" has no third part and
				// adds nothing. A part written "0" trims to "", fails Convert.ToInt64, and cancels
				// the whole offset.
				try
				{
					string[] timeStampSplit = timeStamp.Split(':');
					for (int i = 0; timeStampSplit.Length > i; i++)
					{
						if (!timeStampSplit[i].Equals("00"))// Irá verificar se existe alguma hora ou minuto zero a esquerda. Ex: "03:00:01" --> "3:0:1"
						{
							timeStampSplit[i] = timeStampSplit[i].TrimStart('0');
						}
						else
						{
							timeStampSplit[i] = "0";
						}
					}
					DateTime agoraAjustado = agora.AddHours(Convert.ToInt64(timeStampSplit[0]));
					agoraAjustado = agoraAjustado.AddMinutes(Convert.ToInt64(timeStampSplit[1]));
					agora = agoraAjustado.AddSeconds(Convert.ToInt64(timeStampSplit[2]));

				}
				catch (Exception ex)
				{
					nfsecomum.Log.WriteLine("Erro Configurador: " + ex.Message);
				}
			}
			else
			{
				// Without the setting, the offset is 3 hours, plus 1 minute when ambiente is "p".
				// Local 09:00:00.000 becomes "12:00:00.000Z", or "12:01:00.000Z" in production.
				agora = agora.AddHours(3);
				if (ambiente.Equals("p"))// Verificar conforme ambiente de produção ou homologação
				{
					agora = agora.AddMinutes(1);
				}
			}
			string strAgora = agora.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
			string strGuid = System.Guid.NewGuid().ToString();
			// The nonce is the SHA-1 of a fresh GUID's text: 20 bytes, encoded as 28 Base64
			// characters.
			SHA1CryptoServiceProvider sha = new SHA1CryptoServiceProvider();
			byte[] hashDigest = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(strGuid));
			string strNonce = Convert.ToBase64String(hashDigest);
			// Only Token.Id is used from this token. The username and password in the header are
			// written directly from credenciais.
			UsernameToken Token = new UsernameToken(credenciais.Usuario, credenciais.Usuario, PasswordOption.SendNone);
			// Created and Expires both carry the same strAgora value. The header closes here, and
			// soapResp is appended directly after it.
			string soapTransmite =
			"<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:v09=\"http://www.janelaunicaws.com.br/nfsews/v09\"><soapenv:Header><wsse:Security soapenv:mustUnderstand=\"1\" xmlns:wsse=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd\" xmlns:wsu=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd\"><wsu:Timestamp wsu:Id=\"_0\"><wsu:Created>"
			+ strAgora + "</wsu:Created><wsu:Expires>" + strAgora
			+ "</wsu:Expires></wsu:Timestamp><wsse:UsernameToken wsu:Id=\""
			+ Token.Id + "\"><wsse:Username>" + credenciais.Usuario
			+ "</wsse:Username><wsse:Password Type=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordText\">"
			+ credenciais.Senha
			+ "</wsse:Password><wsse:Nonce EncodingType=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary\">"
			+ strNonce + "</wsse:Nonce><wsu:Created>" + strAgora
			+ "</wsu:Created></wsse:UsernameToken></wsse:Security></soapenv:Header>"
			+ soapResp;
			nfsecomum.Log.WriteLine("Soap: \r\n" + soapTransmite.Replace(">" + credenciais.Senha + "</wsse:Password>", ">****</wsse:Password>"));
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.ServerCertificateValidationCallback = ValidaCertificado;
				// The check is case-insensitive through ToLower, and certificado is added for
				// every https URL.
				if (url.ToLower().StartsWith("https"))
				{
					request.ClientCertificates.Add(certificado);
				}
				request.Method = "POST";
				request.ContentType = "text/xml; charset=utf-8";
				// Callers pass "" for soapAction, so the header value is two quote characters.
				request.Headers.Add("SOAPAction", "\"" + soapAction + "\"");
				UTF8Encoding encoding = new UTF8Encoding();
				byte[] requestBytes = encoding.GetBytes(soapTransmite);
				request.ContentLength = requestBytes.Length;
				Stream requestStream = request.GetRequestStream();
				requestStream.Write(requestBytes, 0, requestBytes.Length);
				// Closing the request stream completes the body before GetResponse is called.
				requestStream.Close();

				using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
				{
					// Retorno stays "" if no response is read. An empty string then fails LoadXml
					// in the calling operation, which answers with its E99 reply.
					if (request.HaveResponse && response != null)
					{
						using (StreamReader reader = new StreamReader(response.GetResponseStream()))
						{
							Retorno = reader.ReadToEnd();
						}
					}
				}
			}
			catch (WebException ex)
			{
				// Only WebException is caught. With a response, its body is returned so callers
				// can read the Fault; without one, "" is returned. Any other exception propagates
				// to the operation, outside its try.
				if (ex.Response != null)
				{
					using (HttpWebResponse response = (HttpWebResponse)ex.Response)
					{
						using (StreamReader reader = new StreamReader(response.GetResponseStream()))
						{
							Retorno = reader.ReadToEnd();
						}
					}
				}
			}

			return Retorno;
		}

		//Retira da String as quebras de linha
		public static string retiraQuebraLinha(string str)
		{
			// Splits on '\n' only and appends a space after every piece, including the last, so
			// "a\r\nb" becomes "a\r b ". Whitespace between elements is harmless to LoadXml, but
			// spaces also land inside text content that spanned lines.
			string[] strspt = str.Split('\n');
			string result = "";
			foreach (string s in strspt)
				result = result + s + " ";
			return result;
		}
		/// <summary>
		/// Decides whether an optional amount is serialized. With the setting off, every value is
		/// sent. With it on, 0 gives 0 with Specified false and the element is omitted, while 12.50
		/// is copied with Specified true.
		/// </summary>
		public static void AtribuirValorSeDiferenteDeZero(bool naoEnviarValoresZerados, decimal valorOrigem, out decimal valorDestino, out bool valorDestinoSpecified)
		{
			if (!naoEnviarValoresZerados || valorOrigem != 0)
			{
				valorDestino = valorOrigem;
				valorDestinoSpecified = true; // sempre presente
			}
			else
			{
				valorDestino = 0;
				valorDestinoSpecified = false; // omite o campo
			}
		}
	}
}
