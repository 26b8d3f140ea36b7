/*
 * Links ERP master data to a WooCommerce shop through its REST API. The Integrar button runs each
 * ticked step in a fixed order: families with their subfamilies, then brands, articles, clients
 * and orders. Other buttons flag every family, subfamily, brand or article for export with one
 * bulk SQL update each. The clear button resets the sync markers in the database and can then
 * delete tax classes, products, categories and tags on the site. Brands become product tags and
 * families become product categories; each is posted only when it has no stored shop id.
 */
using ErpBS100;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using StdBE100;
using StdPlatBS100;
using BasBE100;

namespace Drarotro.Wordpress.Extensibility
{
    public partial class FrmImportWordpress : Form
    {
        /// <summary>
        /// Families and brands run before articles within one click, and ticking articles also
        /// ticks both of them. The removal prompt is shown only when articles were integrated in
        /// this same click.
        /// </summary>
        private void BtnIntegrar_Click(object sender, EventArgs e)
        {
            GravaDefinicoes();

            if (ChkFamilias.Checked)
            {
                IntegraFamilias();
            }

            if (ChkMarcas.Checked)
            {
                IntegraMarcas();
            }

            if (ChkArtigos.Checked)
            {
                IntegraArtigos();

                try
                {
                    // Counts articles no longer flagged for export that still carry a shop id,
                    // meaning they were sent before and have since been unflagged. A null
                    // CDU_IDWORDPRESS counts as '0', so articles never sent are not counted.
                    int QtdArtigosRemover = int.Parse(DaValorAtributo("select Count(*) as Qtd From Artigo WITH (NOLOCK) Where isnull(Artigo.CDU_ExportaWordpress,0)=0 AND isnull(Artigo.CDU_IDWORDPRESS,'0')<>'0'"));

                    // A count of zero skips the dialog entirely, so the user is asked only when
                    // there is something to remove.
                    if (QtdArtigosRemover > 0)
                    {
                        DialogResult Resposta = MessageBox.Show("Deseja Eliminar, do site, os artigos cuja integração foi removida?", "Eliminar Conteúdos do Site", MessageBoxButtons.YesNo);

                        if (Resposta == DialogResult.Yes)
                        {
                            EliminaArtigosIntegrados();
                        }
                    }
                }
                catch (Exception)
                {
                    DaLog("Ocorreu um erro a obter lista de artigos a remover do site");
                }
            }

            if (ChkClientes.Checked)
            {
                IntegraClientes();
            }

            if (ChkEncomendas.Checked)
            {
                IntegraEncomendas();
            }
        }

        private void BtnAtivarArtigos_Click(object sender, EventArgs e)
        {
            // Nothing is written unless the user answers Yes.
            DialogResult Resposta = MessageBox.Show("Confirma que deseja Ativar todos os artigos?", "Ativar Artigos", MessageBoxButtons.YesNo);

            if (Resposta == DialogResult.Yes)
            {
                // The update has no WHERE clause, so it flags every article, including those
                // already sent.
                string Comando = "Update Artigo Set CDU_ExportaWordpress='1'";

                Utils.ExecutaSql(Comando);

                DaLog("Todos os Artgos Ativados");
            }
        }

        private void BtnAtivarFamilias_Click(object sender, EventArgs e)
        {
            DialogResult Resposta = MessageBox.Show("Confirma que deseja Ativar todas as Famílias e Sub/Famílias?", "Ativar Famílias", MessageBoxButtons.YesNo);

            if (Resposta == DialogResult.Yes)
            {
                // Families and subfamilies are flagged by two separate updates. If the second one
                // fails, families stay flagged while subfamilies do not.
                string Comando = "Update Familias Set CDU_ExportaWordpress='1'";
                Utils.ExecutaSql(Comando);

                DaLog("Todas as Familias Ativadas");

                Comando = "Update SubFamilias Set CDU_ExportaWordpress='1'";
                Utils.ExecutaSql(Comando);

                DaLog("Todas as Subfamilias Ativadas");
            }
        }

        private void BtnAtivarMarcas_Click(object sender, EventArgs e)
        {
            DialogResult Resposta = MessageBox.Show("Confirma que deseja Ativar todas as Marcas?", "Ativar Marcas", MessageBoxButtons.YesNo);

            if (Resposta == DialogResult.Yes)
            {
                string Comando = "Update Marcas Set CDU_ExportaWordpress='1'";
                Utils.ExecutaSql(Comando);

                DaLog("Todas as Marcas Ativadas");
            }
        }

