/*
 * Exercises the intranet window, FrmIntegrateIntranet, end to end. Each test builds a fresh ERP
 * base from DadosERP plus extra SQL, writes XML feeds into the data folder, picks documents in the
 * combo boxes and clicks a button. It then checks ERP tables, the register text box, mails and ICP
 * requests saved by the local services, files in the FTP folder and the marks the feed service
 * records. The constructor switches the culture to pt-PT, and Dispose restores it and closes the
 * window. T, a six-character tag made per test instance, is built into feed ids so Marcas returns
 * only this test's marks.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using ErpBS100;
using StdPlatBS100;
using Xunit;

namespace Drarotro.Wordpress.Extensibility.Tests
{
    // A janela da intranet (FrmIntegrateIntranet) contra os substitutos de stubs/intranet, que tests/run.sh arranca:
    // feeds e marcas :8480, SMTP :2525, ICP :8443 e FTP :21, com os dados na pasta INTRANET_DADOS.
    public class JanelaIntranetTests : IDisposable
    {
        /// <summary>
        /// Used when INTRANET_DADOS is not set.
        /// </summary>
        static readonly string Dados = Environment.GetEnvironmentVariable("INTRANET_DADOS") ?? "/tmp/intranet";
        // O substituto lembra as marcas enquanto corre: cada teste usa ids novos nos feeds.
        readonly string T = Guid.NewGuid().ToString("N").Substring(0, 6);
        /// <summary>
        /// Field initialisers run before the constructor body, so this holds the culture in effect
        /// before the switch to pt-PT, and Dispose puts it back.
        /// </summary>
        readonly CultureInfo Cultura = Thread.CurrentThread.CurrentCulture;
        /// <summary>
        /// Set by Abre; Dispose closes it if a test opened one.
        /// </summary>
        FrmIntegrateIntranet Janela;

        /// <summary>
        /// Builds one INSERT that gives each listed type a default series A, valid from the first
        /// to the last day of the current year. For example, "FA,GT" becomes the array literal
        /// {FA,GT}, and unnest yields two rows; the tripled braces print literal braces.
        /// </summary>
        static string Series(string tabela, string docs) => $@"INSERT INTO {tabela} (TipoDoc,Serie,Descricao,DataInicial,DataFinal,SeriePorDefeito)
  SELECT unnest('{{{docs}}}'::text[]),'A','Série A',date_trunc('year',now()),date_trunc('year',now())+interval '1 year -1 day',1;";

        /// <summary>
        /// Reference data for every test: payment term, one VAT rate, warehouses ICP, ERM, 0 and
        /// 01, two articles, suppliers 20 and 1, clients, two alternate addresses of client 4 with
        /// e-mails, and the purchase, internal, stock and sales document types with their series.
        /// </summary>
        static readonly string DadosERP = @"
INSERT INTO CondPag VALUES ('1','Pronto pagamento');
INSERT INTO Iva VALUES ('23','Normal',23);
INSERT INTO Armazens VALUES ('ERM','Armazém central','Rua do Armazém 1','Lisboa','1000-001','Lisboa','PT'),
  ('ICP','Armazém ICP','Rua ICP 2','Lisboa','1000-002','Lisboa','PT'),('01','Loja 01','Rua da Loja 1','Porto','4000-001','Porto','PT'),
  ('0','Devoluções','Rua Zero 3','Porto','4000-003','Porto','PT');
INSERT INTO Artigo (Artigo,Descricao,Iva,UnidadeBase,CodBarras) VALUES ('A1','Ração gato','23','UN','5601'),('A2','Areia gato','23','UN','5602');
INSERT INTO Fornecedores (Fornecedor,Nome,Pais,CondPag) VALUES ('20','Cesman','PT','1'),('1','Orniex','PT','1');
INSERT INTO Clientes (Cliente,Nome,Pais,CondPag) VALUES ('4','Lojas','PT','1'),('FS','Consumidor final','PT','1'),('L01','Loja 01','PT','1');
INSERT INTO MoradasAlternativas VALUES ('C','4','01','Rua da Loja 1','Porto','4000-001','Porto','L01','loja01@mail.example'),
  ('C','4','0','Rua Zero 3','Porto','4000-003','Porto','L00','loja00@mail.example');
INSERT INTO DocumentosCompra VALUES ('VFA','Fatura fornecedor',4,'P','E',true),('VNC','Nota de crédito',4,'R','S',true),('ECF','Encomenda a fornecedor',2,'P','',false);
INSERT INTO DocumentosInternos VALUES ('ENI','Encomenda interna',1,'P','');
INSERT INTO DocumentosStk VALUES ('TRA','Transferência',3);
INSERT INTO DocumentosVenda VALUES ('FA','Fatura',4),('GT','Guia de transporte',3);
" + Series("SeriesCompras", "VFA,VNC,ECF") + Series("SeriesInternos", "ENI") + Series("SeriesStocks", "TRA") + Series("SeriesVendas", "FA,GT");

        // Os números dos feeds passam por "2,50" e Utils.FDbl: a cultura do utilizador é a portuguesa.
        public JanelaIntranetTests() => Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-PT");

        /// <summary>
        /// Runs after each test instance, so the culture never leaks into other test classes.
        /// </summary>
        public void Dispose()
        {
            Janela?.Close();
            Thread.CurrentThread.CurrentCulture = Cultura;
        }

        /// <summary>
        /// Prepares each test: releases files from earlier mails, deletes old Encomenda_*.pdf
        /// copies, copies the settings, builds a new database with any extra SQL, and opens the
        /// window on the feed service.
        /// </summary>
        FrmIntegrateIntranet Abre(string dados = "")
        {
            // O Mono não fecha os anexos ao libertar um MailMessage: ficam abertos até à recolha. E o programa
            // copia os PDF para "Encomenda_*.pdf" na pasta temporária sem os substituir.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // The delete runs after the finalizers so that attachment handles released by the
            // collection no longer hold these files.
            foreach (var f in Directory.GetFiles(Path.GetTempPath(), "Encomenda_*.pdf")) File.Delete(f);
            // Settings are copied before the window exists, so the window reads the test
            // endpoints.
            Definicoes();
            ErpBS Motor = Apoio.NovaBaseDados(DadosERP + dados);
            Janela = new FrmIntegrateIntranet("http://127.0.0.1:8480/melribex", "LOJAS", Motor, new StdBSInterfPub(Motor));
            Janela.Show();
            return Janela;
        }

        // O xunit dá ao domínio dos testes o .config dos testes (tests/App.config), mas o Mono lê as definições de aplicação
        // do .config do assembly de entrada, que ali não há: passam daquele .config para as do plug-in.
        static void Definicoes()
        {
            // Each setting's XML text is converted to the property's own type with invariant
            // culture, so a numeric setting such as the SMTP port is read the same way under
            // pt-PT.
            var Seccao = (ClientSettingsSection)ConfigurationManager.GetSection("applicationSettings/Drarotro.Wordpress.Extensibility.Properties.Settings");
            foreach (SettingElement e in Seccao.Settings)
                Properties.Settings.Default[e.Name] = Convert.ChangeType(e.Value.ValueXml.InnerText, Properties.Settings.Default.Properties[e.Name].PropertyType, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Combo items expose their code in a public field named Value, read by reflection; their
        /// ToString is the label, description and code.
        /// </summary>
        static string Valor(object item) => (string)item.GetType().GetField("Value").GetValue(item);
        string[] Valores(string lista) => Apoio.Campo<ComboBox>(Janela, lista).Items.Cast<object>().Select(Valor).ToArray();
        void Escolhe(string lista, string valor)
        {
            var c = Apoio.Campo<ComboBox>(Janela, lista);
            // Single throws if no item, or more than one, has the value, so a wrong code fails the
            // test at once.
            c.SelectedItem = c.Items.Cast<object>().Single(i => Valor(i) == valor);
        }
        string Registo => Apoio.Campo<TextBox>(Janela, "TxtLog").Text;

        /// <summary>
        /// Joins each row with "|" using invariant culture, so 2.5 prints as "2.5" and booleans as
        /// "True" despite the pt-PT thread culture.
        /// </summary>
        static string[] Tabela(string sql) =>
            Apoio.Linhas(sql).Select(l => string.Join("|", l.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)))).ToArray();

        // Um feed como o substituto o serve: um elemento por valor, pela ordem que o programa lê, e as linhas no fim.
        static string V(string campos) => string.Concat(campos.Split('|').Select(v => "<v>" + Uri.EscapeDataString(v) + "</v>"));
        /// <summary>
        /// Builds one document: header values, then an &lt;l&gt; with one &lt;i&gt; per line. For
        /// example, Doc("a|b","1|2") gives
        /// &lt;d&gt;&lt;v&gt;a&lt;/v&gt;&lt;v&gt;b&lt;/v&gt;&lt;l&gt;&lt;i&gt;&lt;v&gt;1&lt;/v&gt;&lt;v&gt;2&lt;/v&gt;&lt;/i&gt;&lt;/l&gt;&lt;/d&gt;,
        /// with each value escaped by Uri.EscapeDataString.
        /// </summary>
        static string Doc(string campos, params string[] linhas) => "<d>" + V(campos) + "<l>" + string.Concat(linhas.Select(l => "<i>" + V(l) + "</i>")) + "</l></d>";
        /// <summary>
        /// Overwrites the whole feed file, so each call replaces the documents of any earlier call.
        /// </summary>
        static void Feed(string nome, params string[] docs) => File.WriteAllText(Path.Combine(Dados, nome + ".xml"), "<r>" + string.Concat(docs) + "</r>");

        // As marcas de um feed com ids deste teste, "IDDOC=IDDOCERP".
        string[] Marcas(string feed) => Regex.Matches(new WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadString("http://127.0.0.1:8480/_marks"),
                "\"feed\": \"" + feed + "\", \"IDDOC\": \"([^\"]*)\", \"IDDOCERP\": (?:null|\"([^\"]*)\")")
            .Cast<Match>().Where(m => m.Groups[1].Value.Contains(T)).Select(m => m.Groups[1].Value + "=" + m.Groups[2].Value).ToArray();

        // Os ficheiros que um substituto guardou (mail/*.eml, icp/*.xml): os que havia antes e os novos.
        static string[] Ficheiros(string pasta) => Directory.GetFiles(Path.Combine(Dados, pasta)).OrderBy(f => f).ToArray();
        /// <summary>
        /// Returns the contents of files absent from the earlier snapshot, with folded header lines
        /// joined by a space so a header like Subject can be matched on one line.
        /// </summary>
        static string[] Novos(string pasta, string[] antes) =>
            Ficheiros(pasta).Except(antes).Select(f => Regex.Replace(File.ReadAllText(f), @"\r?\n[ \t]+", " ")).ToArray();
        /// <summary>
        /// Matches on local name so namespaces in the request do not matter, and joins every match
        /// with commas.
        /// </summary>
        static string Xml(string texto, string nome) => string.Join(",", XDocument.Parse(texto).Descendants().Where(e => e.Name.LocalName == nome).Select(e => e.Value));

        /// <summary>
        /// Returns the first five characters of the uploaded file, or "nenhum" when it is absent,
        /// so a missing upload fails the comparison with a readable value.
        /// </summary>
        static string Ftp(string ficheiro)
        {
            string f = Path.Combine(Dados, "ftp", ficheiro);
            return File.Exists(f) ? File.ReadAllText(f).Substring(0, 5) : "nenhum";
        }
        /// <summary>
        /// Clears earlier output so the later Ftp check proves the file was written in this run.
        /// </summary>
        static void ApagaFtp(params string[] ficheiros) { foreach (var f in ficheiros) File.Delete(Path.Combine(Dados, "ftp", f)); }

        /// <summary>
        /// Opening fills each document combo with an empty entry followed by the one type/series
        /// from DadosERP, fills the warehouses and suppliers, and shows that the copied settings
        /// point at the local services.
        /// </summary>
        [Fact]
        public void Abrir_PreencheAsListasDoERPEAsDefinicoesApontamParaOsSubstitutos()
        {
            Abre();
            Assert.Equal(new[] { "", "VFA/A" }, Valores("cmbDocFatura"));
            Assert.Equal("Fatura fornecedor - VFA/A", Apoio.Campo<ComboBox>(Janela, "cmbDocFatura").Items[1].ToString());
            Assert.Equal(new[] { "", "VNC/A" }, Valores("cmbDocCredito"));
            Assert.Equal(new[] { "", "ECF/A" }, Valores("cmbDocCompra"));
            Assert.Equal(new[] { "", "ENI/A" }, Valores("cmbDocInterno"));
            Assert.Equal(new[] { "", "TRA/A" }, Valores("cmbDocTransf"));
            Assert.Equal(new[] { "", "FA/A" }, Valores("cmbDocVenda"));
            Assert.Equal(new[] { "", "GT/A" }, Valores("cmbDocVendaGuia"));
            Assert.Equal(new[] { "", "ICP", "ERM", "0", "01" }, Valores("cmbArmazem"));
            // Os fornecedores das faturas são uma lista fixa no código.
            Assert.Equal(new[] { "", "20", "1", "100" }, Valores("cmbFornecedor"));
            // tests/App.config chega ao plug-in pelo .config do assembly dos testes.
            Assert.Equal("127.0.0.1:2525", Properties.Settings.Default.ServidorSMTP + ":" + Properties.Settings.Default.PortaSMTP);
            Assert.Equal("ftp://127.0.0.1", Properties.Settings.Default.FTPICP);
        }

        /// <summary>
        /// Three supplier invoices: an FT for supplier 20 with two lines, a credit note for
        /// supplier 1 at store 01, and an FT with an unknown article. The window refuses to run
        /// until both documents are chosen. Then it creates the invoice and the credit note, logs
        /// the unknown article and marks only the two created.
        /// </summary>
        [Fact]
        public void FaturasDeFornecedores_CriaOsDocumentosDeCompraEMarcaOsExportados()
        {
            Abre();
            Feed("suppliers",
                Doc($"F{T}1|20||FT|FT 2025/101|101|2025-03-10|ERM|ERM||GR 55|2025-03-10||501234567|Cesman||F{T}1|1",
                    "1|A1|5601|Ração|10|2.50|0|0|0|25.00|2.50", "2|A2|0000|Areia|5|4|0|0|0|20|4"),
                Doc($"F{T}2|1||NC|NC 7|7|2025-03-11|Loja 01|01||||||Orniex||F{T}2|1", "1|A1|5601|Ração|2|3|0|0|0|6|3"),
                Doc($"F{T}3|20||FT|FT 2025/300|300|2025-03-12|ERM|ERM||||||Cesman||F{T}3|1",
                    "1|A1|5601|Ração|1|2.50|0|0|0|2.50|2.50", "2|ZZ9|9999|Desconhecido|1|9|0|0|0|9|9"));

            Apoio.Responde("OK");
            Apoio.Clica(Janela, "BtnFornecedores");
            // With nothing chosen the warning appears and "OK" closes it.
            Assert.Contains("Deve seleccionar um documento de Fatura e de Nota de Crédito a ser gerado", Apoio.Mensagens);
            // A primeira linha de cada lista (" - Selecione - ") também não é um documento.
            Escolhe("cmbDocFatura", "");
            Escolhe("cmbDocCredito", "");
            int Avisos = Apoio.Mensagens.Count;
            Apoio.Responde("OK");
            Apoio.Clica(Janela, "BtnFornecedores");
            // Selecting the empty first entries still counts as no choice, and exactly one new
            // warning is shown.
            Assert.Equal("Deve seleccionar um documento de Fatura e de Nota de Crédito a ser gerado", Apoio.Mensagens.Skip(Avisos).Single());
            Assert.Empty(Marcas("suppliers"));

            Escolhe("cmbDocFatura", "VFA/A");
            Escolhe("cmbDocCredito", "VNC/A");
            Apoio.Clica(Janela, "BtnFornecedores");

            // The invoice's external number comes from the feed's transport-guide field, while the
            // credit note's comes from its document number.
            Assert.Equal(new[] { "VFA|A|1|20|GR 55", "VNC|A|1|1|NC 7" }, Tabela("SELECT TipoDoc,Serie,NumDoc,Entidade,NumDocExterno FROM CabecCompras ORDER BY TipoDoc"));
            // Each line takes its warehouse from its document: ERM for the invoice and 01 for the
            // credit note.
            Assert.Equal(new[] { "VFA|A1|10|2.5|ERM", "VFA|A2|5|4|ERM", "VNC|A1|2|3|01" },
                Tabela("SELECT c.TipoDoc,Artigo,Quantidade,PrecUnit,Armazem FROM LinhasCompras l JOIN CabecCompras c ON c.ID=l.IdCabec ORDER BY c.TipoDoc,NumLinha"));
            // The marks carry an empty IDDOCERP; the third invoice, with the unknown article, gets
            // no mark.
            Assert.Equal(new[] { $"F{T}1=", $"F{T}2=" }, Marcas("suppliers"));
            Assert.Contains("Artigo não encontrado - Referência: 'ZZ9' - EAN: '9999'", Registo);
        }

        /// <summary>
        /// Three store orders exercise the flag pairs in the comments below: an internal document,
        /// a transfer from ICP with a transport guide, an FTP PDF and an ICP request, and a
        /// supplier order. Each sends one mail with its PDF and gets a mark.
        /// </summary>
        [Fact]
        public void EncomendasDasLojas_DocumentoInternoTransferenciaParaOICPEEncomendaAoFornecedor()
        {
            Abre();
            Feed("orders",
                Doc($"E{T}1|01|2025-03-12|ENC L01/1||1|0|0||0", "A1|2|", "A2|1.5|"),
                Doc($"E{T}2|01|2025-03-12|ENC L01/2||2|1|0||0", "A1|3|0"),
                Doc($"E{T}3|01|2025-03-12|ENC L01/3|20|3|0|1|fornecedor@cesman.example|1", "A2|4|4"));
            // Removes the PDF an earlier run left, so the later Ftp check proves this run uploaded
            // it.
            ApagaFtp("icp/GT/GT_A_1.pdf");
            // Snapshots taken before the click, so Novos returns only what this click produced.
            string[] Emails = Ficheiros("mail"), Pedidos = Ficheiros("icp");
            Escolhe("cmbDocInterno", "ENI/A");
            Escolhe("cmbDocTransf", "TRA/A");
            Escolhe("cmbDocCompra", "ECF/A");
            Apoio.Clica(Janela, "BtnEncomendas");

            // 0/0: documento interno para a loja (cliente L + armazém).
            Assert.Equal(new[] { $"ENI|A|1|L01|Enc. Intranet - E{T}1" }, Tabela("SELECT TipoDoc,Serie,NumDoc,Entidade,Referencia FROM CabecInternos"));
            Assert.Equal(new[] { "A1|2|01", "A2|1.5|01" }, Tabela("SELECT Artigo,Quantidade,Armazem FROM LinhasInternos ORDER BY NumLinha"));
            // 1/0: transferência do ICP, guia de transporte com a morada da loja, PDF no FTP do ICP e pedido ao ICP.
            Assert.Equal(new[] { "TRA|A|1|A1|3|ICP|0" }, Tabela("SELECT TipoDoc,Serie,NumDoc,Artigo,Quantidade,Armazem,ArmazemDestino FROM CabecStk c JOIN LinhasStk l ON l.IdCabec=c.ID"));
            Assert.Equal(new[] { "GT|A|1|4|Rua Zero 3|A1|3" }, Tabela("SELECT TipoDoc,Serie,NumDoc,Entidade,MoradaEntrega,Artigo,Quantidade FROM CabecDoc c JOIN LinhasDoc l ON l.IdCabec=c.ID"));
            Assert.Equal("%PDF-", Ftp("icp/GT/GT_A_1.pdf"));
            string Pedido = Novos("icp", Pedidos).Single();
            // The request is read by element name: delivery code, street, postcode, article and
            // quantity.
            Assert.Equal("GT_A_1|Rua Zero 3|4000-003|A1|3", string.Join("|", new[] { "CodEntrega", "DireccionEntrega", "CodigoPostal", "Referencia", "Cantidad" }.Select(n => Xml(Pedido, n))));
            Assert.DoesNotContain("Erro ao Criar Pedido", Registo);
            // 0/1: encomenda ao fornecedor, com a morada de entrega da loja.
            Assert.Equal(new[] { $"ECF|A|1|20|Enc. Intranet Cliente - E{T}3" }, Tabela("SELECT TipoDoc,Serie,NumDoc,Entidade,NumDocExterno FROM CabecCompras"));
            Assert.Equal(new[] { "A2|4|Areia gato", "|0|Morada de Entrega", "|0|Loja - L01", "|0|Rua da Loja 1", "|0|4000-001 - Porto" },
                Tabela("SELECT Artigo,Quantidade,Descricao FROM LinhasCompras ORDER BY NumLinha"));
            // Um e-mail por encomenda, com o PDF do documento.
            string[] Novas = Novos("mail", Emails);
            // Exactly one mail per order, three in all.
            Assert.Equal(3, Novas.Length);
            Assert.Contains(Novas, e => e.Contains("X-RcptTo: loja01@mail.example") && e.Contains("filename=ENI_A_1.pdf"));
            Assert.Contains(Novas, e => e.Contains("loja00@mail.example") && e.Contains("Loja L00") && e.Contains("filename=GT_A_1.pdf"));
            Assert.Contains(Novas, e => e.Contains("X-RcptTo: fornecedor@cesman.example") && e.Contains("filename=Encomenda_ECF_A_1.pdf"));
            // The marks note the ERP document created, or the order's own id for the transfer.
            Assert.Equal(new[] { $"E{T}1= (ENI/A 1)", $"E{T}2= (E{T}2)", $"E{T}3= (ECF/A 1)" }, Marcas("orders"));
        }

        /// <summary>
        /// Two internet orders for the same customer become sales documents for FS, one FA and one
        /// GT. Their PDFs are uploaded by FTP and mailed, and the orders are marked with the
        /// document names.
        /// </summary>
        [Fact]
        public void EncomendasDaInternet_CriaAsVendasEnviaOPDFPorFTPEPorEmailEMarca()
        {
            Abre();
            const string Maria = "Maria Silva||Rua das Flores 10|1000-100|Lisboa|PT|Maria Silva||Rua das Flores 10|1000-100|Lisboa|PT|1|";
            Feed("internet",
                Doc($"W1|N{T}1|2025-03-13|{Maria}|4.92|501|internet|FA|ERM", "A1|1|12.30|0|0", "A2|2|3.69|0|0"),
                Doc($"W2|N{T}2|2025-03-13|{Maria}|0|502|home|GR|01", "A2|1|7.38|0|0"));
            ApagaFtp("site/FA_A_1.pdf", "site/GT_A_1.pdf");
            string[] Emails = Ficheiros("mail");
            Escolhe("cmbDocVenda", "FA/A");
            Escolhe("cmbDocVendaGuia", "GT/A");
            Apoio.Clica(Janela, "BtnEncomendasInternet");

            Assert.Equal(new[] { $"FA|A|1|FS|Maria Silva|Rua das Flores 10|Encomenda INTERNET - N{T}1", $"GT|A|1|FS|Maria Silva|Rua das Flores 10|Encomenda HOME - N{T}2" },
                Tabela("SELECT TipoDoc,Serie,NumDoc,Entidade,Nome,MoradaEntrega,Observacoes FROM CabecDoc ORDER BY TipoDoc"));
            // Os preços e os portes (4,92) da internet têm IVA (23%).
            Assert.Equal(new[] { "FA|10|A1|1|10|ERM", "FA|10|A2|2|3|ERM", "FA|30||1|4|", "GT|10|A2|1|6|ERM" },
                Tabela("SELECT TipoDoc,TipoLinha,Artigo,Quantidade,PrecUnit,Armazem FROM LinhasDoc l JOIN CabecDoc c ON c.ID=l.IdCabec WHERE TipoLinha<>'60' ORDER BY TipoDoc,NumLinha"));
            Assert.Equal("%PDF-", Ftp("site/FA_A_1.pdf"));
            Assert.Equal("%PDF-", Ftp("site/GT_A_1.pdf"));
            string[] Novas = Novos("mail", Emails);
            // Three mails: one per order, plus one to store 01 for the order delivered there.
            Assert.Equal(3, Novas.Length);
            Assert.Contains(Novas, e => e.Contains($"Subject: AlvoRa - Nova Encomenda de Internet com o numero N{T}1") && e.Contains("armazem@mail.example") && e.Contains("filename=FA_A_1.pdf"));
            Assert.Contains(Novas, e => e.Contains($"Subject: AlvoRa - Nova Encomenda de Internet com o numero N{T}2") && e.Contains("filename=GT_A_1.pdf"));
            Assert.Contains(Novas, e => e.Contains("X-RcptTo: loja01@mail.example") && e.Contains("filename=GT_A_1.pdf"));
            Assert.Equal(new[] { $"N{T}1=FA_A_1", $"N{T}2=GT_A_1" }, Marcas("internet"));
        }

        /// <summary>
        /// When the PDF cannot reach the site FTP, the invoice is cancelled, logged, and neither
        /// mailed nor marked.
        /// </summary>
        [Fact]
        public void EncomendasDaInternet_SemOPDFNoFTPAFaturaEAnuladaENaoEAnunciada()
        {
            Abre();
            Feed("internet", Doc($"W1|N{T}1|2025-03-13|Maria Silva||Rua das Flores 10|1000-100|Lisboa|PT|Maria Silva||Rua das Flores 10|1000-100|Lisboa|PT|1||4.92|501|internet|FA|ERM", "A1|1|12.30|0|0"));
            // The site FTP is pointed at an address where the test FTP does not listen, so the
            // upload fails.
            Properties.Settings.Default["FTPSite"] = "ftp://127.0.0.2";
            string[] Emails = Ficheiros("mail");
            Escolhe("cmbDocVenda", "FA/A");
            Apoio.Clica(Janela, "BtnEncomendasInternet");

            // Anulado<>0 is a boolean, printed as "True" by Tabela.
            Assert.Equal(new[] { "FA|1|True" }, Tabela("SELECT TipoDoc,NumDoc,Anulado<>0 FROM CabecDoc"));
            Assert.Contains("O documento FA_A_1 foi anulado", Registo);
            Assert.Empty(Novos("mail", Emails));
            Assert.Empty(Marcas("internet"));
        }

        /// <summary>
        /// An ICP file in the EF folder refers to supplier order ECF/A 1 through CDU_IcpDocID. A
        /// first click with the ICP FTP unreachable shows one message and leaves the button
        /// enabled. Two clicks with it reachable produce a single invoice linked to the order.
        /// </summary>
        [Fact]
        public void FornecedoresICP_OsFicheirosDaPastaEFTransformamAEncomendaDeOrigem()
        {
            const string Origem = "00000000-0000-0000-0000-000000000018";
            Abre($@"INSERT INTO CabecCompras (ID,TipoDoc,Serie,NumDoc,TipoEntidade,Entidade,Nome,DataDoc,CDU_IcpDocID) VALUES ('{Origem}','ECF','A',1,'F','20','Cesman',now(),'ICP{T}');
INSERT INTO LinhasCompras (IdCabec,NumLinha,TipoLinha,Artigo,Descricao,Quantidade,PrecUnit,Armazem,Localizacao) VALUES ('{Origem}',1,'10','A2','Areia gato',4,4,'01','01');");
            string EF = Path.Combine(Dados, "ftp/icp/EF");
            // Empties the EF folder so only this test's file is processed.
            foreach (var f in Directory.GetFiles(EF)) File.Delete(f);
            File.WriteAllText(Path.Combine(EF, $"EF{T}.xml"), "<d><c>" + V($"ICP{T}|ECF A/1") + "</c><l><i>" + V("1|A2|4") + "</i><i>" + V("2|A1|1") + "</i></l></d>");
            Escolhe("cmbDocFatura", "VFA/A");
            // Sem o FTP do ICP, o erro aparece ao utilizador e os botões voltam a ficar ativos.
            Properties.Settings.Default["FTPICP"] = "ftp://127.0.0.2";
            int Avisos = Apoio.Mensagens.Count;
            Apoio.Responde("OK");
            Apoio.Clica(Janela, "BtnFornecedoresICP");
            Assert.Single(Apoio.Mensagens.Skip(Avisos));
            Assert.True(Apoio.Campo<Button>(Janela, "BtnFornecedoresICP").Enabled);
            Properties.Settings.Default["FTPICP"] = "ftp://127.0.0.1";
            Apoio.Clica(Janela, "BtnFornecedoresICP");
            // The repeated click must not create a second invoice, since the query below expects a
            // single VFA row.
            Apoio.Clica(Janela, "BtnFornecedoresICP");

            Assert.Equal(new[] { $"VFA|A|1|20|ECF/A 1|{Origem}" }, Tabela("SELECT TipoDoc,Serie,NumDoc,Entidade,NumDocExterno,IdDocOrigem FROM CabecCompras WHERE TipoDoc='VFA'"));
            // A linha que a encomenda tinha fica ligada à de origem; a que não tinha entra solta; ambas no armazém ICP.
            Assert.Equal(new[] { "A2|4|ICP|True", "A1|1|ICP|False" },
                Tabela("SELECT Artigo,Quantidade,Armazem,IdLinhaOrigem IS NOT NULL FROM LinhasCompras l JOIN CabecCompras c ON c.ID=l.IdCabec WHERE TipoDoc='VFA' ORDER BY NumLinha"));
        }

        [Fact]
        public void CriarProdutos_PedeOCodigoRecusaOExistenteECriaONovo()
        {
            Abre();
            Apoio.Clica(Janela, "BtnCriarProdutos");
            // Last picks the FrmNewSKU most recently opened by the click.
            var Novo = Application.OpenForms.OfType<FrmNewSKU>().Last();
            // Fills code and description, saves, and returns the window's message so each case
            // reads as one call.
            string Grava(string artigo, string descricao = "")
            {
                Apoio.Campo<TextBox>(Novo, "TxtArtigo").Text = artigo;
                Apoio.Campo<TextBox>(Novo, "TxtDescricao").Text = descricao;
                Apoio.Clica(Novo, "BtnGravar");
                return Apoio.Campo<Label>(Novo, "LblMensagem").Text;
            }
            Assert.Equal("Criação de Produtos", Novo.Text);
            Assert.Equal("Código do artigo não definido", Grava(""));
            Assert.Equal("O artigo 'A1' já existe", Grava("A1", "Outro"));
            Assert.Equal("Artigo 'N1' criado com sucesso", Grava("N1", "Produto novo"));
            Novo.Close();
            // Only N1 was added, and A1 kept its description despite the attempt with "Outro".
            Assert.Equal(new[] { "A1|Ração gato", "A2|Areia gato", "N1|Produto novo" }, Tabela("SELECT Artigo,Descricao FROM Artigo ORDER BY Artigo"));
        }

        [Fact]
        public void LimparRegisto_ApagaOTexto()
        {
            Abre();
            Apoio.Campo<TextBox>(Janela, "TxtLog").Text = "linha";
            // The button empties the register text box completely.
            Apoio.Clica(Janela, "btnLimparLog");
            Assert.Equal("", Registo);
        }
    }
}
