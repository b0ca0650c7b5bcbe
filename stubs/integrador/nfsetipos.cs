// Stand-in das classes do layout nacional (ABRASF) do integrador (nfsetipos), que não estão
// disponíveis aqui: só os membros que o plug-in lê, como classes simples lidas pelo XmlSerializer.
using System;
using System.Xml.Serialization;

namespace nfsetipos
{
	public class BeltaroEnviarLoteRpsEnvio
	{
		public tcCredenciais Credenciais;
		public string Ambiente;
		public EnviarLoteRpsEnvio EnviarLoteRpsEnvio;
		[XmlArrayItem("ComplementoServico")]
		public tcComplementoServico[] ComplementoServicos;
	}

	public class BeltaroConsultarLoteRpsEnvio
	{
		public tcCredenciais Credenciais;
		public ConsultarLoteRpsEnvio ConsultarLoteRpsEnvio;
	}

	public class BeltaroConsultarNfseRpsEnvio
	{
		public tcCredenciais Credenciais;
		public string Ambiente;
		public ConsultarNfseRpsEnvio ConsultarNfseRpsEnvio;
	}

	public class BeltaroConsultarNfseEnvio
	{
		public tcCredenciais Credenciais;
		public string Ambiente;
		public ConsultarNfseFaixaEnvio ConsultarNfseFaixaEnvio;
	}

	public class BeltaroCancelarNfseEnvio
	{
	}

	public class tcCredenciais
	{
		public string Usuario;
		public string Senha;
	}

	public class tcComplementoServico
	{
		public tcDadosServico Servico;
		public decimal Quantidade;
		public decimal ValorUnitario;
	}

	public class EnviarLoteRpsEnvio
	{
		public tcLoteRps LoteRps;
	}

	public class tcLoteRps
	{
		public string NumeroLote;
		public tcCpfCnpj CpfCnpj;
		public string InscricaoMunicipal;
		public int QuantidadeRps;
		[XmlArrayItem("Rps")]
		public tcDeclaracaoPrestacaoServico[] ListaRps;
	}

	public class tcDeclaracaoPrestacaoServico
	{
		public tcInfDeclaracaoPrestacaoServico InfDeclaracaoPrestacaoServico;
	}

	public class tcInfDeclaracaoPrestacaoServico
	{
		public tcInfRps Rps;
		public tcDadosServico Servico;
		public tcIdentificacaoPrestador Prestador;
		public tcDadosTomador Tomador;
		public int RegimeEspecialTributacao;
		public bool RegimeEspecialTributacaoSpecified;
		public int OptanteSimplesNacional;
		public int IncentivoFiscal;
	}

	public class tcInfRps
	{
		public tcIdentificacaoRps IdentificacaoRps;
		[XmlElement(DataType = "date")]
		public DateTime DataEmissao;
		public int Status;
	}

	public class tcIdentificacaoRps
	{
		public string Numero;
		public string Serie;
		public int Tipo;
	}

	public class tcDadosServico
	{
		public tcValoresDeclaracaoServico Valores;
		public int IssRetido;
		public int ResponsavelRetencao;
		public string ItemListaServico;
		public int CodigoCnae;
		public string CodigoTributacaoMunicipio;
		public string Discriminacao;
		public int CodigoMunicipio;
		public string CodigoPais;
		public int ExigibilidadeISS;
		public string NumeroProcesso;
	}

	public class tcValoresDeclaracaoServico
	{
		public decimal ValorServicos;
		public decimal ValorDeducoes;
		public decimal ValorPis;
		public decimal ValorCofins;
		public decimal ValorInss;
		public decimal ValorIr;
		public decimal ValorCsll;
		public decimal OutrasRetencoes;
		public decimal ValorIss;
		public decimal Aliquota;
		public bool AliquotaSpecified;
		public decimal DescontoIncondicionado;
		public decimal DescontoCondicionado;
	}

	public class tcCpfCnpj
	{
		[XmlElement("Cnpj", typeof(string))]
		[XmlElement("Cpf", typeof(string))]
		[XmlChoiceIdentifier("ItemElementName")]
		public string Item;
		[XmlIgnore]
		public ItemChoiceType ItemElementName;
	}

	public enum ItemChoiceType
	{
		Cnpj,
		Cpf
	}

	public class tcIdentificacaoPrestador
	{
		public tcCpfCnpj CpfCnpj;
		public string InscricaoMunicipal;
	}

	public class tcDadosTomador
	{
		public tcIdentificacaoTomador IdentificacaoTomador;
		public string RazaoSocial;
		public tcEndereco Endereco;
		public tcContato Contato;
	}

	public class tcIdentificacaoTomador
	{
		public tcCpfCnpj CpfCnpj;
		public string InscricaoMunicipal;
	}

	public class tcEndereco
	{
		public string Endereco;
		public string Numero;
		public string Complemento;
		public string Bairro;
		public string Uf;
		public string Cep;
	}

	public class tcContato
	{
		public string Telefone;
		public string Email;
	}

	public class ConsultarLoteRpsEnvio
	{
		public string Protocolo;
	}

	public class ConsultarNfseRpsEnvio
	{
		public tcIdentificacaoRps IdentificacaoRps;
		public tcIdentificacaoPrestador Prestador;
	}

	public class ConsultarNfseFaixaEnvio
	{
		public tcIdentificacaoPrestador Prestador;
		public tcFaixaNfse Faixa;
	}

	public class tcFaixaNfse
	{
		public string NumeroNfseFinal;
	}
}
