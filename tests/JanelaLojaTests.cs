/*
 * Drives the ERP-side store window and its settings form end to end against a seeded database.
 * DadosERP seeds the ERP tables, BaseComLoja adds the integration fields and one configured store
 * row, and Abre shows the main window so its load code runs. Each test then scripts replies to the
 * forms and message boxes, clicks buttons, and checks both the window's controls and the database.
 * Tests share one database, the persisted user settings and fixed local ports.
 */
using System.Linq;
using System.Windows.Forms;
using ErpBS100;
using StdPlatBS100;
using Xunit;

namespace Drarotro.Wordpress.Extensibility.Tests
{
    // A janela da loja (FrmImportWordpress) do lado do ERP: abrir, definições, ativar, separadores, registo.
    public class JanelaLojaTests
    {
        /// <summary>
        /// Seed data with deliberate gaps: F2 has no subfamilies, A3 has no subfamily and zero
        /// stock, and each article has distinct PVP1/PVP2/PVP3 prices so a grid value shows which
        /// table was used. The ECL series is named 'S' plus the current year and spans the current
        /// year, so it is valid whenever the tests run and matches the series written by
        /// BaseComLoja.
        /// </summary>
        public const string DadosERP = @"
INSERT INTO Familias VALUES ('F1','Ferramentas'),('F2','Jardim');
INSERT INTO SubFamilias VALUES ('F1','S1','Martelos'),('F1','S2','Chaves');
INSERT INTO Marcas VALUES ('M1','Bosch'),('M2','Makita');
INSERT INTO Iva (Iva, Descricao, Taxa) VALUES ('23','Taxa Normal',23),('6','Taxa Reduzida',6);
INSERT INTO Artigo (Artigo, Descricao, Familia, SubFamilia, Marca, Iva, StkActual, Peso, UnidadeBase) VALUES
  ('A1','Martelo','F1','S1','M1','23',5,1.5,'UN'),('A2','Chave','F1','S2','M2','6',7,0.3,'UN'),('A3','Pá','F2',NULL,'M1','23',0,2,'UN');
INSERT INTO ArtigoMoeda (Artigo, Moeda, Unidade, PVP1, PVP2, PVP3) VALUES ('A1','EUR','UN',10,8,9),('A2','EUR','UN',20,18,19),('A3','EUR','UN',30,25,29);
INSERT INTO Clientes (Cliente, Nome, Fac_Mor, Fac_Local, Fac_Cp, Pais) VALUES ('C1','Ana Silva','Rua A','Porto','4000-001','PT'),('C2','Rui Sousa','Rua B','Braga','4700-001','PT');
INSERT INTO DocumentosVenda VALUES ('ECL','Encomenda Cliente',2);
INSERT INTO SeriesVendas (TipoDoc, Serie, Descricao, DataInicial, DataFinal, SeriePorDefeito) VALUES
  ('ECL','S'||extract(year from now()),'Série do ano',date_trunc('year', now()),date_trunc('year', now()) + interval '1 year' - interval '1 day',1);";

        // A base de dados do ERP com os campos da integração criados e a loja definida.
        public static ErpBS BaseComLoja(string url = "http://127.0.0.1:8089/")
        {
            // Inicializa must come before CriaCamposBD, which takes no engine and so works on the
            // one set here.
            ErpBS Motor = Apoio.NovaBaseDados(DadosERP);
            Utils.Inicializa(Motor);
            Utils.CriaCamposBD();
            // This is an UPDATE, so it relies on CriaCamposBD having already inserted the single
            // config row. PVP1 is the normal price table and PVP2 the promotion table, which is
            // why the article grid later shows 10|8 for A1.
            Apoio.Sql("UPDATE TDU_ConfigWordpress SET CDU_SiteURL='" + url + "', CDU_WooCommerceKey='ck_test', CDU_WooCommerceSecret='cs_test', CDU_LoginWordPress='admin', CDU_PasswordWordPress='admin', CDU_TabelaPVP='PVP1', CDU_TabelaPVPPromocao='PVP2', CDU_TipoDocEncomenda='ECL', CDU_SerieDocEncomenda='S'||extract(year from now())");
            return Motor;
        }

        /// <summary>
        /// Show is called, not ShowDialog, so the window's load code runs and control returns to
        /// the test with the window still open.
        /// </summary>
        public static FrmImportWordpress Abre(ErpBS Motor)
        {
            var Janela = new FrmImportWordpress(Motor, new StdBSInterfPub(Motor));
            Janela.Show();
            return Janela;
        }

