// Stand-in for the ERP host (not the real product): the base entities (BasBE100) and the services
// that read them from the ERP tables (IBasBS100).
using System;
using System.Collections.Generic;
using System.Linq;
using ErpStandIn;

namespace BasBE100
{
    public class BasBEArtigo : EntidadeBase
    {
        public string Artigo { get; set; }
        public string Descricao { get; set; }
        public string Familia { get; set; }
        public string SubFamilia { get; set; }
        public string Marca { get; set; }
        public string UnidadeBase { get; set; }
        public string ArtigoSubstituto { get; set; }
        public string ArtigoAssociado { get; set; }
        public double Peso { get; set; }
        public double StkActual { get; set; }
    }

    public class BasBEArtigoMoeda
    {
        public double PVP1 { get; set; }
        public double PVP2 { get; set; }
        public double PVP3 { get; set; }
        public double PVP4 { get; set; }
        public double PVP5 { get; set; }
        public double PVP6 { get; set; }
    }

    public class BasBEArtigoIdioma
    {
        public string Idioma { get; set; }
        public string Descricao { get; set; }
        public string Caracteristicas { get; set; }
        public string DescricaoComercial { get; set; }
    }

    public class BasBEArtigoIdiomas : List<BasBEArtigoIdioma> { }

    public class BasBEFamilia : EntidadeBase
    {
        public string Familia { get; set; }
        public string Descricao { get; set; }
    }

    public class BasBESubFamilia : EntidadeBase
    {
        public string Familia { get; set; }
        public string SubFamilia { get; set; }
        public string Descricao { get; set; }
    }

    public class BasBEMarca : EntidadeBase
    {
        public string Marca { get; set; }
        public string Descricao { get; set; }
    }

    public class BasBEIva : EntidadeBase
    {
        public string IVA { get; set; }
        public string Descricao { get; set; }
        public double Taxa { get; set; }
    }

    public class BasBECliente : EntidadeBase
    {
        public string Cliente { get; set; }
        public string Nome { get; set; }
        public string Morada { get; set; }
        public string Morada2 { get; set; }
        public string Localidade { get; set; }
        public string CodigoPostal { get; set; }
        public string Pais { get; set; }
        public string Telefone { get; set; }
    }

    public class BasBEContacto
    {
        public string ID { get; set; }
        public string Email { get; set; }
        public string EmailAssist { get; set; }
        public string EmailResid { get; set; }
    }

    public class BasBEContactos : List<BasBEContacto> { }

    /// <summary>Loading and delivery data of a document.</summary>
    public class BasBECargaDescarga
    {
        public string TipoEntidadeEntrega { get; set; }
        public string EntidadeDescarga { get; set; }
        public bool UsaMoradaAlternativaEntrega { get; set; }
        public string MoradaAlternativaEntrega { get; set; }
        public string MoradaCarga { get; set; }
        public string CodPostalCarga { get; set; }
        public string CodPostalLocalidadeCarga { get; set; }
        public string LocalidadeCarga { get; set; }
        public string PaisCarga { get; set; }
        public string MoradaEntrega { get; set; }
        public string Morada2Entrega { get; set; }
        public string CodPostalEntrega { get; set; }
        public string CodPostalLocalidadeEntrega { get; set; }
        public string LocalidadeEntrega { get; set; }
        public string PaisEntrega { get; set; }
    }

    public class BasBETiposGcp
    {
        public enum vdTipoLinhaEspecial { vdLinhaEspecialComentario, vdLinhaEspecialPortes, tlComentario = vdLinhaEspecialComentario, tlTransporte = vdLinhaEspecialPortes }
        public enum compTipoLinhaEspecial { tlComentario }
    }
}

namespace InvBE100
{
    public class InvBEArmazem
    {
        public string Armazem { get; set; }
        public string Descricao { get; set; }
        public string Morada { get; set; }
        public string Localidade { get; set; }
        public string CodigoPostal { get; set; }
        public string LocalidadeCodigoPostal { get; set; }
        public string Pais { get; set; }
    }
}

namespace IBasBS100
{
    using BasBE100;