        private void BtnConfigWordpress_Click(object sender, EventArgs e)
        {
            // Motor and Plataforma are passed by ref, so the settings form works on the same
            // engine objects this form uses.
            FrmConfigWordpress frmConfigWordpress = new FrmConfigWordpress(ref Motor, ref Plataforma);
            frmConfigWordpress.Activate();
            frmConfigWordpress.ShowDialog();

            // Runs only after the modal dialog has closed.
            DaDadosWordPress();
        }

        private void ChkArtigos_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the dependent options in step with the article option in both directions, so
            // unticking articles also unticks families and brands.
            ChkArtigosDescricao.Checked = ChkArtigos.Checked;
            ChkArtigosPrecos.Checked = ChkArtigos.Checked;
            ChkFamilias.Checked = ChkArtigos.Checked;
            ChkMarcas.Checked = ChkArtigos.Checked;
            ChkArtigosRascunho.Checked = ChkArtigos.Checked;
        }

        private void BtnLimparSync_Click(object sender, EventArgs e)
        {
            // The database is cleared first and without any further prompt. The site is handled
            // separately afterwards and only on a second confirmation.
            DialogResult Resposta = MessageBox.Show("Confirma que deseja Limpar toda a informação referente ás sincronizações?", "Limpar Integrações", MessageBoxButtons.YesNo);

            if (Resposta == DialogResult.Yes)
            {
                //Anexos
                string Comando = " Update Anexos Set CDU_IDWordpress='0', CDU_LinkWordpress=NULL";
                // Each statement runs on its own with no surrounding transaction. A failure
                // partway leaves the earlier tables already reset.
                Utils.ExecutaSql(Comando);

                //Artigos
                Comando = " Update Artigo Set CDU_ExportaWordpress='0', CDU_IDWordpress='0'";
                Utils.ExecutaSql(Comando);

                //Documentos de Venda
                Comando = " Update CabecDoc Set CDU_IDWordpress='0'";
                Utils.ExecutaSql(Comando);

                //Clientes
                // Stored shop passwords for clients are also dropped here, not only the ids.
                Comando = " Update Clientes Set CDU_ExportaWordpress='0', CDU_IDWordpress='0', CDU_PasswordWordpress=NULL";
                Utils.ExecutaSql(Comando);

                //Entidade Externas
                Comando = " Update EntidadesExternas Set CDU_ExportaWordpress='0', CDU_IDWordpress='0', CDU_PasswordWordpress=NULL";
                Utils.ExecutaSql(Comando);

                //Familias
                Comando = " Update Familias Set CDU_ExportaWordpress='0', CDU_IDWordpress='0'";
                Utils.ExecutaSql(Comando);

                //SubFamilias
                Comando = " Update SubFamilias Set CDU_ExportaWordpress='0', CDU_IDWordpress='0'";
                Utils.ExecutaSql(Comando);

                //Marcas
                Comando = " Update Marcas Set CDU_ExportaWordpress='0', CDU_IDWordpress='0'";
                Utils.ExecutaSql(Comando);

                //Modelos
                Comando = " Update Modelos Set CDU_ExportaWordpress='0', CDU_IDWordpress='0'";
                Utils.ExecutaSql(Comando);

                //IVA
                Comando = " Update IVA Set CDU_IDWordpress='0', CDU_IDWordpressClass='0'";
                Utils.ExecutaSql(Comando);

                //Wordpress SYNC
                // Removes every row of the sync table, not just the markers on the entities above.
                Comando = " DELETE FROM TDU_SyncWordpress";
                Utils.ExecutaSql(Comando);

                MessageBox.Show("Todos os dados de Integração foram limpos da Base de Dados.");

                DaLog("Todos os Dados de Integração Limpos - Base de Dados");

                // If the user answers No, the shop keeps all its data while every local id has
                // already been reset. A later integration would then post those records again.
                DialogResult RespostaSite = MessageBox.Show("Deseja eliminar os dados existentes no Site?", "Limpar Integrações", MessageBoxButtons.YesNo);

                if (RespostaSite == DialogResult.Yes)
                {
                    // All four site clears share one try block, so an exception in one skips the
                    // clears that follow it.
                    try
                    {
                        // Tax classes are cleared first, then products, then the categories and
                        // tags the products used.
                        ClearWoocommerceTaxes();
                        ClearWoocommerceProducts();
                        ClearWoocommerceProductCategories();
                        ClearWoocommerceProductTags();

                        MessageBox.Show("Todos os dados de Integração foram limpos do Site");

                        DaLog("Todos os Dados de Integração Limpos - Site");
                    }
                    catch (Exception Erro1)
                    {
                        DaLog("Ocorreu um Erro a Eliminar os dados do Site - " + TrataErro(Erro1.ToString()));
                    }
                }

                DaLog("Todos os Dados de Integração Limpos");

                // Runs whether or not the site was cleared, including after a logged site error.
                Inicializa();
            }
        }