        /// <summary>
        /// Only the key varies, so an empty key can trigger the validation error. PVP3 differs from
        /// the PVP1 set by BaseComLoja, so a read-back of PVP3 proves the form's value was saved.
        /// The combo has two items and index 1 is the one that reads back as TipoDoc "ECL".
        /// </summary>
        static void Preenche(FrmConfigWordpress f, string chave)
        {
            Apoio.Campo<TextBox>(f, "TxtSiteURL").Text = "http://127.0.0.1:8089/";
            Apoio.Campo<TextBox>(f, "TxtWooCommerceKey").Text = chave;
            Apoio.Campo<TextBox>(f, "TxtWooCommerceSecret").Text = "cs_test";
            Apoio.Campo<TextBox>(f, "TxtLoginWordPress").Text = "admin";
            Apoio.Campo<TextBox>(f, "TxtPasswordWordPress").Text = "admin";
            Apoio.Campo<TextBox>(f, "TxtTabelaPVP").Text = "PVP3";
            Apoio.Campo<CheckBox>(f, "ChkIntegraStocks").Checked = true;
            Apoio.Campo<ComboBox>(f, "cmbDocEncomenda").SelectedIndex = 1;
        }

        [Fact]
        public void Abrir_CriaOsCamposPedeALojaSemURLELeAsDefinicoes()
        {
            // The database has no integration fields and no store URL yet, so opening the window
            // must create both.
            ErpBS Motor = Apoio.NovaBaseDados(DadosERP);
            // The settings are set before opening so the checkbox asserts show that the window
            // reads them.
            Properties.Settings.Default.SetChkMarcas = true;
            Properties.Settings.Default.SetChkClientes = false;
            // The handler answers the settings form that opens because the store has no URL: it
            // fills it in, saves and closes it.
            Apoio.Quando<FrmConfigWordpress>(f => { Preenche(f, "ck_test"); Apoio.Clica(f, "BtnGravar"); f.Close(); });

            var Janela = Abre(Motor);

            // Zero pending steps shows that the queued handler was used, meaning the settings form
            // really opened.
            Assert.Equal(0, Apoio.PassosPorFazer);
            var Dados = Apoio.Campo<Globals.Wordpress>(Janela, "clsDadosWordpress");
            Assert.Equal("http://127.0.0.1:8089/", Dados.wordpress_url);
            Assert.Equal("PVP3", Dados.TabelaPVP);
            Assert.True(Apoio.Campo<CheckBox>(Janela, "ChkMarcas").Checked);
            Assert.False(Apoio.Campo<CheckBox>(Janela, "ChkClientes").Checked);
            long Campos = (long)Apoio.Valor("SELECT count(*) FROM StdCamposVar");
            Assert.True(Campos > 10);
            Assert.Equal(1L, Apoio.Valor("SELECT count(*) FROM information_schema.columns WHERE table_name='artigo' AND column_name='cdu_exportawordpress'"));
            // Running CriaCamposBD a second time must leave the StdCamposVar count unchanged and
            // keep exactly one config row, so field creation can be repeated without duplicates.
            Utils.CriaCamposBD();
            Assert.Equal(Campos, Apoio.Valor("SELECT count(*) FROM StdCamposVar"));
            Assert.Equal(1L, Apoio.Valor("SELECT count(*) FROM TDU_ConfigWordpress"));
            Janela.Close();
        }

