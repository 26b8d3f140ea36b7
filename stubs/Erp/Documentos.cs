// Stand-in for the ERP host (not the real product): documents of sales (VndBE100/IVndBS100), purchases
// (CmpBE100/ICmpBS100), internal documents (IntBE100/IIntBS100) and stock transfers (InvBE100/IInvBS100),
// kept in the PostgreSQL tables of schema.sql, and their plain PDF print (PDFsharp).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BasBE100;
using ErpBS100;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace ErpStandIn
{
    /// <summary>Header fields shared by the documents.</summary>
    public abstract class Documento
    {
        public string ID { get; set; }
        public string Tipodoc { get; set; }
        public string Serie { get; set; }
        public int NumDoc { get; set; }
        public string Filial { get; set; } = "000";
        public string TipoEntidade { get; set; }
        public string Entidade { get; set; }
        public string Nome { get; set; }
        public string Morada { get; set; }
        public string Morada2 { get; set; }
        public string Localidade { get; set; }
        public string CodigoPostal { get; set; }
        public string LocalidadeCodigoPostal { get; set; }
        public string Pais { get; set; }
        public string NumContribuinte { get; set; }
        public string Observacoes { get; set; }
        public double TotalMerc { get; set; }
        public double TotalIva { get; set; }
        public double TotalDocumento { get; set; }
        public BasBECargaDescarga CargaDescarga { get; set; } = new BasBECargaDescarga();
        internal abstract IEnumerable<Linha> TodasLinhas { get; }
    }

    /// <summary>Line fields shared by the documents. TipoLinha: 10 item, 30 carriage, 60 comment.</summary>
    public class Linha
    {
        public string Id { get; set; }
        public string TipoLinha { get; set; } = "10";
        public string Artigo { get; set; }
        public string Descricao { get; set; }
        public double Quantidade { get; set; }
        public string Unidade { get; set; }
        public double PrecUnit { get; set; }
        public double Desconto1 { get; set; }
        public string CodIva { get; set; }
        public double TaxaIva { get; set; }
        public double PrecoLiquido { get; set; }
        public string Armazem { get; set; }
        public string Localizacao { get; set; }
        public string Lote { get; set; }
    }

    /// <summary>The tables of one module: V sales, C purchases, N internal, S stock.</summary>
    internal sealed class Mod
    {
        public string Cod, Docs, Cab, Lin;
        public static readonly Mod V = new Mod { Cod = "V", Docs = "DocumentosVenda", Cab = "CabecDoc", Lin = "LinhasDoc" };
        public static readonly Mod C = new Mod { Cod = "C", Docs = "DocumentosCompra", Cab = "CabecCompras", Lin = "LinhasCompras" };
        public static readonly Mod N = new Mod { Cod = "N", Docs = "DocumentosInternos", Cab = "CabecInternos", Lin = "LinhasInternos" };
        public static readonly Mod S = new Mod { Cod = "S", Docs = "DocumentosStk", Cab = "CabecStk", Lin = "LinhasStk" };
    }

    internal static class Docs
    {
        static Dictionary<string, object> Entidade(Bd bd, string tipo, string entidade) => tipo == "F"
            ? bd.Linha("select Nome, Morada, Morada2, Localidade, CodigoPostal, LocalidadeCodigoPostal, Pais, NumContribuinte, CondPag, CondPag as CondicaoPagamento, ModoPag from Fornecedores where Fornecedor=@p0", entidade)
            : bd.Linha("select Nome, Fac_Mor as Morada, Fac_Mor2 as Morada2, Fac_Local as Localidade, Fac_Cp as CodigoPostal, Fac_Cploc as LocalidadeCodigoPostal, Pais, NumContrib as NumContribuinte, CondPag, CondPag as CondicaoPagamento, ModoPag from Clientes where Cliente=@p0", entidade);

        /// <summary>Fills the header from the entity (payment terms only where still empty) and the default series.</summary>
        public static void Preenche(ErpBS m, Mod md, Documento d)
        {
            var e = Entidade(m.Bd, d.TipoEntidade, d.Entidade) ?? throw new Exception($"A entidade '{d.TipoEntidade}' '{d.Entidade}' não existe.");
            foreach (var k in new[] { "CondPag", "CondicaoPagamento", "ModoPag" })
                if (d.GetType().GetProperty(k)?.GetValue(d) is string s && s != "") e.Remove(k);
            Bd.Preenche(d, e);
            if (string.IsNullOrEmpty(d.Serie) && !string.IsNullOrEmpty(d.Tipodoc)) d.Serie = m.Base.Series.DaSerieDefeito(md.Cod, d.Tipodoc, null);
        }

        /// <summary>A line of an item: description, VAT and, when no price is given, PVP1 of the base currency.</summary>
        public static T NovaLinha<T>(ErpBS m, string artigo, double qtd, ref string armazem, ref string localizacao, double preco, double desconto, bool ivaIncluido) where T : Linha, new()
        {
            var a = m.Bd.Linha("select a.Descricao, a.Iva, a.UnidadeBase, a.ArmazemSugestao, a.LocalizacaoSugestao, coalesce(i.Taxa,0) as Taxa, " +
                "(select PVP1 from ArtigoMoeda p where p.Artigo=a.Artigo and p.Moeda=@p1 limit 1) as PVP1 from Artigo a left join Iva i on i.Iva=a.Iva where a.Artigo=@p0",
                artigo, m.Contexto.MoedaBase) ?? throw new Exception($"O artigo '{artigo}' não existe.");
            if (string.IsNullOrEmpty(armazem)) armazem = Bd.Texto(a["ArmazemSugestao"]) ?? m.Parametro("ArmazemSugestao");
            if (string.IsNullOrEmpty(localizacao)) localizacao = Bd.Texto(a["LocalizacaoSugestao"]) ?? armazem;
            double taxa = Convert.ToDouble(a["Taxa"]);
            if (preco == 0 && a["PVP1"] is double pvp) preco = pvp;
            else if (ivaIncluido) preco /= 1 + taxa / 100;
            return new T { Artigo = artigo, Descricao = Bd.Texto(a["Descricao"]), Quantidade = qtd, Unidade = Bd.Texto(a["UnidadeBase"]), PrecUnit = preco,
                Desconto1 = desconto, CodIva = Bd.Texto(a["Iva"]), TaxaIva = taxa, Armazem = armazem, Localizacao = localizacao };
        }

        /// <summary>A comment line, or a carriage line of the value given (VAT of the Iva in parameter IvaPortes).</summary>
        public static T LinhaEspecial<T>(ErpBS m, bool comentario, double valor, string descricao) where T : Linha, new()
        {
            if (comentario) return new T { TipoLinha = "60", Descricao = descricao };
            string iva = m.Parametro("IvaPortes");
            return new T { TipoLinha = "30", Descricao = descricao, Quantidade = 1, PrecUnit = valor, CodIva = iva,
                TaxaIva = Convert.ToDouble(m.Bd.Valor("select Taxa from Iva where Iva=@p0", iva) ?? 0.0) };
        }

        public static void Totais(Documento d)
        {
            d.TotalMerc = d.TotalIva = 0;
            foreach (var l in d.TodasLinhas.Where(l => l.TipoLinha != "60"))
            {
                l.PrecoLiquido = l.Quantidade * l.PrecUnit * (1 - l.Desconto1 / 100);
                d.TotalMerc += l.PrecoLiquido;
                d.TotalIva += l.PrecoLiquido * l.TaxaIva / 100;
            }
            d.TotalMerc = Math.Round(d.TotalMerc, 2);
            d.TotalIva = Math.Round(d.TotalIva, 2);
            d.TotalDocumento = d.TotalMerc + d.TotalIva;
        }

        /// <summary>Validates and writes header and lines; a new document gets its ID and NumDoc = last of its type and series + 1.</summary>
        public static void Grava(ErpBS m, Mod md, Documento d, Func<List<Dictionary<string, object>>> campos, ref string avisos)
        {
            var bd = m.Bd;
            if (bd.Valor($"select 1 from {md.Docs} where Documento=@p0", d.Tipodoc) == null) throw new Exception($"O documento '{d.Tipodoc}' não existe.");
            if (string.IsNullOrEmpty(d.Serie)) d.Serie = m.Base.Series.DaSerieDefeito(md.Cod, d.Tipodoc, null);
            if (!m.Base.Series.Existe(md.Cod, d.Tipodoc, d.Serie)) throw new Exception($"A série '{d.Serie}' do documento '{d.Tipodoc}' não existe.");
            if (Entidade(bd, d.TipoEntidade, d.Entidade) == null) throw new Exception($"A entidade '{d.TipoEntidade}' '{d.Entidade}' não existe.");
            Totais(d);
            var linhas = campos();
            if (linhas.Count == 0) throw new Exception("O documento não tem linhas.");
            bd.Transacao(() =>
            {
                bool novo = string.IsNullOrEmpty(d.ID) || bd.Valor($"select 1 from {md.Cab} where ID=@p0", d.ID) == null;
                if (novo)
                {
                    d.ID = string.IsNullOrEmpty(d.ID) ? Guid.NewGuid().ToString() : d.ID;
                    d.NumDoc = Convert.ToInt32(bd.Valor($"select coalesce(max(NumDoc),0)+1 from {md.Cab} where TipoDoc=@p0 and Serie=@p1", d.Tipodoc, d.Serie));
                }
                var cab = Bd.Campos(d);
                foreach (var kv in Bd.Campos(d.CargaDescarga)) cab[kv.Key] = kv.Value;
                if (novo) bd.Insere(md.Cab, cab);
                else
                {
                    bd.Actualiza(md.Cab, cab, new Dictionary<string, object> { ["ID"] = d.ID });
                    bd.Executa($"delete from {md.Lin} where IdCabec=@p0", d.ID);
                }
                for (int i = 0; i < linhas.Count; i++)
                {
                    linhas[i]["IdCabec"] = d.ID;
                    linhas[i]["NumLinha"] = i + 1;
                    bd.Insere(md.Lin, linhas[i]);
                }
            });
            avisos = "";
        }

        public static List<Dictionary<string, object>> Campos(IEnumerable<Linha> l) => l.Select(x => Bd.Campos(x)).ToList();

        /// <summary>Reads a document and its lines by ID.</summary>
        public static T Le<T, TL>(ErpBS m, Mod md, string id, Func<T, List<TL>> linhas) where T : Documento, new() where TL : Linha, new()
        {
            var c = m.Bd.Linha($"select * from {md.Cab} where ID=@p0", id) ?? throw new Exception($"O documento com o ID '{id}' não existe.");
            var d = Bd.Preenche(new T(), c);
            linhas(d).AddRange(m.Bd.Linhas($"select * from {md.Lin} where IdCabec=@p0 order by NumLinha", id).Select(r => Bd.Preenche(new TL(), r)));
            return d;
        }

        /// <summary>Writes a plain PDF of the saved document at Destino; false when the document does not exist.</summary>
        public static bool Imprime(ErpBS m, Mod md, string tipodoc, string serie, int numdoc, string filial, string destino)
        {
            var c = m.Bd.Linha($"select * from {md.Cab} where TipoDoc=@p0 and Serie=@p1 and NumDoc=@p2 and coalesce(Filial,'000')=coalesce(@p3,'000')",
                tipodoc, serie, numdoc, filial);
            if (c == null) return false;
            string V(IDictionary<string, object> r, string k) => r.TryGetValue(k, out var v) ? (v is double x ? x.ToString("0.00", CultureInfo.InvariantCulture) : v is DateTime t ? t.ToString("yyyy-MM-dd") : Bd.Texto(v)) : null;
            var txt = new List<string>
            {
                $"{tipodoc} {serie}/{numdoc}", $"Data: {V(c, "DataDoc") ?? V(c, "Data")}",
                $"Entidade: {V(c, "TipoEntidade")} {V(c, "Entidade")} - {V(c, "Nome")}",
                $"{V(c, "Morada")} {V(c, "CodigoPostal")} {V(c, "LocalidadeCodigoPostal")}", $"Observações: {V(c, "Observacoes")}", "",
                "Artigo | Descrição | Quantidade | Preço | Total"
            };
            foreach (var l in m.Bd.Linhas($"select * from {md.Lin} where IdCabec=@p0 order by NumLinha", c["ID"]))
                txt.Add(V(l, "TipoLinha") == "60" ? V(l, "Descricao") : $"{V(l, "Artigo")} | {V(l, "Descricao")} | {V(l, "Quantidade")} | {V(l, "PrecUnit")} | {V(l, "PrecoLiquido")}");
            txt.AddRange(new[] { "", $"Total mercadoria: {V(c, "TotalMerc")}", $"Total IVA: {V(c, "TotalIva")}", $"Total: {V(c, "TotalDocumento")}" });
            Pdf(destino, txt);
            return true;
        }

        static void Pdf(string destino, List<string> txt)
        {
            if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new Fontes();
            var doc = new PdfDocument();
            var fonte = new XFont("Sans", 10);
            XGraphics g = null;
            double y = 1e9;
            foreach (var s in txt)
            {
                if (y > 800) { g?.Dispose(); g = XGraphics.FromPdfPage(doc.AddPage()); y = 50; }
                g.DrawString(s ?? "", fonte, XBrushes.Black, 40, y);
                y += 15;
            }
            g?.Dispose();
            doc.Save(destino);
        }

        // One TrueType font for every face: DejaVu Sans on Debian (fonts-dejavu-core), Arial on Windows.
        sealed class Fontes : IFontResolver
        {
            static readonly string Ficheiro = new[] { "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf",
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "arial.ttf") }.FirstOrDefault(File.Exists);
            public FontResolverInfo ResolveTypeface(string familia, bool negrito, bool italico) => new FontResolverInfo("Sans");
            public byte[] GetFont(string face) => File.ReadAllBytes(Ficheiro ?? throw new FileNotFoundException("Não há fonte TrueType para o PDF."));
        }
    }
}