        private void BtnLimparLog_Click(object sender, EventArgs e)
        {
            TxtLog.Text = "";
        }

        private void ClearWoocommerceTaxes()
        {
            // Lists tax classes and deletes each by slug. The class with slug "standard" is never
            // deleted.
            string JsonClassesIva = "";

            JsonClassesIva = SendHttpClientRequest<string>(clsDadosWordpress.wordpress_API + "taxes/classes", RequestMethod.GET, string.Empty);
            // Keeps the text after the first colon and drops the last character. For {"a":[1]} the
            // colon is at index 4, so the start is 5 and the length is 9-4-2=3, giving [1]. A
            // response with no colon gives IndexOf -1: the start is 0 and the length is L-1, so
            // only the last character is dropped.
            JsonClassesIva = JsonClassesIva.Substring(JsonClassesIva.IndexOf(":") + 1, JsonClassesIva.Length - JsonClassesIva.IndexOf(":") - 2);
            Tax_Class_List ListaTax_Classes = DeserializeJSon<Tax_Class_List>(JsonClassesIva);

            foreach (Tax_Class Tax_Classe in ListaTax_Classes)
            {
                if (Tax_Classe.slug != "standard")
                    SendHttpClientRequest<string>(clsDadosWordpress.wordpress_API + "taxes/classes/" + Tax_Classe.slug, RequestMethod.DELETE, string.Empty);
            }
        }

        /// <summary>
        /// Deletes each product listed in a single GET response, asked with no page limit.
        /// </summary>
        private void ClearWoocommerceProducts()
        {
            string JsonProdutos = "";

            // The filter[limit] of -1 is sent as an extra request parameter, while the category
            // and tag listings send none.
            JsonProdutos = SendHttpClientRequest<string>(clsDadosWordpress.wordpress_API + "products", RequestMethod.GET, string.Empty, new Dictionary<string, string> { { "filter[limit]", "-1" } });
            JsonProdutos = JsonProdutos.Substring(JsonProdutos.IndexOf(":") + 1, JsonProdutos.Length - JsonProdutos.IndexOf(":") - 2);
            ProductList ListaProducts = DeserializeJSon<ProductList>(JsonProdutos);

            foreach (Product Produto in ListaProducts)
            {
                SendHttpClientRequest<string>(clsDadosWordpress.wordpress_API + "products/" + Produto.id, RequestMethod.DELETE, string.Empty);
            }
        }

        /// <summary>
        /// Deletes one product by shop id, using the same DELETE call that ClearWoocommerceProducts
        /// makes for each product in its loop.
        /// </summary>
        private void DeleteWoocommerceProduct(string id)
        {
            SendHttpClientRequest<string>(clsDadosWordpress.wordpress_API + "products/" + id, RequestMethod.DELETE, string.Empty);
        }

        private void ClearWoocommerceProductCategories()
        {
            string JsonCategories = "";

            // Only the categories returned by this one request are deleted. No further pages are
            // asked for.
            JsonCategories = SendHttpClientRequest<string>(clsDadosWordpress.wordpress_API + "products/categories", RequestMethod.GET, string.Empty);
            JsonCategories = JsonCategories.Substring(JsonCategories.IndexOf(":") + 1, JsonCategories.Length - JsonCategories.IndexOf(":") - 2);
            ProductCategoryList ListaCategorias = DeserializeJSon<ProductCategoryList>(JsonCategories);

            foreach (Product_Category Category in ListaCategorias)
            {
                SendHttpClientRequest<string>(clsDadosWordpress.wordpress_API + "products/categories/" + Category.id, RequestMethod.DELETE, string.Empty);
            }
        }