        [Fact]
        public void DefinicoesDaLoja_CampoVazioMostraOErroEOGravadoEOQueAJanelaLe()
        {
            ErpBS Motor = BaseComLoja();
            StdBSInterfPub Plataforma = new StdBSInterfPub(Motor);
            var Config = new FrmConfigWordpress(ref Motor, ref Plataforma);
            Config.Show();
            Assert.Equal(2, Apoio.Campo<ComboBox>(Config, "cmbDocEncomenda").Items.Count);
            Assert.Equal("http://127.0.0.1:8089/", Apoio.Campo<TextBox>(Config, "TxtSiteURL").Text);

            // With an empty key, saving shows the error and leaves the stored key as ck_test.
            Preenche(Config, "");
            Apoio.Clica(Config, "BtnGravar");
            Assert.Contains("Woocommerce Key não preenchido", Apoio.Campo<Label>(Config, "LblErro").Text);
            Assert.Equal("ck_test", Apoio.Valor("SELECT CDU_WooCommerceKey FROM TDU_ConfigWordpress"));

            Preenche(Config, "ck_nova");
            Apoio.Clica(Config, "BtnGravar");
            Config.Close();

            // A new window reads the saved values. The count of one row shows that saving updated
            // the row and did not insert a new one.
            var Janela = Abre(Motor);
            var Dados = Apoio.Campo<Globals.Wordpress>(Janela, "clsDadosWordpress");
            Assert.Equal("ck_nova", Dados.wordpress_key);
            Assert.Equal("PVP3", Dados.TabelaPVP);
            Assert.True(Dados.IntegraStocks);
            Assert.Equal("ECL", Dados.TipoDoc);
            Assert.Equal(1L, Apoio.Valor("SELECT count(*) FROM TDU_ConfigWordpress"));
            Janela.Close();
        }

        [Fact]
        public void Ativar_SoMudaOsDadosQuandoOUtilizadorConfirma()
        {
            var Janela = Abre(BaseComLoja());
            // Responde queues the answer to the next confirmation box. "No" must leave every
            // article unflagged.
            Apoio.Responde("No");
            Apoio.Clica(Janela, "BtnAtivarArtigos");
            Assert.Equal(0L, Apoio.Valor("SELECT count(*) FROM Artigo WHERE CDU_ExportaWordpress=1"));

            Apoio.Responde("Yes");
            Apoio.Clica(Janela, "BtnAtivarArtigos");
            Apoio.Responde("Yes");
            Apoio.Clica(Janela, "BtnAtivarFamilias");
            Apoio.Responde("Yes");
            Apoio.Clica(Janela, "BtnAtivarMarcas");
            // All three articles are flagged, including A3, which has no subfamily and no stock.
            // The subfamily count of 2 comes from the families button alone, since no subfamily
            // button is clicked.
            Assert.Equal(3L, Apoio.Valor("SELECT count(*) FROM Artigo WHERE CDU_ExportaWordpress=1"));
            Assert.Equal(2L, Apoio.Valor("SELECT count(*) FROM Familias WHERE CDU_ExportaWordpress=1"));
            Assert.Equal(2L, Apoio.Valor("SELECT count(*) FROM SubFamilias WHERE CDU_ExportaWordpress=1"));
            Assert.Equal(2L, Apoio.Valor("SELECT count(*) FROM Marcas WHERE CDU_ExportaWordpress=1"));
            Assert.Contains("Confirma que deseja Ativar todos os artigos?", Apoio.Mensagens);
            Janela.Close();
        }