namespace VndBE100
{
    public class VndBELinhaDocumentoVenda : ErpStandIn.Linha { }

    public class VndBEDocumentoVenda : ErpStandIn.Documento
    {
        public DateTime DataDoc { get; set; }
        public string CondPag { get; set; }
        public string ModoPag { get; set; }
        public string NomeFac { get; set; }
        public string MoradaFac { get; set; }
        public string LocalidadeFac { get; set; }
        public string CodigoPostalFac { get; set; }
        public string LocalidadeCodigoPostalFac { get; set; }
        public string PaisFac { get; set; }
        public string NumContribuinteFac { get; set; }
        public ErpStandIn.Linhas<VndBELinhaDocumentoVenda> Linhas { get; set; } = new ErpStandIn.Linhas<VndBELinhaDocumentoVenda>();
        internal override IEnumerable<ErpStandIn.Linha> TodasLinhas => Linhas;
    }
}

namespace IVndBS100
{
    using ErpStandIn;
    using VndBE100;

    public class VndBSVendas
    {
        internal VndBSVendas(ErpBS m) { Documentos = new VndBSDocumentos(m); Params = new VndBSParams(m); }
        public VndBSDocumentos Documentos { get; }
        public VndBSParams Params { get; }
    }

    public class VndBSParams
    {
        readonly ErpBS m;
        internal VndBSParams(ErpBS m) { this.m = m; }
        /// <summary>The walk-in customer (parameter ClienteVD).</summary>
        public string ClienteVD => m.Parametro("ClienteVD");
    }

