// Stand-in do web service municipal da Janela Única (NfseWS v09), que não pode ser alcançado daqui:
// atende gerarNfse, buscarLote e buscarNfse por SOAP 1.1 num HttpListener, guardando os lotes em
// memória. Uso: janela_unica_ws.exe http://127.0.0.1:8090/ USUARIO SENHA [ATRASO_S]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace janela_unica_ws
{
	public class ServidorJanelaUnica
	{
		private class Lote
		{
			public int Protocolo;
			public DateTime Recebido;
			public XmlElement Elemento;
			public List<XmlElement> Rps;
			public bool Processado;
		}

		private class Nfse
		{
			public long Numero;
			public string CodigoVerificacao;
			public DateTime Emissao;
			public XmlElement Rps;
		}

		private readonly HttpListener listener = new HttpListener();
		private readonly string usuario;
		private readonly string senha;
		private readonly TimeSpan atraso;
		private readonly List<Lote> lotes = new List<Lote>();
		private readonly List<Nfse> notas = new List<Nfse>();
		private readonly HashSet<string> rpsEnviados = new HashSet<string>();

		public ServidorJanelaUnica(string prefixo, string usuario, string senha, double atrasoSegundos)
		{
			listener.Prefixes.Add(prefixo);
			this.usuario = usuario;
			this.senha = senha;
			atraso = TimeSpan.FromSeconds(atrasoSegundos);
		}

		public static int Main(string[] args)
		{
			if (args.Length < 3)
			{
				Console.Error.WriteLine("Uso: janela_unica_ws.exe http://127.0.0.1:8090/ USUARIO SENHA [ATRASO_S]");
				return 2;
			}
			new ServidorJanelaUnica(args[0], args[1], args[2], args.Length > 3 ? double.Parse(args[3], CultureInfo.InvariantCulture) : 2).Iniciar();
			Console.WriteLine("Janela Única (stand-in) atendendo em " + args[0]);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}

		public void Iniciar()
		{
			listener.Start();
			new Thread(() =>
			{
				while (listener.IsListening)
				{
					try
					{
						Atende(listener.GetContext());
					}
					catch (Exception) when (!listener.IsListening)
					{
					}
				}
			}) { IsBackground = true }.Start();
		}

		public void Parar()
		{
			listener.Close();
		}

		private void Atende(HttpListenerContext contexto)
		{
			string operacao = "";
			string corpo;
			try
			{
				// Lido pelos nomes, sem namespaces: o lote do plug-in traz xsi:nil sem declarar o prefixo.
				XmlDocument pedido = new XmlDocument();
				pedido.Load(new XmlTextReader(contexto.Request.InputStream) { Namespaces = false });
				XmlElement elemento = Busca(pedido, "Body").ChildNodes.OfType<XmlElement>().First();
				operacao = Nome(elemento);
				XmlElement token = Busca(pedido, "UsernameToken");
				if (token != null && (Texto(token, "Username") != usuario || Texto(token, "Password") != senha))
					throw new Exception("Usuário ou senha inválidos");
				Processa();
				if (operacao == "gerarNfse") corpo = GerarNfse(elemento);
				else if (operacao == "buscarLote") corpo = BuscarLote(elemento);
				else if (operacao == "buscarNfse") corpo = BuscarNfse(elemento);
				else throw new Exception("Operação desconhecida: " + operacao);
				corpo = "<v09:" + operacao + "Response xmlns:v09=\"http://www.janelaunicaws.com.br/nfsews/v09\">" + corpo + "</v09:" + operacao + "Response>";
				Console.WriteLine(operacao + ": ok");
			}
			catch (Exception ex)
			{
				contexto.Response.StatusCode = 500;
				corpo = "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + SecurityElement.Escape(ex.Message) + "</faultstring></soap:Fault>";
				Console.WriteLine(operacao + ": falha: " + ex.Message);
			}
			Responde(contexto.Response, corpo);
		}

		// As respostas levam o wsu:Timestamp que o plug-in lê; as falhas vêm sem cabeçalho de segurança.
		private static void Responde(HttpListenerResponse resposta, string corpo)
		{
			DateTime agora = DateTime.UtcNow;
			string envelope = "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">"
				+ (resposta.StatusCode == 500 ? "" : "<soap:Header><wsse:Security xmlns:wsse=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd\" xmlns:wsu=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd\">"
				+ "<wsu:Timestamp><wsu:Created>" + agora.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture) + "</wsu:Created><wsu:Expires>"
				+ agora.AddMinutes(5).ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture) + "</wsu:Expires></wsu:Timestamp></wsse:Security></soap:Header>")
				+ "<soap:Body>" + corpo + "</soap:Body></soap:Envelope>";
			byte[] dados = Encoding.UTF8.GetBytes(envelope);
			resposta.ContentType = "text/xml; charset=utf-8";
			resposta.ContentLength64 = dados.Length;
			resposta.OutputStream.Write(dados, 0, dados.Length);
			resposta.Close();
		}

		private string GerarNfse(XmlElement operacao)
		{
			XmlElement lote = Busca(operacao, "loteRPServico");
			List<XmlElement> rps = lote.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "recibosProvisoriosDeServicos")
				.Select(e => Busca(e, "reciboProvisorioDeServico") ?? e).ToList();
			if (rps.Count == 0) throw new Exception("br.com.core.exception.LoteException: Lote sem RPS");
			List<string> chaves = rps.Select(r => Texto(Busca(r, "prestadorServico") ?? r, "cpfCnpj") + "/" + Texto(r, "numeroRps")).ToList();
			string repetido = chaves.FirstOrDefault(c => rpsEnviados.Contains(c) || chaves.Count(o => o == c) > 1);
			if (repetido != null) throw new Exception("br.com.core.exception.LoteException: RPS " + repetido.Split('/')[1] + " já enviado por este prestador");
			rpsEnviados.UnionWith(chaves);
			Lote novo = new Lote { Protocolo = lotes.Count + 1, Recebido = DateTime.UtcNow, Elemento = lote, Rps = rps };
			lotes.Add(novo);
			return "<protocolo>" + novo.Protocolo + "</protocolo>";
		}

		// Um lote fica recebido (status 1) até passar o atraso; então cada RPS ganha a sua NFS-e.
		private void Processa()
		{
			foreach (Lote lote in lotes.Where(l => !l.Processado && DateTime.UtcNow - l.Recebido >= atraso))
			{
				foreach (XmlElement rps in lote.Rps)
				{
					using (SHA1 sha = SHA1.Create())
					{
						string codigo = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(rps.OuterXml))).Replace("-", "").Substring(0, 8);
						notas.Add(new Nfse { Numero = notas.Count + 1, CodigoVerificacao = codigo, Emissao = DateTime.Today, Rps = rps });
					}
				}
				lote.Processado = true;
			}
		}

		private string BuscarLote(XmlElement operacao)
		{
			string protocolo = Texto(operacao, "filtroLote");
			Lote lote = Texto(operacao, "tipofiltroLote") == "2" ? lotes.FirstOrDefault(l => l.Protocolo.ToString() == protocolo) : null;
			if (lote == null) throw new Exception("br.com.core.exception.LoteException: Lote não encontrado para o filtro " + protocolo);
			return "<lote><protocolo>" + lote.Protocolo + "</protocolo>" + Busca(lote.Elemento, "tipoLote").OuterXml + Busca(lote.Elemento, "iIdentLote").OuterXml
				+ string.Concat(lote.Rps.Select(r => "<recibosProvisoriosDeServicos>" + r.InnerXml + "</recibosProvisoriosDeServicos>"))
				+ (lote.Processado ? "<status>3</status><descStatus>Processado</descStatus>" : "<status>1</status><descStatus>Recebido</descStatus>") + "</lote>";
		}

		private string BuscarNfse(XmlElement operacao)
		{
			string tipo = Texto(operacao, "tipofiltroNota");
			string filtro = Texto(operacao, "filtroNota");
			List<Nfse> encontradas = notas.Where(n => tipo == "6" ? Texto(n.Rps, "numeroRps") == filtro : tipo == "5" && n.Numero.ToString() == filtro).ToList();
			if (encontradas.Count == 0) throw new Exception("Nenhuma NFS-e encontrada para o filtro " + tipo + ": " + filtro);
			return string.Concat(encontradas.Select(n => "<nfs-e><numeroNfse>" + n.Numero + "</numeroNfse><codigoVerificacao>" + n.CodigoVerificacao
				+ "</codigoVerificacao><codChave>" + n.CodigoVerificacao + "</codChave><dataEmissao>" + n.Emissao.ToString("yyyy-MM-dd")
				+ "</dataEmissao><status>1</status><rps>" + n.Rps.InnerXml + "</rps></nfs-e>"));
		}

		private static string Nome(XmlNode no)
		{
			return no.Name.Substring(no.Name.IndexOf(':') + 1);
		}

		private static XmlElement Busca(XmlNode raiz, string nome)
		{
			return raiz.SelectNodes("descendant::*").OfType<XmlElement>().FirstOrDefault(e => Nome(e) == nome);
		}

		private static string Texto(XmlNode raiz, string nome)
		{
			XmlElement elemento = Busca(raiz, nome);
			return elemento == null ? null : elemento.InnerText.Trim();
		}
	}
}