        [Fact]
        public void Separadores_ListamSoOQueJaEstaNaLoja()
        {
            ErpBS Motor = BaseComLoja();
            // Only some rows get a store ID: A1 and A2, F1, S1, every brand and C2. Of the three
            // orders, the one with a NULL ID belongs to a client that is in the store, and one has
            // an entity code that is not in Clientes.
            Apoio.Sql(@"UPDATE Artigo SET CDU_IDWordpress='11' WHERE Artigo IN ('A1','A2');
UPDATE Familias SET CDU_IDWordpress='21' WHERE Familia='F1'; UPDATE SubFamilias SET CDU_IDWordpress='22' WHERE SubFamilia='S1';
UPDATE Marcas SET CDU_IDWordpress='31'; UPDATE Clientes SET CDU_IDWordpress='41' WHERE Cliente='C2';
INSERT INTO CabecDoc (ID, TipoDoc, Serie, NumDoc, TipoEntidade, Entidade, Nome, DataDoc, CDU_IDWordpress) VALUES
  (newid(),'ECL','X',1,'C','C1','Ana Silva','2026-03-05','51'), (newid(),'ECL','X',2,'C','ZZ','Convidado','2026-04-01','52'), (newid(),'ECL','X',3,'C','C2','Rui','2026-04-02',NULL);");
            var Janela = Abre(Motor);
            var Tabulador = Apoio.Campo<TabControl>(Janela, "Tabulador");

            // An article row is code|description|family|subfamily|brand|PVP1|PVP2, with the
            // family, subfamily and brand shown by description, not by code.
            Assert.Equal(new[] { "A1|Martelo|Ferramentas|Martelos|Bosch|10|8", "A2|Chave|Ferramentas|Chaves|Makita|20|18" }, Apoio.Grelha(Janela, "LstArtigos"));
            Tabulador.SelectedTab = Apoio.Campo<TabPage>(Janela, "tabFamilias");
            Assert.Equal(new[] { "F1|Ferramentas" }, Apoio.Grelha(Janela, "LstFamilias"));
            Tabulador.SelectedTab = Apoio.Campo<TabPage>(Janela, "tabSubFamilias");
            Assert.Equal(new[] { "Ferramentas|S1|Martelos" }, Apoio.Grelha(Janela, "LstSubFamilias"));
            Tabulador.SelectedTab = Apoio.Campo<TabPage>(Janela, "tabMarcas");
            Assert.Equal(new[] { "M1|Bosch", "M2|Makita" }, Apoio.Grelha(Janela, "LstMarcas"));
            Tabulador.SelectedTab = Apoio.Campo<TabPage>(Janela, "tabClientes");
            // The address joins street, locality and postal code with spaces and ends with a
            // trailing space. The country is not shown.
            Assert.Equal(new[] { "C2|Rui Sousa|Rua B   Braga 4700-001 " }, Apoio.Grelha(Janela, "LstClientes"));
            Tabulador.SelectedTab = Apoio.Campo<TabPage>(Janela, "tabEncomendas");
            // Only orders with a store ID are listed, the later-dated one first. The unknown
            // entity is still listed, under the name stored on the document.
            Assert.Equal(new[] { "ECL X/2|2026-04-01|Convidado", "ECL X/1|2026-03-05|Ana Silva" }, Apoio.Grelha(Janela, "LstEncomendas"));
            Janela.Close();
        }

        [Fact]
        public void LimparRegistoEFechar_LimpaOTextoEGravaAsEscolhas()
        {
            var Janela = Abre(BaseComLoja());
            Apoio.Campo<TextBox>(Janela, "TxtLog").Text = "linha";
            Apoio.Clica(Janela, "BtnLimparLog");
            Assert.Equal("", Apoio.Campo<TextBox>(Janela, "TxtLog").Text);

            // Using the negation of the current value means the assertion cannot pass just by
            // leaving the setting unchanged.
            bool Escolha = !Properties.Settings.Default.SetChkEncomendas;
            Apoio.Campo<CheckBox>(Janela, "ChkEncomendas").Checked = Escolha;
            Janela.Close();
            // Reload rereads the persisted settings, so the assertion checks what closing the
            // window saved, not the value in memory.
            Properties.Settings.Default.Reload();
            Assert.Equal(Escolha, Properties.Settings.Default.SetChkEncomendas);
        }

        [Fact]
        public void IntegrationService_AbreAsJanelasComOQueOERPDa()
        {
            ErpBS Motor = BaseComLoja();
            StdBSInterfPub Plataforma = new StdBSInterfPub(Motor);
            IIntegrationService Servico = new IntegrationService();
            string Erros = "", FTP = null, Url = null;

            Servico.Initialize("http://127.0.0.1:8089/", "ck_test", "cs_test", "admin", "admin", Motor, "PVP1", "PVP2", false, true, false);
            Servico.DefineFTP("ftp://127.0.0.1/imagens/", "loja", "segredo", "http://127.0.0.1/imagens/");
            // The handler captures the FTP address the opened window received, which shows that
            // DefineFTP's values reach the window.
            Apoio.Quando<FrmImportWordpress>(f => { FTP = Apoio.Campo<Globals.Wordpress>(f, "clsDadosWordpress").FTPAddress; f.Close(); });
            Servico.IntegrateERP(ref Motor, ref Plataforma, "ECL", "A", ref Erros);
            Assert.Equal("", Erros);
            Assert.Equal("ftp://127.0.0.1/imagens/", FTP);

            Servico.InitializeIntranet("http://127.0.0.1:8480/melribex", "LOJAS", Motor, Plataforma);
            Apoio.Quando<FrmIntegrateIntranet>(f => { Url = Apoio.Campo<string>(f, "UrlSite"); f.Close(); });
            Servico.IntegrateIntranet(ref Motor, ref Plataforma, ref Erros);
            Assert.Equal("", Erros);
            // The intranet base URL is given without a trailing slash, and the form's UrlSite ends
            // with one.
            Assert.Equal("http://127.0.0.1:8480/melribex/", Url);
        }
    }
}