    public class VndBSDocumentos
    {
        readonly ErpBS m;
        internal VndBSDocumentos(ErpBS m) { this.m = m; }

        public void PreencheDadosRelacionados(VndBEDocumentoVenda Documento)
        {
            Docs.Preenche(m, Mod.V, Documento);
            var d = Documento;
            d.NomeFac = d.Nome; d.MoradaFac = d.Morada; d.LocalidadeFac = d.Localidade; d.CodigoPostalFac = d.CodigoPostal;
            d.LocalidadeCodigoPostalFac = d.LocalidadeCodigoPostal; d.PaisFac = d.Pais; d.NumContribuinteFac = d.NumContribuinte;
            if (d.DataDoc == default) d.DataDoc = DateTime.Today;
        }

        public void AdicionaLinha(VndBEDocumentoVenda Documento, string Artigo, ref double Quantidade, ref string Armazem, ref string Localizacao,
            double PrecoUnitario = 0, double Desconto = 0, string Lote = "", double Aux1 = 0, double Aux2 = 0, double Aux3 = 0,
            double DescEntidade = 0, double DescFinanceiro = 0, int CasasPreco = 2, int CasasIva = 2, bool Associados = false, bool PrecoIvaIncluido = false)
        {
            var l = Docs.NovaLinha<VndBELinhaDocumentoVenda>(m, Artigo, Quantidade, ref Armazem, ref Localizacao, PrecoUnitario, Desconto, PrecoIvaIncluido);
            l.Lote = Lote;
            Documento.Linhas.Add(l);
        }