        private void ClearWoocommerceProductTags()
        {
            string JsonTags = "";

            // Same trimming and single-request pattern as the category clear, applied to product
            // tags.
            JsonTags = SendHttpClientRequest<string>(clsDadosWordpress.wordpress_API + "products/tags", RequestMethod.GET, string.Empty);
            JsonTags = JsonTags.Substring(JsonTags.IndexOf(":") + 1, JsonTags.Length - JsonTags.IndexOf(":") - 2);
            ProductTagList ListaTags = DeserializeJSon<ProductTagList>(JsonTags);

            foreach (Product_Tag Tag in ListaTags)
            {
                SendHttpClientRequest<string>(clsDadosWordpress.wordpress_API + "products/tags/" + Tag.id, RequestMethod.DELETE, string.Empty);
            }
        }

        /// <summary>
        /// Walks every brand flagged for export in brand-code order. It loads each one through the
        /// engine and hands it to IntegrateBrand, which can post it as a product tag.
        /// </summary>
        private void IntegraMarcas()
        {
            string Erros = "";
            string Query = "";
            BasBEMarca Marca = new BasBEMarca();

            DaLog(" ***************** Sincronização de Marcas - Inicializada ***************** ");

            Query = " ";
            Query += " select Marca ";
            Query += " from Marcas WITH (NOLOCK)";
            Query += " Where isnull(CDU_ExportaWordpress,0)=1";
            Query += " order by Marca";

            StdBELista objListaMarcas = Motor.Consulta(Query);

            objListaMarcas.NoInicio();
            while (!objListaMarcas.NoFim())
            {
                // Only the code is read from the query. The full brand record, with its user
                // fields, comes from Edita.
                Marca = Motor.Base.Marcas.Edita((objListaMarcas.Valor(0).ToString()));
                IntegrateBrand(Marca, ref Erros);

                objListaMarcas.Seguinte();
            }
            DaLog(" ***************** Sincronização de Marcas - Finalizada ***************** ");

            // Called once after the loop, not once per brand.
            CarregaLista("Marcas");
        }

        /// <summary>
        /// Returns nothing useful through Erros: it is set to empty on entry and never written
        /// again. Failures go to the log.
        /// </summary>
        private void IntegrateBrand(BasBEMarca Marca, ref string Erros)
        {
            string JsonTag = "";
            string ID = "";

            Erros = "";
            StdBECampos Campos = Marca.CamposUtil;

            // Scans the user fields for CDU_IDWORDPRESS, compared without regard to case. If
            // several match, the last one wins, and if none match, ID stays empty.
            foreach (StdBECampo Campo in Campos)
            {
                if (Campo.Nome.ToUpper() == "CDU_IDWORDPRESS")
                    ID = Campo.Valor.ToString();
            }

            Product_Tag Tag = new Product_Tag();
            Tag.name = Marca.Marca;
            Tag.description = Marca.Descricao;
            Tag.slug = Marca.Descricao;

            try
            {
                // An empty or "0" id means the brand was never sent. Any other id skips the
                // request, so an existing tag on the shop is neither updated nor checked.
                if (ID.Length == 0 || ID == "0")
                {
                    // The POST response is trimmed the same way as the listings before the created
                    // tag, with its new id, is read.
                    JsonTag = SendHttpClientRequest<Product_Tag>(clsDadosWordpress.wordpress_API + "products/tags", RequestMethod.POST, Tag);
                    JsonTag = JsonTag.Substring(JsonTag.IndexOf(":") + 1, JsonTag.Length - JsonTag.IndexOf(":") - 2);
                    Product_Tag TagCriada = DeserializeJSon<Product_Tag>(JsonTag);

                    // The stored sync record uses the brand code (Tag.name) as its key, along with
                    // the id the shop assigned.
                    ActualizaSyncWordpress("Marcas", Tag.name, TagCriada.id.ToString(), "", "", "");
                    DaLog("Marca Sincronizada - " + Tag.name);
                }
            }
            catch (Exception Erro1)
            {
                DaLog("Ocorreu um Erro - Marca - " + Tag.name + " - " + TrataErro(Erro1.ToString()));
            }
        }