    /// <summary>Motor.Base: the base tables.</summary>
    public class BasBSBase
    {
        internal BasBSBase(Bd bd)
        {
            Artigos = new BasBSArtigos(bd); ArtigosPrecos = new BasBSArtigosPrecos(bd); ArtigosIdiomas = new BasBSArtigosIdiomas(bd);
            Familias = new BasBSFamilias(bd); Marcas = new BasBSMarcas(bd); Iva = new BasBSIva(bd); Clientes = new BasBSClientes(bd);
            Contactos = new BasBSContactos(bd); Series = new BasBSSeries(bd); MoradasAlternativas = new BasBSMoradasAlternativas(bd);
        }
        public BasBSArtigos Artigos { get; }
        public BasBSArtigosPrecos ArtigosPrecos { get; }
        public BasBSArtigosIdiomas ArtigosIdiomas { get; }
        public BasBSFamilias Familias { get; }
        public BasBSMarcas Marcas { get; }
        public BasBSIva Iva { get; }
        public BasBSClientes Clientes { get; }
        public BasBSContactos Contactos { get; }
        public BasBSSeries Series { get; }
        public BasBSMoradasAlternativas MoradasAlternativas { get; }

        internal static T Le<T>(Bd bd, string quem, string sql, params object[] p) where T : new()
        {
            var l = bd.Linha(sql, p) ?? throw new Exception($"{quem} '{string.Join("/", p)}' não existe.");
            return Bd.Preenche(new T(), l);
        }
    }

    public class BasBSArtigos
    {
        readonly Bd bd;
        internal BasBSArtigos(Bd bd) { this.bd = bd; }
        public BasBEArtigo Edita(string Artigo) => BasBSBase.Le<BasBEArtigo>(bd, "O artigo", "select * from Artigo where Artigo=@p0", Artigo);
        public bool Existe(string Artigo) => bd.Valor("select 1 from Artigo where Artigo=@p0", Artigo) != null;
        public dynamic DaValorAtributo(string Artigo, string Campo) => bd.Atributo("Artigo", Campo, "Artigo=@p0", Artigo);
        public string DaArtigoComCodBarras(ref string CodBarras) => (string)bd.Valor("select Artigo from Artigo where CodBarras=@p0 order by Artigo", CodBarras);
        /// <summary>Writes the item (inserts it when new), with its CDU_ fields.</summary>
        public void Actualiza(BasBEArtigo Artigo)
        {
            if (string.IsNullOrWhiteSpace(Artigo.Artigo)) throw new Exception("O código do artigo não está definido.");
            var v = Bd.Campos(Artigo);
            foreach (var c in Artigo.CamposUtil) v[c.Nome] = c.Valor;
            if (Existe(Artigo.Artigo)) bd.Actualiza("Artigo", v, new Dictionary<string, object> { ["Artigo"] = Artigo.Artigo });
            else bd.Insere("Artigo", v);
        }
    }

    public class BasBSArtigosPrecos
    {
        readonly Bd bd;
        internal BasBSArtigosPrecos(Bd bd) { this.bd = bd; }
        public BasBEArtigoMoeda Edita(string Artigo, string Moeda, string Unidade) => BasBSBase.Le<BasBEArtigoMoeda>(bd, "O preço do artigo",
            "select * from ArtigoMoeda where Artigo=@p0 and Moeda=@p1 and (Unidade=@p2 or Unidade is null or @p2 is null)", Artigo, Moeda, Unidade);
    }

    public class BasBSArtigosIdiomas
    {
        readonly Bd bd;
        internal BasBSArtigosIdiomas(Bd bd) { this.bd = bd; }
        public BasBEArtigoIdiomas ListaArtigosIdiomas(string Artigo)
        {
            var l = new BasBEArtigoIdiomas();
            l.AddRange(bd.Linhas("select * from ArtigoIdioma where Artigo=@p0 order by Idioma", Artigo).Select(r => Bd.Preenche(new BasBEArtigoIdioma(), r)));
            return l;
        }
    }

    public class BasBSFamilias
    {
        readonly Bd bd;
        internal BasBSFamilias(Bd bd) { this.bd = bd; }
        public BasBEFamilia Edita(string Familia) => BasBSBase.Le<BasBEFamilia>(bd, "A família", "select * from Familias where Familia=@p0", Familia);
        public BasBESubFamilia EditaSubFamilia(string SubFamilia, string Familia) => BasBSBase.Le<BasBESubFamilia>(bd, "A subfamília",
            "select * from SubFamilias where SubFamilia=@p0 and Familia=@p1", SubFamilia, Familia);
    }