        public void AdicionaLinhaEspecial(VndBEDocumentoVenda Documento, BasBETiposGcp.vdTipoLinhaEspecial Tipo, double Valor, string Descricao) =>
            Documento.Linhas.Add(Docs.LinhaEspecial<VndBELinhaDocumentoVenda>(m, Tipo == BasBETiposGcp.vdTipoLinhaEspecial.vdLinhaEspecialComentario, Valor, Descricao));

        public void CalculaValoresTotais(VndBEDocumentoVenda Documento) => Docs.Totais(Documento);

        public void Actualiza(VndBEDocumentoVenda Documento, ref string Avisos) => Docs.Grava(m, Mod.V, Documento, () => Docs.Campos(Documento.Linhas), ref Avisos);

        public void AnulaDocumentoID(string ID)
        {
            if (m.Bd.Executa("update CabecDoc set Anulado=1 where ID=@p0", ID) == 0) throw new Exception($"O documento com o ID '{ID}' não existe.");
        }

        /// <summary>
        /// NumVias, Relatorio, PreVisualiza and Opcao are ignored in this stub. Each call writes a
        /// single plain text PDF at Destino, with no preview. The host instead prints with the
        /// report layout and the number of copies it is given.
        /// </summary>
        public bool ImprimeDocumento(string Tipodoc, string Serie, int NumDoc, string Filial, int NumVias, string Relatorio, bool PreVisualiza, string Destino, int Opcao = 0) =>
            Docs.Imprime(m, Mod.V, Tipodoc, Serie, NumDoc, Filial, Destino);
    }
}