        /// <summary>
        /// Each family is posted and then immediately followed by its own subfamilies, before the
        /// next family is read.
        /// </summary>
        private void IntegraFamilias()
        {
            string Erros = "";
            string Query = "";
            BasBEFamilia Familia = new BasBEFamilia();

            DaLog(" ***************** Sincronização de Famílias - Inicializada ***************** ");

            Query = " ";
            Query += " select Familia ";
            Query += " from Familias WITH (NOLOCK)";
            Query += " Where isnull(CDU_ExportaWordpress,0)=1";
            Query += " order by Familia";

            StdBELista objListaFamilias = Motor.Consulta(Query);

            objListaFamilias.NoInicio();
            while (!objListaFamilias.NoFim())
            {
                Familia = Motor.Base.Familias.Edita((objListaFamilias.Valor(0).ToString()));
                IntegrateFamily(Familia, ref Erros);
                // Subfamilies are looked up by the family code, whether or not the family post
                // above succeeded.
                IntegraSubFamilias(Familia.Familia);

                objListaFamilias.Seguinte();
            }

            DaLog(" ***************** Sincronização de Famílias - Finalizada ***************** ");

            // Called after all families and their subfamilies are done. Each IntegraSubFamilias
            // call has already made its own subfamily call.
            CarregaLista("Familias");
        }

        /// <summary>
        /// Selects the flagged subfamilies of one family, together with that family's stored shop
        /// id. It passes both to IntegrateSubFamily.
        /// </summary>
        private void IntegraSubFamilias(string Familia)
        {
            string Erros = "";
            string Query = "";
            BasBESubFamilia SubFamilia = new BasBESubFamilia();

            Query = " ";
            Query += " select SubFamilia, Familias.CDU_IDWORDPRESS as IDFamilia ";
            Query += " from SubFamilias WITH (NOLOCK)";
            Query += " INNER JOIN Familias WITH (NOLOCK) ON SubFamilias.Familia=Familias.Familia";
            Query += " Where isnull(SubFamilias.CDU_ExportaWordpress,0)=1";
            Query += " AND SubFamilias.Familia='{0}'";
            Query += " order by SubFamilia";
            // Doubles any single quote in the code before it goes into the SQL text, so A'B
            // becomes A''B. A null family code becomes an empty string, which matches no rows.
            Query = string.Format(Query, (Familia ?? "").Replace("'", "''"));

            StdBELista objListaSubFamilias = Motor.Consulta(Query);

            objListaSubFamilias.NoInicio();
            while (!objListaSubFamilias.NoFim())
            {
                // A subfamily is loaded by both its own code and its family code, because the
                // engine lookup needs both.
                SubFamilia = Motor.Base.Familias.EditaSubFamilia((objListaSubFamilias.Valor(0).ToString()), Familia);

                // The parent family's shop id is read from the Familias row; a family with no id
                // stored yet gives 0.
                IntegrateSubFamily(SubFamilia, Utils.FInt(objListaSubFamilias.Valor(1).ToString()), Familia, ref Erros);

                objListaSubFamilias.Seguinte();
            }
            // Runs once for each family, so with three families the subfamily list is loaded three
            // times.
            CarregaLista("SubFamilias");
        }

        /// <summary>
        /// Follows the same steps as IntegrateBrand, but posts to the products/categories endpoint
        /// and records the result under "Familias".
        /// </summary>
        private void IntegrateFamily(BasBEFamilia Familia, ref string Erros)
        {
            string JsonCategories = "";
            string ID = "";

            Erros = "";
            StdBECampos Campos = Familia.CamposUtil;

            foreach (StdBECampo Campo in Campos)
            {
                if (Campo.Nome.ToUpper() == "CDU_IDWORDPRESS")
                    ID = Campo.Valor.ToString();
            }

            Product_Category Category = new Product_Category();
            Category.name = Familia.Familia;
            Category.description = Familia.Descricao;
            Category.slug = Familia.Descricao;

            try
            {
                // A family that already has a shop id is skipped. Its subfamilies are still
                // processed afterwards by IntegraFamilias.
                if (ID.Length == 0 || ID == "0")
                {
                    JsonCategories = SendHttpClientRequest<Product_Category>(clsDadosWordpress.wordpress_API + "products/categories", RequestMethod.POST, Category);
                    JsonCategories = JsonCategories.Substring(JsonCategories.IndexOf(":") + 1, JsonCategories.Length - JsonCategories.IndexOf(":") - 2);
                    // The category id in the trimmed response is what gets stored. A response
                    // without it fails here and is caught below.
                    Product_Category CategoriaCriada = DeserializeJSon<Product_Category>(JsonCategories);

                    ActualizaSyncWordpress("Familias", Category.name, CategoriaCriada.id.ToString(), "", "", "");
                    DaLog("Familia Sincronizada - " + Category.name);
                }
            }
            catch (Exception Erro1)
            {
                DaLog("Ocorreu um Erro - Marca - " + Category.name + " - " + TrataErro(Erro1.ToString()));
            }
        }
    }
}
