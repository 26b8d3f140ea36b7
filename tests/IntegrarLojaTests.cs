/*
 * Tests the shop window's integration against a local test shop and FTP folder, one fact per area:
 * families and sub-families, brands, VAT rates, articles, customers, orders and clearing. Each
 * test opens a disposable Loja and builds an ERP base with JanelaLojaTests.BaseComLoja. It then
 * adjusts rows through Apoio.Sql, opens the window through Janela with only the wanted check boxes
 * ticked and clicks BtnIntegrar. Results are checked by comparing Loja.Lista with the ids written
 * back to the ERP and with the window's log. Most tests click a second time to prove that linked
 * records are updated rather than created again, and dialog answers are queued with Apoio.Responde
 * before the click that asks them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ErpBS100;
using Xunit;

namespace Drarotro.Wordpress.Extensibility.Tests
{
    // "Integrar" da janela da loja contra a loja de substituição (stubs/shop) e o FTP das imagens.
    public class IntegrarLojaTests
    {
        /// <summary>
        /// Shared setup SQL for the customer and order tests: one contact with an e-mail linked to
        /// client C1, a cash-sale client VD, warehouse A01, and the parameters ClienteVD,
        /// ArmazemSugestao and IvaPortes; the order test expects its guest order under VD.
        /// </summary>
        const string Contactos = @"
INSERT INTO Contactos (Id, Contacto, Nome, Email) VALUES ('00000000-0000-0000-0000-0000000000c1','CT1','Ana Silva','ana@exemplo.pt');
INSERT INTO LinhasContactoEntidades VALUES ('00000000-0000-0000-0000-0000000000c1','C','C1');
INSERT INTO Clientes (Cliente, Nome, Pais) VALUES ('VD','Venda a Dinheiro','PT');
INSERT INTO Armazens (Armazem, Descricao, Morada, Localidade, Cp) VALUES ('A01','Central','Rua do Armazém','Maia','4470-001');
INSERT INTO Parametros VALUES ('ClienteVD','VD'),('ArmazemSugestao','A01'),('IvaPortes','23');";

        // A janela com a loja definida, o FTP dado pelo ERP e só as caixas pedidas marcadas.
        static FrmImportWordpress Janela(ErpBS Motor, params string[] Caixas)
        {
            // A new Globals.Wordpress replaces whatever an earlier test left in this static field,
            // so FTP data and the demo flag start fresh for every window.
            IntegrationService.clsDadosWordPress = new Globals.Wordpress();
            // The last argument is the public base for uploaded images; the article test expects
            // each image src to be that base followed by the file name.
            new IntegrationService().DefineFTP("ftp://127.0.0.1:2121/", "loja", "segredo", "http://127.0.0.1:8089/imagens/");
            var J = JanelaLojaTests.Abre(Motor);
            // Every box is cleared first so that only the names passed in Caixas end up ticked;
            // with no names, as in the VAT test, the integrate button has nothing selected.
            foreach (var c in new[] { "ChkArtigos", "ChkArtigosDescricao", "ChkArtigosPrecos", "ChkArtigosRascunho", "ChkFamilias", "ChkMarcas", "ChkClientes", "ChkEncomendas", "ChkEncomendasFechadas" })
                Apoio.Campo<CheckBox>(J, c).Checked = false;
            // Names that are not fields of the window fail inside Apoio.Campo, so a typo breaks
            // the test instead of being ignored.
            foreach (var c in Caixas) Apoio.Campo<CheckBox>(J, c).Checked = true;
            return J;
        }

        /// <summary>
        /// The log accumulates across clicks, so tests check it with Contains, or empty TxtLog
        /// first when only the latest run matters.
        /// </summary>
        static string Log(FrmImportWordpress J) => Apoio.Campo<TextBox>(J, "TxtLog").Text;

        /// <summary>
        /// Reads the shop id the ERP stored for one row; the bad-signature test expects null for a
        /// row that was never linked, and the removal test expects "0" after unlinking.
        /// </summary>
        static string IdERP(string Tabela, string Chave, string Codigo) => Apoio.Valor("SELECT CDU_IDWordpress FROM " + Tabela + " WHERE " + Chave + "='" + Codigo + "'") as string;

        /// <summary>
        /// Writes a small fixed-content file named after the attachment id into the temp
        /// ErpDados/ANEXOS folder and returns the id, so the caller can place it straight into an
        /// INSERT into Anexos.
        /// </summary>
        static string Anexo(string Id, string Extensao)
        {
            string Pasta = Path.Combine(Path.GetTempPath(), "ErpDados", "ANEXOS");
            // CreateDirectory does nothing when the folder exists, so repeated calls across tests
            // are harmless.
            Directory.CreateDirectory(Pasta);
            // The same bytes are written whatever the extension; the tests only need the file to
            // exist where an attachment with this id is looked for.
            File.WriteAllBytes(Path.Combine(Pasta, Id + Extensao), new byte[] { 37, 80, 68, 70, 45, 49 });
            return Id;
        }

        /// <summary>
        /// Families become product categories and sub-families become child categories. Each
        /// family's shop id is stored back in Familias and each sub-family's in SubFamilias. A
        /// second click must not create duplicates.
        /// </summary>
        [Fact]
        public void Familias_ViramCategoriasComAsSubFamiliasDentro()
        {
            using (var Loja = new Loja())
            {
                ErpBS Motor = JanelaLojaTests.BaseComLoja();
                Apoio.Sql("UPDATE Familias SET CDU_ExportaWordpress=1 WHERE Familia='F1'; UPDATE SubFamilias SET CDU_ExportaWordpress=1;");
                var J = Janela(Motor, "ChkFamilias");
                Apoio.Clica(J, "BtnIntegrar");

                var Categorias = Loja.Lista("product_categories");
                // Names are the ERP codes, and F1 coming first shows the family is created before
                // the sub-families that point to it.
                Assert.Equal(new[] { "F1", "S1", "S2" }, Categorias.Select(c => (string)c["name"]));
                string F1 = IdERP("Familias", "Familia", "F1");
                // Categories are read back in creation order, so index 0 is F1, index 1 is S1 and
                // index 2 is S2.
                Assert.Equal(Categorias[0]["id"].ToString(), F1);
                Assert.Equal(F1, Categorias[2]["parent"].ToString());
                Assert.Equal(Categorias[1]["id"].ToString(), IdERP("SubFamilias", "SubFamilia", "S1"));
                // Grid columns 0 and 2 of LstSubFamilias are compared as sorted sets, so the
                // grid's row order does not matter.
                Assert.Equal(new[] { "Ferramentas|Martelos", "Ferramentas|Chaves" }.OrderBy(x => x), Apoio.Grelha(J, "LstSubFamilias").Select(l => l.Split('|')[0] + "|" + l.Split('|')[2]).OrderBy(x => x));
                Apoio.Clica(J, "BtnIntegrar");
                // All three rows now have stored ids, so the second click updates them and the
                // category count stays at 3.
                Assert.Equal(3, Loja.Lista("product_categories").Count);

                // Uma família já na loja com um id acima de 32767: a sub-família nova fica debaixo dela.
                Apoio.Sql("UPDATE Familias SET CDU_ExportaWordpress=1, CDU_IDWordpress='40000' WHERE Familia='F2'; INSERT INTO SubFamilias VALUES ('F2','S3','Vasos'); UPDATE SubFamilias SET CDU_ExportaWordpress=1;");
                // F2 already holds a stored id, so S3 must take that text unchanged as its parent;
                // a value cut down to a 16-bit range would not match.
                Apoio.Clica(J, "BtnIntegrar");
                Assert.Equal("40000", Loja.Lista("product_categories").Single(c => (string)c["name"] == "S3")["parent"].ToString());
                J.Close();
            }
        }

        /// <summary>
        /// Brands become product tags. The tag name is the brand code and the tag description is
        /// the brand description, and the tag id is stored back in Marcas.
        /// </summary>
        [Fact]
        public void Marcas_ViramEtiquetas()
        {
            using (var Loja = new Loja())
            {
                ErpBS Motor = JanelaLojaTests.BaseComLoja();
                Apoio.Sql("UPDATE Marcas SET CDU_ExportaWordpress=1;");
                var J = Janela(Motor, "ChkMarcas");
                Apoio.Clica(J, "BtnIntegrar");

                var Etiquetas = Loja.Lista("product_tags");
                // M1 comes before M2, matching the order in which the shop list returns the
                // created tags.
                Assert.Equal(new[] { "M1|Bosch", "M2|Makita" }, Etiquetas.Select(t => t["name"] + "|" + t["description"]));
                Assert.Equal(Etiquetas[1]["id"].ToString(), IdERP("Marcas", "Marca", "M2"));
                J.Close();
            }
        }

        /// <summary>
        /// IntegraTaxasIva is called directly through Apoio.Chama with no boxes ticked. Only the
        /// VAT rates used by exported articles A1 and A2 are sent. Each rate becomes a tax class
        /// plus a PT tax, and the class name and tax id are stored on the Iva row.
        /// </summary>
        [Fact]
        public void TaxasIva_ViramClassesETaxasDaLoja()
        {
            using (var Loja = new Loja())
            {
                ErpBS Motor = JanelaLojaTests.BaseComLoja();
                Apoio.Sql("UPDATE Artigo SET CDU_ExportaWordpress=1 WHERE Artigo IN ('A1','A2');");
                var J = Janela(Motor);
                Apoio.Chama(J, "IntegraTaxasIva");

                // "standard" is the shop's own class and survives clearing in the last test; the
                // other two slugs come from the two rate descriptions.
                Assert.Equal(new[] { "standard", "taxa-normal", "taxa-reduzida" }, Loja.Lista("tax_classes").Select(c => (string)c["slug"]));
                var Taxas = Loja.Lista("taxes");
                Assert.Equal(new[] { "Taxa Normal|23|PT", "Taxa Reduzida|6|PT" }, Taxas.Select(t => t["name"] + "|" + t["rate"] + "|" + t["country"]));
                Assert.Equal("Taxa Normal", Taxas[0]["class"]);
                // The Iva row keyed '6' holds the id of the 6% tax, which was the second one
                // created.
                Assert.Equal(Taxas[1]["id"].ToString(), IdERP("Iva", "Iva", "6"));
                // The class column holds the class name, not its slug.
                Assert.Equal("Taxa Reduzida", Apoio.Valor("SELECT CDU_IDWordpressClass FROM Iva WHERE Iva='6'"));

                // A classe que a loja recusa criar (já lá existe) fica no registo e a taxa não vai sem ela.
                Loja.Cria("taxes/classes", "{\"tax_class\":{\"name\":\"Taxa Intermédia\"}}");
                // Rate 13 comes in only through article A3, and its class was already created
                // directly in the shop just before, so the shop refuses to create it again.
                Apoio.Sql("INSERT INTO Iva (Iva, Descricao, Taxa) VALUES ('13','Taxa Intermédia',13); UPDATE Artigo SET Iva='13', CDU_ExportaWordpress=1 WHERE Artigo='A3';");
                Apoio.Chama(J, "IntegraTaxasIva");
                // With its class refused, the 13% tax is not sent either, so the shop still has
                // only the two earlier taxes.
                Assert.Equal(2, Loja.Lista("taxes").Count);
                Assert.Contains("Ocorreu um Erro - IVAClasse - 13", Log(J));
                J.Close();
            }
        }

        /// <summary>
        /// A full article run with stock integration on. A1 has a length and two attachments, a
        /// non-web PDF document and a web image. A2 points to A1 as both substitute and associated
        /// article. The test checks prices, stock, categories, tag, dimensions, downloads, images
        /// and cross-links, then checks that a second click updates.
        /// </summary>
        [Fact]
        public void Artigos_ViramProdutosComPrecosStockCategoriasDocumentosEImagens()
        {
            using (var Loja = new Loja())
            {
                ErpBS Motor = JanelaLojaTests.BaseComLoja();
                Apoio.Sql(@"UPDATE TDU_ConfigWordpress SET CDU_IntegraStocks=1;
UPDATE Familias SET CDU_ExportaWordpress=1; UPDATE SubFamilias SET CDU_ExportaWordpress=1; UPDATE Marcas SET CDU_ExportaWordpress=1;
UPDATE Artigo SET CDU_ExportaWordpress=1, CDU_ComprimentoWoo='30' WHERE Artigo='A1';
UPDATE Artigo SET CDU_ExportaWordpress=1, ArtigoSubstituto='A1', ArtigoAssociado='A1' WHERE Artigo='A2';
INSERT INTO Anexos (Id, Tabela, Chave, Tipo, FicheiroOrig, Descricao, Web) VALUES
  ('" + Anexo("00000000-0000-0000-0000-0000000000a1", ".pdf") + @"',4,'A1','NOR','manual.pdf','Manual',0),
  ('" + Anexo("00000000-0000-0000-0000-0000000000a2", ".png") + "',4,'A1','IMG','foto.png','Foto',1);");
                var J = Janela(Motor, "ChkArtigos");
                Apoio.Clica(J, "BtnIntegrar");

                var Produtos = Loja.Lista("products");
                Assert.Equal(new[] { "A1", "A2" }, Produtos.Select(p => (string)p["sku"]));
                var A1 = Produtos[0];
                // Expected values are title, regular price 10, sale price 8, price 8, stock 5,
                // weight 1.5 and status draft; price equals the sale price here.
                Assert.Equal("Martelo|10|8|8|5|1.5|draft", string.Join("|", A1["title"], A1["regular_price"], A1["sale_price"], A1["price"], A1["stock_quantity"], A1["weight"], A1["status"]));
                string[] Categorias = Loja.Lista("product_categories").Select(c => c["id"].ToString()).ToArray();
                // Categories are sent as family id then sub-family id, both read from the ids
                // stored in the ERP by the same click.
                Assert.Equal(new[] { IdERP("Familias", "Familia", "F1"), IdERP("SubFamilias", "SubFamilia", "S1") }, ((object[])A1["categories"]).Select(c => c.ToString()));
                Assert.Equal(IdERP("Marcas", "Marca", "M1"), ((object[])A1["tags"])[0].ToString());
                // The length is sent as the text stored in CDU_ComprimentoWoo.
                Assert.Equal("30", ((System.Collections.Generic.Dictionary<string, object>)A1["dimensions"])["length"]);
                var Documento = (System.Collections.Generic.Dictionary<string, object>)((object[])A1["downloads"])[0];
                // The non-web attachment goes through the shop's media upload and becomes a
                // download whose name is the attachment description and whose file is the uploaded
                // path.
                Assert.Equal("Manual|http://127.0.0.1:8089/wp-content/uploads/manual.pdf", Documento["name"] + "|" + Documento["file"]);
                Assert.True(File.Exists(Path.Combine(Loja.Pasta, "media", "manual.pdf")));
                var Imagem = (System.Collections.Generic.Dictionary<string, object>)((object[])A1["images"])[0];
                Assert.Equal("http://127.0.0.1:8089/imagens/foto.png", Imagem["src"]);
                // The web attachment goes by FTP into the shop's ftp folder and not through the
                // media upload, and its src is built from the base given to DefineFTP.
                Assert.True(File.Exists(Path.Combine(Loja.Pasta, "ftp", "foto.png")));
                // Both related and upsell ids of A2 carry A1's shop id, so A1 must already have an
                // id when A2 is sent.
                Assert.Equal(A1["id"].ToString(), ((object[])Produtos[1]["related_ids"])[0].ToString());
                Assert.Equal(A1["id"].ToString(), ((object[])Produtos[1]["upsell_ids"])[0].ToString());
                Assert.Equal(A1["id"].ToString(), IdERP("Artigo", "Artigo", "A1"));
                // The image's public address is written back to its Anexos row on the first run.
                Assert.Equal("http://127.0.0.1:8089/imagens/foto.png", Apoio.Valor("SELECT CDU_LinkWordpress FROM Anexos WHERE FicheiroOrig='foto.png'"));

                // Segunda vez: os produtos são atualizados e o link do documento fica guardado no ERP.
                Apoio.Clica(J, "BtnIntegrar");
                // Stored ids make the second run update, so there are still only two products.
                Assert.Equal(2, Loja.Lista("products").Count);
                Assert.Contains("Artigo Atualizado - A1", Log(J));
                var Atualizado = (System.Collections.Generic.Dictionary<string, object>)((object[])Loja.Lista("products")[0]["downloads"])[0];
                // After the update, the document's shop address is stored on its Anexos row.
                Assert.Equal(Atualizado["file"], Apoio.Valor("SELECT CDU_LinkWordpress FROM Anexos WHERE FicheiroOrig='manual.pdf'"));
                J.Close();
            }
        }

        /// <summary>
        /// Twelve articles B01 to B12 are exported. Their family, sub-family and brand already hold
        /// ids, so no prompt appears. In demo mode one click sends 10. In full mode the rest
        /// follow, and later only the changed article is updated.
        /// </summary>
        [Fact]
        public void Artigos_VersaoDeDemonstracaoEnviaDezEVersaoCompletaSoOsAlterados()
        {
            using (var Loja = new Loja())
            {
                ErpBS Motor = JanelaLojaTests.BaseComLoja();
                // lpad pads the series number to two digits, so the codes run B01 to B12 and sort
                // in that order.
                Apoio.Sql(@"UPDATE Familias SET CDU_IDWordpress='901'; UPDATE SubFamilias SET CDU_IDWordpress='902'; UPDATE Marcas SET CDU_IDWordpress='903';
INSERT INTO Artigo (Artigo, Descricao, Familia, SubFamilia, Marca, CDU_ExportaWordpress) SELECT 'B'||lpad(n::text,2,'0'), 'Artigo '||n, 'F1', 'S1', 'M1', 1 FROM generate_series(1,12) n;
INSERT INTO ArtigoMoeda (Artigo, Moeda, PVP1) SELECT Artigo, 'EUR', 5 FROM Artigo WHERE Artigo LIKE 'B%';");
                var J = Janela(Motor, "ChkArtigos");
                Apoio.Campo<CheckBox>(J, "ChkFamilias").Checked = Apoio.Campo<CheckBox>(J, "ChkMarcas").Checked = false;
                Apoio.Clica(J, "BtnIntegrar");
                // The window's settings object still has IsDemoVersion set at this point, and only
                // 10 of the 12 articles are sent.
                Assert.Equal(10, Loja.Lista("products").Count);

                // The flag is changed on the object the window holds, so the next click runs in
                // full mode without reopening.
                Apoio.Campo<Globals.Wordpress>(J, "clsDadosWordpress").IsDemoVersion = false;
                Apoio.Clica(J, "BtnIntegrar");
                // The remaining two articles are created, giving 12.
                Assert.Equal(12, Loja.Lista("products").Count);

                // Emptying the log makes the next Contains and DoesNotContain checks see only this
                // run.
                Apoio.Campo<TextBox>(J, "TxtLog").Text = "";
                Apoio.Sql("UPDATE Artigo SET Descricao='Artigo Novo' WHERE Artigo='B07'");
                Apoio.Clica(J, "BtnIntegrar");
                Assert.Contains("Artigo Atualizado - B07", Log(J));
                // B08 is unchanged since the previous run, so it must not appear in the log at
                // all.
                Assert.DoesNotContain("B08", Log(J));
                Assert.Equal("Artigo Novo", Loja.Lista("products").Single(p => (string)p["sku"] == "B07")["title"]);
                J.Close();
            }
        }

        /// <summary>
        /// A3 has a family and a brand with no shop id and no sub-family. The window asks whether
        /// to integrate them, and with "Yes" queued the product gets exactly one category and one
        /// tag. A second click asks nothing.
        /// </summary>
        [Fact]
        public void Artigos_SemSubFamiliaIntegramSoAFamiliaEAMarcaQueTem()
        {
            using (var Loja = new Loja())
            {
                ErpBS Motor = JanelaLojaTests.BaseComLoja();
                Apoio.Sql("UPDATE Artigo SET CDU_ExportaWordpress=1 WHERE Artigo='A3';");
                var J = Janela(Motor, "ChkArtigos");
                Apoio.Responde("Yes");
                Apoio.Clica(J, "BtnIntegrar");

                // Carriage returns are removed so the expected text with a single newline matches
                // on any platform.
                Assert.Equal("Os dados de 'Família','Marca' do artigo 'A3' não estão integrados no Site.\nPretende proceder à sua integração?", Apoio.Mensagens.Last().Replace("\r", ""));
                var A3 = Loja.Lista("products").Single();
                Assert.Equal(IdERP("Familias", "Familia", "F2"), ((object[])A3["categories"]).Single().ToString());
                Assert.Equal(IdERP("Marcas", "Marca", "M1"), ((object[])A3["tags"]).Single().ToString());
                // Messages are counted before the second click, and the later equality shows no
                // new question was asked.
                int Perguntas = Apoio.Mensagens.Count;
                Apoio.Clica(J, "BtnIntegrar");
                Assert.Equal(Perguntas, Apoio.Mensagens.Count);
                J.Close();
            }
        }

        /// <summary>
        /// A wrong FTP password is set on the window's own settings object, so the image upload
        /// fails. The product is still created, with an empty images list, and the failure is
        /// logged.
        /// </summary>
        [Fact]
        public void Artigos_ImagemQueNaoSobePorFTPFicaForaDoProduto()
        {
            using (var Loja = new Loja())
            {
                ErpBS Motor = JanelaLojaTests.BaseComLoja();
                Apoio.Sql(@"UPDATE Familias SET CDU_IDWordpress='901'; UPDATE SubFamilias SET CDU_IDWordpress='902'; UPDATE Marcas SET CDU_IDWordpress='903'; UPDATE Artigo SET CDU_ExportaWordpress=1 WHERE Artigo='A1';
INSERT INTO Anexos (Id, Tabela, Chave, Tipo, FicheiroOrig, Descricao, Web) VALUES ('" + Anexo("00000000-0000-0000-0000-0000000000a3", ".png") + "',4,'A1','IMG','foto.png','Foto',1);");
                var J = Janela(Motor, "ChkArtigos");
                Apoio.Campo<Globals.Wordpress>(J, "clsDadosWordpress").FTPPassword = "errada";
                Apoio.Clica(J, "BtnIntegrar");

                Assert.Empty((object[])Loja.Lista("products").Single()["images"]);
                Assert.Contains("Ocorreu um Erro - Upload de Imagem", Log(J));
                J.Close();
            }
        }

        /// <summary>
        /// A1 is unflagged after a first run. With "No" the shop keeps both products, and with
        /// "Yes" A1 is deleted from the shop and its stored id becomes "0".
        /// </summary>
        [Fact]
        public void Artigos_DeixadosDeIntegrarSaemDaLojaSoComConfirmacao()
        {
            using (var Loja = new Loja())
            {
                ErpBS Motor = JanelaLojaTests.BaseComLoja();
                Apoio.Sql("UPDATE Familias SET CDU_IDWordpress='901'; UPDATE SubFamilias SET CDU_IDWordpress='902'; UPDATE Marcas SET CDU_IDWordpress='903'; UPDATE Artigo SET CDU_ExportaWordpress=1 WHERE Artigo IN ('A1','A2');");
                var J = Janela(Motor, "ChkArtigos");
                Apoio.Campo<CheckBox>(J, "ChkFamilias").Checked = Apoio.Campo<CheckBox>(J, "ChkMarcas").Checked = false;
                Apoio.Clica(J, "BtnIntegrar");
                Assert.Equal(2, Loja.Lista("products").Count);

                Apoio.Sql("UPDATE Artigo SET CDU_ExportaWordpress=0 WHERE Artigo='A1'");
                // Each answer is queued just before the click that shows the removal question.
                Apoio.Responde("No");
                Apoio.Clica(J, "BtnIntegrar");
                Assert.Equal(2, Loja.Lista("products").Count);
                Apoio.Responde("Yes");
                Apoio.Clica(J, "BtnIntegrar");
                Assert.Equal(new[] { "A2" }, Loja.Lista("products").Select(p => (string)p["sku"]));
                // The unlinked article's id is "0", not null.
                Assert.Equal("0", IdERP("Artigo", "Artigo", "A1"));
                Assert.Contains("Deseja Eliminar, do site, os artigos cuja integração foi removida?", Apoio.Mensagens);
                J.Close();
            }
        }

        /// <summary>
        /// C1 has a linked contact with an e-mail and becomes a shop customer. C2 has none and is
        /// only logged. The generated password is stored in the ERP, and a later run updates C1
        /// without changing it.
        /// </summary>
        [Fact]
        public void Clientes_ComEmailViramClientesDaLojaESemEmailSoFicamNoRegisto()
        {
            using (var Loja = new Loja())
            {
                ErpBS Motor = JanelaLojaTests.BaseComLoja();
                Apoio.Sql(Contactos + "UPDATE Clientes SET CDU_ExportaWordpress=1 WHERE Cliente IN ('C1','C2');");
                var J = Janela(Motor, "ChkClientes");
                Apoio.Clica(J, "BtnIntegrar");

                var Cliente = Loja.Lista("customers").Single();
                // The username is the client code and the first name comes from the contact's
                // name.
                Assert.Equal("ana@exemplo.pt|C1|Ana Silva", Cliente["email"] + "|" + Cliente["username"] + "|" + Cliente["first_name"]);
                Assert.Equal("Porto", ((System.Collections.Generic.Dictionary<string, object>)Cliente["billing_address"])["city"]);
                Assert.Equal(Cliente["id"].ToString(), IdERP("Clientes", "Cliente", "C1"));
                Assert.Equal(Cliente["password"], Apoio.Valor("SELECT CDU_PasswordWordpress FROM Clientes WHERE Cliente='C1'"));
                // The password is eight characters of capital letters and digits, and the same
                // text is kept in CDU_PasswordWordpress.
                Assert.Matches("^[A-Z0-9]{8}$", (string)Cliente["password"]);
                Assert.Contains("Cliente - C2 - Cliente sem Email definido", Log(J));
                // The grid row joins code, name and an address text built with single spaces
                // between address, city and postcode and a trailing space.
                Assert.Equal(new[] { "C1|Ana Silva|Rua A   Porto 4000-001 " }, Apoio.Grelha(J, "LstClientes"));

                // Segunda vez: C1 é atualizado sem lhe mudar a senha; C2, com um id que a loja não tem, não fica dado como atualizado.
                Apoio.Sql(@"INSERT INTO Contactos (Id, Contacto, Nome, Email) VALUES ('00000000-0000-0000-0000-0000000000c2','CT2','Rui Sousa','rui@exemplo.pt');
INSERT INTO LinhasContactoEntidades VALUES ('00000000-0000-0000-0000-0000000000c2','C','C2'); UPDATE Clientes SET CDU_IDWordpress='999' WHERE Cliente='C2';");
                // C2 now has an e-mail and a stored id 999 that the shop does not hold, so its
                // update is rejected with the shop's error text.
                Apoio.Clica(J, "BtnIntegrar");
                Assert.Contains("Cliente Atualizado - C1", Log(J));
                // Updating C1 keeps the password first sent.
                Assert.Equal(Cliente["password"], Loja.Lista("customers").Single()["password"]);
                Assert.Contains("Invalid customer ID or slug", Log(J));
                Assert.DoesNotContain("Cliente Atualizado - C2", Log(J));
                J.Close();
            }
        }

        /// <summary>
        /// With languages on, each text field carries [:pt] and [:en] sections built from the
        /// ArtigoIdioma rows. With the same table PVP3 used for normal and promotional prices,
        /// regular price and price are both 9 and no sale price is sent.
        /// </summary>
        [Fact]
        public void Artigos_ComIdiomasEUmaSoTabelaDePrecos()
        {
            using (var Loja = new Loja())
            {
                ErpBS Motor = JanelaLojaTests.BaseComLoja();
                Apoio.Sql(@"UPDATE TDU_ConfigWordpress SET CDU_UtilizaIdiomas=1, CDU_TabelaPVP='PVP3', CDU_TabelaPVPPromocao='PVP3';
UPDATE Familias SET CDU_IDWordpress='901'; UPDATE SubFamilias SET CDU_IDWordpress='902'; UPDATE Marcas SET CDU_IDWordpress='903'; UPDATE Artigo SET CDU_ExportaWordpress=1 WHERE Artigo='A1';
INSERT INTO ArtigoIdioma VALUES ('A1','PT','Martelo','Cabo de madeira','Martelo de carpinteiro'),('A1','EN','Hammer','Wooden handle','Carpenter hammer');");
                var J = Janela(Motor, "ChkArtigos");
                Apoio.Clica(J, "BtnIntegrar");

                var A1 = Loja.Lista("products").Single();
                Assert.Contains("[:pt]Martelo", (string)A1["title"]);
                Assert.Contains("[:en]Hammer", (string)A1["title"]);
                Assert.Contains("[:en]Wooden handle", (string)A1["short_description"]);
                Assert.Contains("[:pt]Martelo de carpinteiro", (string)A1["description"]);
                // sale_price may be missing from the product, so a missing key is treated as empty
                // text.
                Assert.Equal("9|9|", A1["regular_price"] + "|" + A1["price"] + "|" + (A1.ContainsKey("sale_price") ? A1["sale_price"] : ""));
                J.Close();
            }
        }

        /// <summary>
        /// A wrong consumer secret makes the shop reject the request. No tag is created, the shop's
        /// error text reaches the log, and the ERP keeps no id.
        /// </summary>
        [Fact]
        public void AssinaturaErrada_ALojaRecusaENadaFicaLigadoNoERP()
        {
            using (var Loja = new Loja())
            {
                ErpBS Motor = JanelaLojaTests.BaseComLoja();
                Apoio.Sql("UPDATE TDU_ConfigWordpress SET CDU_WooCommerceSecret='cs_errado'; UPDATE Marcas SET CDU_ExportaWordpress=1;");
                var J = Janela(Motor, "ChkMarcas");
                Apoio.Clica(J, "BtnIntegrar");

                Assert.Empty(Loja.Lista("product_tags"));
                Assert.Contains("Invalid signature - provided signature does not match.", Log(J));
                Assert.Null(IdERP("Marcas", "Marca", "M1"));
                J.Close();
            }
        }

        /// <summary>
        /// Three seed orders. The first is for shop customer 41 with a note, shipping of 4.50 and
        /// matching billing and shipping addresses. The second is a completed guest order whose
        /// shipping address differs. The third has an unknown SKU.
        /// </summary>
        const string Encomendas = @"[
 {""status"":""processing"",""customer_id"":41,""note"":""Entregar de manhã"",""total_shipping"":""4.50"",""customer"":{""first_name"":""Ana"",""last_name"":""Silva""},
  ""billing_address"":{""address_1"":""Rua A"",""city"":""Porto"",""postcode"":""4000-001""},""shipping_address"":{""address_1"":""Rua A"",""city"":""Porto"",""postcode"":""4000-001""},
  ""payment_details"":{""method_title"":""Multibanco""},""line_items"":[{""sku"":""A1"",""quantity"":2,""price"":""10.00"",""total"":""20.00"",""total_tax"":""4.60""}]},
 {""status"":""completed"",""customer_id"":0,""total_shipping"":""0.00"",""customer"":{""first_name"":""Rui"",""last_name"":""Convidado""},
  ""billing_address"":{""address_1"":""Rua C"",""city"":""Lisboa"",""postcode"":""1000-001""},""shipping_address"":{""address_1"":""Rua D"",""city"":""Sintra"",""postcode"":""2710-001""},
  ""payment_details"":{""method_title"":""PayPal""},""line_items"":[{""sku"":""A2"",""quantity"":1,""price"":""20.00"",""total"":""20.00"",""total_tax"":""1.20""}]},
 " + EncomendaDesconhecida + "]";

        /// <summary>
        /// A guest order whose only line has SKU ZZ9, which the ERP has no article for; it is
        /// reused to fill the shop past one page.
        /// </summary>
        const string EncomendaDesconhecida = @"{""status"":""processing"",""customer_id"":0,""total_shipping"":""0.00"",""customer"":{""first_name"":""Eva""},""billing_address"":{""address_1"":""Rua E""},""shipping_address"":{""address_1"":""Rua E""},
  ""payment_details"":{""method_title"":""PayPal""},""line_items"":[{""sku"":""ZZ9"",""quantity"":1,""price"":""5.00"",""total"":""5.00"",""total_tax"":""0""}]}";

        /// <summary>
        /// Orders become ECL sales documents. Customer 41 maps to C1 and the guest maps to the
        /// cash-sale client. Orders with unknown SKUs are logged and skipped, the last page of
        /// orders is read too, and a second click creates nothing new.
        /// </summary>
        [Fact]
        public void Encomendas_ViramDocumentosDeVendaEUmaComArtigoDesconhecidoNao()
        {
            using (var Loja = new Loja(Encomendas))
            {
                // Mais encomendas do que uma página da loja: a última também é lida.
                for (int i = 0; i < 9; i++) Loja.Cria("orders", EncomendaDesconhecida);
                ErpBS Motor = JanelaLojaTests.BaseComLoja();
                // Storing '41' on C1 is what lets the first order resolve to that client instead
                // of the cash-sale one.
                Apoio.Sql(Contactos + "UPDATE Clientes SET CDU_IDWordpress='41' WHERE Cliente='C1';");
                var J = Janela(Motor, "ChkEncomendas");
                Apoio.Clica(J, "BtnIntegrar");

                string[] Ids = Loja.Lista("orders").Select(o => o["id"].ToString()).ToArray();
                var Docs = Apoio.Linhas("SELECT CDU_IDWordpress, TipoDoc, Entidade, Nome, MoradaEntrega, Observacoes, ID::text FROM CabecDoc ORDER BY NumDoc");
                // Documents sorted by number follow order id. The first keeps an empty delivery
                // address and the note in Observacoes, and the second carries its shipping street.
                Assert.Equal(new[] { Ids[0] + "|ECL|C1|Ana Silva||Entregar de manhã", Ids[1] + "|ECL|VD|Rui Convidado|Rua D|" }, Docs.Select(d => string.Join("|", d.Take(6))));
                var Linhas = Apoio.Linhas("SELECT TipoLinha, Artigo, Quantidade, PrecUnit, Descricao FROM LinhasDoc WHERE IdCabec='" + Docs[0][6] + "' ORDER BY NumLinha");
                // Lines for the first order: article line type 10 with the ERP description,
                // shipping line type 30 at 4.5, then two text lines of type 60 with the order
                // number and the payment method.
                Assert.Equal(new[] { "10|A1|2|10|Martelo", "30||1|4.5|Portes", "60||0|0|Encomenda WooCommerce #" + Ids[0], "60||0|0|Método de Pagamento: Multibanco" },
                    Linhas.Select(l => string.Join("|", l.Select(v => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)))));
                Assert.Contains("Encomenda " + Ids[2] + " não criada por artigo inexistente", Log(J));
                // Ids has 12 entries, the 3 seeded orders and 9 added ones, and index 11 is the
                // last, so this proves the final page was read.
                Assert.Contains("Encomenda " + Ids[11] + " não criada por artigo inexistente", Log(J));
                Assert.Equal(2, Apoio.Grelha(J, "LstEncomendas").Length);

                Apoio.Clica(J, "BtnIntegrar");
                // PostgreSQL count returns bigint, hence the long 2L.
                Assert.Equal(2L, Apoio.Valor("SELECT count(*) FROM CabecDoc"));
                J.Close();
            }
        }

        /// <summary>
        /// Integrates articles, families, sub-families, brands and VAT, adds 11 extra products,
        /// then clears. The four queued answers cover the dialogs of BtnLimparSync. The shop is
        /// left with no products, categories or tags, only the standard tax class, and the ERP ids,
        /// flags and TDU_SyncWordpress rows are cleared.
        /// </summary>
        [Fact]
        public void LimparIntegracoes_LimpaOERPEComConfirmacaoALoja()
        {
            using (var Loja = new Loja())
            {
                ErpBS Motor = JanelaLojaTests.BaseComLoja();
                Apoio.Sql("UPDATE TDU_ConfigWordpress SET CDU_IntegraTaxasIva=1; UPDATE Familias SET CDU_ExportaWordpress=1; UPDATE SubFamilias SET CDU_ExportaWordpress=1; UPDATE Marcas SET CDU_ExportaWordpress=1; UPDATE Artigo SET CDU_ExportaWordpress=1 WHERE Artigo IN ('A1','A2');");
                var J = Janela(Motor, "ChkArtigos");
                Apoio.Clica(J, "BtnIntegrar");
                Assert.Equal(2, Loja.Lista("products").Count);
                // Mais produtos do que uma página da loja: saem todos.
                for (int i = 0; i < 11; i++) Loja.Cria("products", "{\"product\":{\"title\":\"Outro " + i + "\"}}");

                // Answers are consumed in order, so they must match the order in which the
                // clearing dialogs appear.
                foreach (var Botao in new[] { "Yes", "OK", "Yes", "OK" }) Apoio.Responde(Botao);
                Apoio.Clica(J, "BtnLimparSync");

                Assert.Equal(0, Apoio.PassosPorFazer);
                Assert.Empty(Loja.Lista("products"));
                Assert.Empty(Loja.Lista("product_categories"));
                Assert.Empty(Loja.Lista("product_tags"));
                Assert.Equal(new[] { "standard" }, Loja.Lista("tax_classes").Select(c => (string)c["slug"]));
                // Articles must lose both their stored id and their export flag; families are only
                // checked for the id.
                Assert.Equal(0L, Apoio.Valor("SELECT count(*) FROM Artigo WHERE CDU_IDWordpress<>'0' OR CDU_ExportaWordpress<>0"));
                Assert.Equal(0L, Apoio.Valor("SELECT count(*) FROM Familias WHERE CDU_IDWordpress<>'0'"));
                Assert.Equal(0L, Apoio.Valor("SELECT count(*) FROM TDU_SyncWordpress"));
                J.Close();
            }
        }
    }
}