namespace CmpBE100
{
    public class CmpBELinhaDocumentoCompra : ErpStandIn.Linha
    {
        public string IdLinhaOrigem { get; set; }
    }

    public class CmpBEDocumentoCompra : ErpStandIn.Documento
    {
        public DateTime DataDoc { get; set; }
        public DateTime DataIntroducao { get; set; }
        public string NumDocExterno { get; set; }
        public string IdDocOrigem { get; set; }
        public string CondPag { get; set; }
        public ErpStandIn.Linhas<CmpBELinhaDocumentoCompra> Linhas { get; set; } = new ErpStandIn.Linhas<CmpBELinhaDocumentoCompra>();
        internal override IEnumerable<ErpStandIn.Linha> TodasLinhas => Linhas;
    }
}

namespace ICmpBS100
{
    using CmpBE100;
    using ErpStandIn;

    public class CmpBSCompras
    {
        internal CmpBSCompras(ErpBS m) { Documentos = new CmpBSDocumentos(m); TabCompras = new CmpBSTabCompras(m.Bd); }
        public CmpBSDocumentos Documentos { get; }
        public CmpBSTabCompras TabCompras { get; }
    }

    /// <summary>The purchase document types (table DocumentosCompra).</summary>
    public class CmpBSTabCompras
    {
        readonly Bd bd;
        internal CmpBSTabCompras(Bd bd) { this.bd = bd; }
        public dynamic DaValorAtributo(string Documento, string Campo) => bd.Atributo("DocumentosCompra", Campo, "Documento=@p0", Documento);
    }

    public class CmpBSDocumentos
    {
        readonly ErpBS m;
        internal CmpBSDocumentos(ErpBS m) { this.m = m; }