    public class BasBSMarcas
    {
        readonly Bd bd;
        internal BasBSMarcas(Bd bd) { this.bd = bd; }
        public BasBEMarca Edita(string Marca) => BasBSBase.Le<BasBEMarca>(bd, "A marca", "select * from Marcas where Marca=@p0", Marca);
    }

    public class BasBSIva
    {
        readonly Bd bd;
        internal BasBSIva(Bd bd) { this.bd = bd; }
        public BasBEIva Edita(string Iva) => BasBSBase.Le<BasBEIva>(bd, "A taxa de IVA", "select * from Iva where Iva=@p0", Iva);
    }

    public class BasBSClientes
    {
        readonly Bd bd;
        internal BasBSClientes(Bd bd) { this.bd = bd; }
        public BasBECliente Edita(string Cliente) => BasBSBase.Le<BasBECliente>(bd, "O cliente",
            "select *, Fac_Mor as Morada, Fac_Mor2 as Morada2, Fac_Local as Localidade, Fac_Cp as CodigoPostal, Fac_Tel as Telefone from Clientes where Cliente=@p0", Cliente);
        /// <summary>The customer with this tax number, or "".</summary>
        public string ExisteContribuinte(string NumContribuinte) => (string)bd.Valor("select Cliente from Clientes where NumContrib=@p0 order by Cliente", NumContribuinte) ?? "";
    }

    public class BasBSContactos
    {
        readonly Bd bd;
        internal BasBSContactos(Bd bd) { this.bd = bd; }
        public BasBEContactos ListaContactosDaEntidade(string TipoEntidade, string Entidade)
        {
            var l = new BasBEContactos();
            l.AddRange(bd.Linhas("select c.* from Contactos c join LinhasContactoEntidades l on l.IdContacto=c.Id where l.TipoEntidade=@p0 and l.Entidade=@p1 order by c.Contacto",
                TipoEntidade, Entidade).Select(r => Bd.Preenche(new BasBEContacto(), r)));
            return l;
        }
        public BasBEContacto EditaID(string ID) => BasBSBase.Le<BasBEContacto>(bd, "O contacto", "select * from Contactos where Id=@p0", ID);
    }

    public class BasBSSeries
    {
        readonly Bd bd;
        internal BasBSSeries(Bd bd) { this.bd = bd; }
        internal static string Tabela(string Modulo) =>
            Modulo == "V" ? "SeriesVendas" : Modulo == "C" ? "SeriesCompras" : Modulo == "N" ? "SeriesInternos" : Modulo == "S" ? "SeriesStocks"
            : throw new ArgumentException("Módulo desconhecido: " + Modulo);
        public bool Existe(string Modulo, string TipoDoc, string Serie) => bd.Valor($"select 1 from {Tabela(Modulo)} where TipoDoc=@p0 and Serie=@p1", TipoDoc, Serie) != null;
        public dynamic DaValorAtributo(string Modulo, string TipoDoc, string Serie, string Campo) => bd.Atributo(Tabela(Modulo), Campo, "TipoDoc=@p0 and Serie=@p1", TipoDoc, Serie);
        /// <summary>The default (else the first) active series of the document valid on the date; "" when none.</summary>
        public string DaSerieDefeito(string Modulo, string TipoDoc, DateTime? Data = null) => (string)bd.Valor(
            $"select Serie from {Tabela(Modulo)} where TipoDoc=@p0 and coalesce(SerieInactiva,0)=0 and (@p1::date is null or @p1::date between DataInicial and DataFinal) order by SeriePorDefeito desc, Serie",
            TipoDoc, Data) ?? "";
    }

    public class BasBSMoradasAlternativas
    {
        readonly Bd bd;
        internal BasBSMoradasAlternativas(Bd bd) { this.bd = bd; }
        public dynamic DaValorAtributo(string TipoEntidade, string Entidade, string MoradaAlternativa, string Campo) =>
            bd.Atributo("MoradasAlternativas", Campo, "TipoEntidade=@p0 and Entidade=@p1 and MoradaAlternativa=@p2", TipoEntidade, Entidade, MoradaAlternativa);
    }
}