        public void PreencheDadosRelacionados(CmpBEDocumentoCompra Documento)
        {
            Docs.Preenche(m, Mod.C, Documento);
            if (Documento.DataDoc == default) Documento.DataDoc = DateTime.Today;
            if (Documento.DataIntroducao == default) Documento.DataIntroducao = Documento.DataDoc;
        }

        public void AdicionaLinha(CmpBEDocumentoCompra Documento, string Artigo, ref double Quantidade, ref string Armazem, ref string Localizacao,
            double PrecoUnitario = 0, double Aux = 0, string Lote = "")
        {
            var l = Docs.NovaLinha<CmpBELinhaDocumentoCompra>(m, Artigo, Quantidade, ref Armazem, ref Localizacao, PrecoUnitario, 0, false);
            l.Lote = Lote;
            Documento.Linhas.Add(l);
        }

        /// <summary>
        /// The Tipo and Valor arguments are ignored in this stub, so every special line added to a
        /// purchase becomes a comment line (TipoLinha 60). The host uses the type to choose the
        /// kind of line, as the sales method here does when it builds a carriage line.
        /// </summary>
        public void AdicionaLinhaEspecial(CmpBEDocumentoCompra Documento, BasBETiposGcp.compTipoLinhaEspecial Tipo, double Valor, string Descricao) =>
            Documento.Linhas.Add(Docs.LinhaEspecial<CmpBELinhaDocumentoCompra>(m, true, Valor, Descricao));

        /// <summary>Copies line NumLinha of the purchase document TipoDoc Serie/NumDoc with the quantity given.</summary>
        public void AdicionaLinhaTransformada(CmpBEDocumentoCompra Documento, string TipoDocOrigem, int NumDocOrigem, int NumLinhaOrigem, ref string Filial, ref string Serie, double Quantidade)
        {
            var l = m.Bd.Linha("select l.* from LinhasCompras l join CabecCompras c on c.ID=l.IdCabec where c.TipoDoc=@p0 and c.Serie=@p1 and c.NumDoc=@p2 and coalesce(c.Filial,'000')=coalesce(@p3,'000') and l.NumLinha=@p4",
                TipoDocOrigem, Serie, NumDocOrigem, Filial, NumLinhaOrigem) ?? throw new Exception($"A linha {NumLinhaOrigem} do documento {TipoDocOrigem} {Serie}/{NumDocOrigem} não existe.");
            var nova = Bd.Preenche(new CmpBELinhaDocumentoCompra(), l);
            nova.IdLinhaOrigem = nova.Id;
            nova.Id = null;
            nova.Quantidade = Quantidade;
            Documento.Linhas.Add(nova);
        }

        public void Actualiza(CmpBEDocumentoCompra Documento, ref string Avisos) => Docs.Grava(m, Mod.C, Documento, () => Docs.Campos(Documento.Linhas), ref Avisos);

        public CmpBEDocumentoCompra EditaID(string ID) => Docs.Le<CmpBEDocumentoCompra, CmpBELinhaDocumentoCompra>(m, Mod.C, ID, d => d.Linhas);

        /// <summary>
        /// As in sales, NumVias, Relatorio and PreVisualiza are ignored, and the output is a plain
        /// PDF at Destino.
        /// </summary>
        public bool ImprimeDocumento(string Tipodoc, string Serie, int NumDoc, string Filial, int NumVias, string Relatorio, bool PreVisualiza, string Destino) =>
            Docs.Imprime(m, Mod.C, Tipodoc, Serie, NumDoc, Filial, Destino);
    }
}

namespace IntBE100
{
    public class IntBELinhaDocumentoInterno : ErpStandIn.Linha
    {
        public string ContaCBL { get; set; }
        public string FuncionalCBL { get; set; }
        public DateTime Data { get; set; }
    }

    public class IntBEDocumentoInterno : ErpStandIn.Documento
    {
        public DateTime Data { get; set; }
        public DateTime DataVencimento { get; set; }
        public string CondicaoPagamento { get; set; }
        public string Referencia { get; set; }
        public ErpStandIn.Linhas<IntBELinhaDocumentoInterno> Linhas { get; set; } = new ErpStandIn.Linhas<IntBELinhaDocumentoInterno>();
        internal override IEnumerable<ErpStandIn.Linha> TodasLinhas => Linhas;
    }
}

namespace IIntBS100
{
    using ErpStandIn;
    using IntBE100;

    public class IntBSInternos
    {
        internal IntBSInternos(ErpBS m) { Documentos = new IntBSDocumentos(m); }
        public IntBSDocumentos Documentos { get; }
    }

    public class IntBSDocumentos
    {
        readonly ErpBS m;
        internal IntBSDocumentos(ErpBS m) { this.m = m; }

        public void PreencheDadosRelacionados(IntBEDocumentoInterno Documento)
        {
            Docs.Preenche(m, Mod.N, Documento);
            if (Documento.Data == default) Documento.Data = DateTime.Today;
            if (Documento.DataVencimento == default) Documento.DataVencimento = Documento.Data;
        }

        public void AdicionaLinha(IntBEDocumentoInterno Documento, string Artigo, string Armazem, string Localizacao, string Lote, double PrecoUnitario,
            double Desconto, double Quantidade, double Aux1 = 0, double Aux2 = 0, double Aux3 = 0)
        {
            var l = Docs.NovaLinha<IntBELinhaDocumentoInterno>(m, Artigo, Quantidade, ref Armazem, ref Localizacao, PrecoUnitario, Desconto, false);
            l.Lote = Lote;
            l.Data = Documento.Data;
            Documento.Linhas.Add(l);
        }

        public void Actualiza(IntBEDocumentoInterno Documento, ref string Avisos) => Docs.Grava(m, Mod.N, Documento, () => Docs.Campos(Documento.Linhas), ref Avisos);

        /// <summary>
        /// As in sales, NumVias, Relatorio and PreVisualiza are ignored, and the output is a plain
        /// PDF at Destino.
        /// </summary>
        public bool ImprimeDocumento(string Tipodoc, string Serie, int NumDoc, string Filial, int NumVias, string Relatorio, bool PreVisualiza, string Destino) =>
            Docs.Imprime(m, Mod.N, Tipodoc, Serie, NumDoc, Filial, Destino);

        /// <summary>Stand-in of the communication to the tax authority: checks the document exists and reports no error.</summary>
        public void ATComunicaDocumento(string Filial, string Tipodoc, string Serie, int NumDoc, string Modulo, ref string Erros)
        {
            var md = Modulo == "V" ? Mod.V : Modulo == "C" ? Mod.C : Modulo == "N" ? Mod.N : Mod.S;
            Erros = m.Bd.Valor($"select 1 from {md.Cab} where TipoDoc=@p0 and Serie=@p1 and NumDoc=@p2", Tipodoc, Serie, NumDoc) == null
                ? $"O documento {Tipodoc} {Serie}/{NumDoc} não existe." : "";
        }
    }
}

namespace InvBE100
{
    public class InvBELinhaDestinoTransf
    {
        public string Armazem { get; set; }
        public string Localizacao { get; set; }
        public double Quantidade { get; set; }
    }

    public class InvBELinhaOrigemTransf : ErpStandIn.Linha
    {
        public string EstadoStock { get; set; }
        public ErpStandIn.Linhas<InvBELinhaDestinoTransf> LinhasDestino { get; set; } = new ErpStandIn.Linhas<InvBELinhaDestinoTransf>();
    }

    public class InvBEDocumentoTransf : ErpStandIn.Documento
    {
        public DateTime Data { get; set; }
        public ErpStandIn.Linhas<InvBELinhaOrigemTransf> LinhasOrigem { get; set; } = new ErpStandIn.Linhas<InvBELinhaOrigemTransf>();
        internal override IEnumerable<ErpStandIn.Linha> TodasLinhas => LinhasOrigem;
    }
}

namespace IInvBS100
{
    using ErpStandIn;
    using InvBE100;
    using VndBE100;

    public class InvBSInventario
    {
        internal InvBSInventario(ErpBS m) { Armazens = new InvBSArmazens(m.Bd); Transferencias = new InvBSTransferencias(m); Params = new InvBSParams(m); }
        public InvBSArmazens Armazens { get; }
        public InvBSTransferencias Transferencias { get; }
        public InvBSParams Params { get; }
    }

    public class InvBSParams
    {
        readonly ErpBS m;
        internal InvBSParams(ErpBS m) { this.m = m; }
        /// <summary>The default warehouse (parameter ArmazemSugestao).</summary>
        public string ArmazemSugestao => m.Parametro("ArmazemSugestao");
    }

    public class InvBSArmazens
    {
        readonly Bd bd;
        internal InvBSArmazens(Bd bd) { this.bd = bd; }
        public InvBEArmazem Edita(string Armazem) => IBasBS100.BasBSBase.Le<InvBEArmazem>(bd, "O armazém",
            "select *, Cp as CodigoPostal, CpLocalidade as LocalidadeCodigoPostal from Armazens where Armazem=@p0", Armazem);
    }

    public class InvBSTransferencias
    {
        readonly ErpBS m;
        internal InvBSTransferencias(ErpBS m) { this.m = m; }

        public void PreencheDadosRelacionados(InvBEDocumentoTransf Documento)
        {
            Docs.Preenche(m, Mod.S, Documento);
            if (Documento.Data == default) Documento.Data = DateTime.Today;
        }

        /// <summary>An origin line with one destination line of the same quantity (its warehouse set by the caller).</summary>
        public void AdicionaLinhaOrigem(InvBEDocumentoTransf Documento, string Artigo, string Armazem, string Localizacao, string EstadoStock, double Quantidade, string Lote)
        {
            var l = Docs.NovaLinha<InvBELinhaOrigemTransf>(m, Artigo, Quantidade, ref Armazem, ref Localizacao, 0, 0, false);
            l.EstadoStock = EstadoStock;
            l.Lote = Lote;
            l.LinhasDestino.Add(new InvBELinhaDestinoTransf { Quantidade = Quantidade });
            Documento.LinhasOrigem.Add(l);
        }

        public void Actualiza(InvBEDocumentoTransf Documento, ref string Avisos) => Docs.Grava(m, Mod.S, Documento, () => Documento.LinhasOrigem.SelectMany(o => o.LinhasDestino.Select(d =>
        {
            var r = Bd.Campos(o);
            r["ArmazemDestino"] = d.Armazem; r["LocalizacaoDestino"] = d.Localizacao; r["Quantidade"] = d.Quantidade;
            return r;
        })).ToList(), ref Avisos);

        /// <summary>The goods-circulation sales document of a saved transfer: document type given, else the first of
        /// DocumentosVenda with TipoDocumento 3; same entity; one line per destination line. Not saved here.</summary>
        public VndBEDocumentoVenda GeraDocumentoBensCirculacao(InvBEDocumentoTransf Documento, string TipoDoc, int Opcao)
        {
            string td = !string.IsNullOrEmpty(TipoDoc) ? TipoDoc
                : (string)m.Bd.Valor("select Documento from DocumentosVenda where TipoDocumento=3 order by Documento") ?? throw new Exception("Não existe documento de transporte.");
            var v = new VndBEDocumentoVenda { Tipodoc = td, TipoEntidade = Documento.TipoEntidade, Entidade = Documento.Entidade, DataDoc = Documento.Data,
                Serie = m.Base.Series.DaSerieDefeito("V", td, Documento.Data), Observacoes = $"{Documento.Tipodoc} {Documento.Serie}/{Documento.NumDoc}" };
            m.Vendas.Documentos.PreencheDadosRelacionados(v);
            foreach (var o in Documento.LinhasOrigem)
                foreach (var d in o.LinhasDestino)
                {
                    double q = d.Quantidade;
                    string a = o.Armazem, l = o.Localizacao;
                    m.Vendas.Documentos.AdicionaLinha(v, o.Artigo, ref q, ref a, ref l);
                }
            return v;
        }

        public void ActualizaDocumentoBensCirculacao(VndBEDocumentoVenda Documento, ref string Erros) => m.Vendas.Documentos.Actualiza(Documento, ref Erros);
    }
}
