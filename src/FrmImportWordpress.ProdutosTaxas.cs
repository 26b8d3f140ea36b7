/*
 * Sends ERP items and VAT rates to an online shop's REST API from inside the import form.
 * IntegrateProduct turns one item, its price row and category, tag and tax class values resolved
 * by the caller into a Product payload. DocumentosProduto and ImagensProduto then attach files,
 * and the product is created or updated depending on whether the item already carries a stored
 * shop id. IntegraTaxasIva lists the VAT codes used by exportable items and passes each one to
 * IntegrateTax, which creates a tax class when none is stored and then creates or updates the rate
 * under it. Form checkboxes and clsDadosWordpress settings steer what is sent, results are
 * recorded through ActualizaSyncWordpress, and request failures are written with DaLog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ServiceModel;
using ErpBS100;
using StdBE100;
using BasBE100;
using VndBE100;
using StdPlatBS100;
using IBasBS100;
using IVndBS100;
using InvBE100;
using IInvBS100;
using CmpBE100;
using IIntBS100;
using ICmpBS100;
using JoeBlogs;
using System.Data;
using System.Security.Cryptography;
using ErpDS100;
using IntBE100;
using FluentFTP;
using System.Transactions;



namespace Drarotro.Wordpress.Extensibility
{
    public partial class FrmImportWordpress : Form
    {
        /// <summary>
        /// IDFamilia, IDSubFamilia and IDMarca are shop-side ids where 0 means none. ClasseIva is
        /// sent unchanged as tax_class, and an empty value leaves the tax fields unset.
        /// </summary>
        private void IntegrateProduct(BasBEArtigo Artigo, BasBEArtigoMoeda ArtigoMoeda, Int32 IDFamilia, Int32 IDSubFamilia, Int32 IDMarca, string ClasseIva, ref string Erros)
        {
            string Retorno = "";
            string CDU_IDWordpress = "";
            // Erros is only cleared here; errors from the requests are reported through DaLog
            // instead.
            Erros = "";
            StdBECampos Campos = Artigo.CamposUtil;

            // User fields are matched by upper-casing their names, so any casing works. If a name
            // appeared twice, the last value would win. An empty or "0" id later selects the
            // create path.
            foreach (StdBECampo Campo in Campos)
            {
                if (Campo.Nome.ToUpper() == "CDU_IDWORDPRESS") CDU_IDWordpress = Campo.Valor.ToString();
            }

            Product ProdutoWooCommerce = new Product();
            // The SKU is the item code and is also the key passed to ActualizaSyncWordpress and
            // DaLog below.
            ProdutoWooCommerce.sku = Artigo.Artigo;
            
            // With the description box unchecked, title and descriptions are left unset, so an
            // update keeps the shop's current text.
            if (ChkArtigosDescricao.Checked)
            {
                if (clsDadosWordpress.UtilizaIdiomas)
                {
                    // Starts each field empty because every language appends its own segment
                    // below.
                    ProdutoWooCommerce.title = "";
                    ProdutoWooCommerce.short_description = "";
                    ProdutoWooCommerce.description = "";

                    BasBEArtigoIdiomas ArtigoIdiomas = Motor.Base.ArtigosIdiomas.ListaArtigosIdiomas(Artigo.Artigo);

                    foreach (BasBEArtigoIdioma ArtigoIdioma in ArtigoIdiomas)
                    {
                        // Each language adds a segment prefixed with its lower-cased code, and
                        // newlines become <br>. For example, PT "Cadeira" and EN "Chair" give
                        // "[:pt]Cadeira[:en]Chair".
                        ProdutoWooCommerce.title = ProdutoWooCommerce.title + "[:" + ArtigoIdioma.Idioma.ToLower() + "]" + ArtigoIdioma.Descricao.Replace(System.Environment.NewLine, "<br>");
                        ProdutoWooCommerce.short_description = ProdutoWooCommerce.short_description + "[:" + ArtigoIdioma.Idioma.ToLower() + "]" + ArtigoIdioma.Caracteristicas.Replace(System.Environment.NewLine, "<br>");
                        ProdutoWooCommerce.description = ProdutoWooCommerce.description + "[:" + ArtigoIdioma.Idioma.ToLower() + "]" + ArtigoIdioma.DescricaoComercial.Replace(System.Environment.NewLine, "<br>");
                    }
                }
                else
                {
                    // Without languages, all three text fields receive the same item description.
                    ProdutoWooCommerce.short_description = Artigo.Descricao.Replace(System.Environment.NewLine, "<br>");
                    ProdutoWooCommerce.description = Artigo.Descricao.Replace(System.Environment.NewLine, "<br>");
                    ProdutoWooCommerce.title = Artigo.Descricao.Replace(System.Environment.NewLine, "<br>");
                }
                // Set together with the <br> replacements made above.
                ProdutoWooCommerce.enable_html_short_description = true;
                ProdutoWooCommerce.enable_html_description = true;
            }

            if (ChkArtigosPrecos.Checked)
            {
                // Both price and regular_price come from the configured base table, so "PVP3" uses
                // PVP3. Any name outside PVP1 to PVP6, including an empty one, uses PVP1.
                switch (clsDadosWordpress.TabelaPVP)
                {
                    case "PVP1":
                        ProdutoWooCommerce.price = Convert.ToDecimal(ArtigoMoeda.PVP1);
                        ProdutoWooCommerce.regular_price = Convert.ToDecimal(ArtigoMoeda.PVP1);
                        break;
                    case "PVP2":
                        ProdutoWooCommerce.price = Convert.ToDecimal(ArtigoMoeda.PVP2);
                        ProdutoWooCommerce.regular_price = Convert.ToDecimal(ArtigoMoeda.PVP2);
                        break;
                    case "PVP3":
                        ProdutoWooCommerce.price = Convert.ToDecimal(ArtigoMoeda.PVP3);
                        ProdutoWooCommerce.regular_price = Convert.ToDecimal(ArtigoMoeda.PVP3);
                        break;
                    case "PVP4":
                        ProdutoWooCommerce.price = Convert.ToDecimal(ArtigoMoeda.PVP4);
                        ProdutoWooCommerce.regular_price = Convert.ToDecimal(ArtigoMoeda.PVP4);
                        break;
                    case "PVP5":
                        ProdutoWooCommerce.price = Convert.ToDecimal(ArtigoMoeda.PVP5);
                        ProdutoWooCommerce.regular_price = Convert.ToDecimal(ArtigoMoeda.PVP5);
                        break;
                    case "PVP6":
                        ProdutoWooCommerce.price = Convert.ToDecimal(ArtigoMoeda.PVP6);
                        ProdutoWooCommerce.regular_price = Convert.ToDecimal(ArtigoMoeda.PVP6);
                        break;
                    default:
                        ProdutoWooCommerce.price = Convert.ToDecimal(ArtigoMoeda.PVP1);
                        ProdutoWooCommerce.regular_price = Convert.ToDecimal(ArtigoMoeda.PVP1);
                        break;
                }
                // When the promotional table differs from the base one (an empty or unknown name
                // falls back to PVP1), price is overwritten with the promotional value and
                // sale_price is set; regular_price keeps the base table value. For example, with
                // PVP1 at 10 and PVP2 at 8 as promo, regular_price is 10 and price and sale_price
                // are 8.
                if (clsDadosWordpress.TabelaPVP != clsDadosWordpress.TabelaPVPPromo)
                {
                    switch (clsDadosWordpress.TabelaPVPPromo)
                    {
                        case "PVP1":
                            ProdutoWooCommerce.price = Convert.ToDecimal(ArtigoMoeda.PVP1);
                            ProdutoWooCommerce.sale_price = Convert.ToDecimal(ArtigoMoeda.PVP1);
                            break;
                        case "PVP2":
                            ProdutoWooCommerce.price = Convert.ToDecimal(ArtigoMoeda.PVP2);
                            ProdutoWooCommerce.sale_price = Convert.ToDecimal(ArtigoMoeda.PVP2);
                            break;
                        case "PVP3":
                            ProdutoWooCommerce.price = Convert.ToDecimal(ArtigoMoeda.PVP3);
                            ProdutoWooCommerce.sale_price = Convert.ToDecimal(ArtigoMoeda.PVP3);
                            break;
                        case "PVP4":
                            ProdutoWooCommerce.price = Convert.ToDecimal(ArtigoMoeda.PVP4);
                            ProdutoWooCommerce.sale_price = Convert.ToDecimal(ArtigoMoeda.PVP4);
                            break;
                        case "PVP5":
                            ProdutoWooCommerce.price = Convert.ToDecimal(ArtigoMoeda.PVP5);
                            ProdutoWooCommerce.sale_price = Convert.ToDecimal(ArtigoMoeda.PVP5);
                            break;
                        case "PVP6":
                            ProdutoWooCommerce.price = Convert.ToDecimal(ArtigoMoeda.PVP6);
                            ProdutoWooCommerce.sale_price = Convert.ToDecimal(ArtigoMoeda.PVP6);
                            break;
                        default:
                            ProdutoWooCommerce.price = Convert.ToDecimal(ArtigoMoeda.PVP1);
                            ProdutoWooCommerce.sale_price = Convert.ToDecimal(ArtigoMoeda.PVP1);
                            break;
                    }
                }
            }
            if (clsDadosWordpress.IntegraStocks)
            {
                // Stock quantity is sent only when stock integration is on; otherwise the shop is
                // told not to track stock.
                ProdutoWooCommerce.managing_stock = true;
                ProdutoWooCommerce.stock_quantity = Artigo.StkActual;
            }
            else
                ProdutoWooCommerce.managing_stock = false;

            if (clsDadosWordpress.IntegraTaxasIva)
            {
                // A tax class is set only when the caller supplies a non-empty class name.
                if (ClasseIva.Length>0)
                {
                    ProdutoWooCommerce.tax_status = "taxable";
                    ProdutoWooCommerce.tax_class = ClasseIva;
                }
            }

            if (ChkArtigosRascunho.Checked)
                ProdutoWooCommerce.status = "draft";
            else
                ProdutoWooCommerce.status = "publish";

            // in_stock is set to true whatever StkActual holds.
            ProdutoWooCommerce.in_stock = true;

            if (IDFamilia!=0)
            {
                // A sub-family is sent only together with its family, and the family id comes
                // first. A sub-family with a family of 0 is dropped.
                if (IDSubFamilia != 0)
                {
                    List<int> idFamiliaList = new List<int> { IDFamilia, IDSubFamilia };
                    ProdutoWooCommerce.categories = idFamiliaList.Cast<Object>().ToList();
                }
                else
                {
                    List<int> idFamiliaList = new List<int> { IDFamilia };
                    ProdutoWooCommerce.categories = idFamiliaList.Cast<Object>().ToList();
                }                
            }

            if (IDMarca != 0)
            {
                // The brand id is sent as the product's only tag.
                List<int> idMarcaList = new List<int> { IDMarca };
                ProdutoWooCommerce.tags = idMarcaList.Cast<Object>().ToList();
            }
            // ToString uses the current culture, so 1.5 may be sent as "1,5" under a Portuguese
            // culture.
            ProdutoWooCommerce.weight = Artigo.Peso.ToString();

            if (Artigo.ArtigoSubstituto != "")
            {
                // The substitute item becomes a related product only if it is itself flagged for
                // export and already holds a non-zero shop id.
                if (Utils.FBool(Motor.Base.Artigos.DaValorAtributo(Artigo.ArtigoSubstituto,"CDU_ExportaWordpress")))
                {
                    int ID_Wordpress = Utils.FInt(Motor.Base.Artigos.DaValorAtributo(Artigo.ArtigoSubstituto, "CDU_IDWORDPRESS"));
                    if (ID_Wordpress != 0)
                    {
                        List<int> Substituto_IdsList = new List<int> { ID_Wordpress };
                        ProdutoWooCommerce.related_ids = Substituto_IdsList;
                    }
                }                                
            }

            if (Artigo.ArtigoAssociado != "")
            {
                // The associated item follows the same rule and is sent as an upsell.
                if (Utils.FBool(Motor.Base.Artigos.DaValorAtributo(Artigo.ArtigoAssociado, "CDU_ExportaWordpress")))
                {
                    int ID_Wordpress = Utils.FInt(Motor.Base.Artigos.DaValorAtributo(Artigo.ArtigoAssociado, "CDU_IDWORDPRESS"));
                    if (ID_Wordpress != 0)
                    {
                        List<int> Associado_IdsList = new List<int> { ID_Wordpress };
                        ProdutoWooCommerce.upsell_ids = Associado_IdsList;
                    }
                }
            }
            string COMPRIMENTOWOO = "";
            string LARGURAWOO = "";
            string ALTURAWOO = "";
            // The dimension fields are read from the same user fields as the id above.
            foreach (StdBECampo Campo in Campos)
            {
                if (Campo.Nome.ToUpper() == "CDU_COMPRIMENTOWOO") COMPRIMENTOWOO = Campo.Valor.ToString();
                if (Campo.Nome.ToUpper() == "CDU_LARGURAWOO") LARGURAWOO = Campo.Valor.ToString();
                if (Campo.Nome.ToUpper() == "CDU_ALTURAWOO") ALTURAWOO = Campo.Valor.ToString();
            }
            // Dimensions are attached only if at least one is filled, and any missing one is sent
            // as an empty string. Such a product is also marked as not virtual.
            if (COMPRIMENTOWOO != "" || LARGURAWOO != "" || ALTURAWOO != "") {
                DimensionList dimensions = new DimensionList();
                dimensions.height= ALTURAWOO;
                dimensions.length = COMPRIMENTOWOO;
                dimensions.width = LARGURAWOO;
                ProdutoWooCommerce.dimensions = dimensions;
                ProdutoWooCommerce.@virtual = false;
            }

            // DocumentosProduto fills the downloads list by reference, and a non-empty list marks
            // the product as downloadable.
            DocumentosProduto(ref ProdutoWooCommerce);
            if (ProdutoWooCommerce.downloads.Count > 0)
            {
                ProdutoWooCommerce.downloadable = true;
            }
            
            // The first image filled in by ImagensProduto also becomes the featured image.
            ImagensProduto(ref ProdutoWooCommerce);
            if (ProdutoWooCommerce.images.Count > 0)
            {
                ProdutoWooCommerce.featured_src = ProdutoWooCommerce.images.ElementAt(0).src;
            }
 
            try
            {
                // A stored id that is non-empty and not "0" means the product already exists, so
                // its URL is used to update it. Otherwise the product is created.
                if (CDU_IDWordpress.Length > 0 && CDU_IDWordpress != "0")
                {
                    Retorno = SendHttpClientRequest(clsDadosWordpress.wordpress_API + "products/" + CDU_IDWordpress, RequestMethod.POST, ProdutoWooCommerce);
                    // Keeps the text after the first ':' and drops the last character, unwrapping
                    // a one-property JSON wrapper. For example, {"product":{...}} becomes {...}.
                    Retorno = Retorno.Substring((Retorno.IndexOf(':') + 1), (Retorno.Length - Retorno.IndexOf(':') - 2));

                    // The parsed response supplies the ids the shop assigned to images and
                    // downloads, which are recorded before the item's sync state.
                    Product wooProduct = DeserializeJSon<Product>(Retorno);
                    if (wooProduct.images.Count > 0)
                    {
                        ActualizaIDsImagensProduto(ref wooProduct);
                    }
                    if (wooProduct.downloads.Count>0)
                    {
                        ActualizaIDsDocumentosProduto(ref wooProduct);
                    }
                    
                    // On update, the stored id is recorded rather than the id in the response.
                    ActualizaSyncWordpress("Artigo", ProdutoWooCommerce.sku, CDU_IDWordpress, "", "", "");
                    DaLog("Artigo Atualizado - " + ProdutoWooCommerce.sku);
                }
                else
                {
                    Retorno = SendHttpClientRequest(clsDadosWordpress.wordpress_API + "products", RequestMethod.POST, ProdutoWooCommerce);
                    Retorno = Retorno.Substring((Retorno.IndexOf(':') + 1), (Retorno.Length-Retorno.IndexOf(':')-2));

                    Product wooProduct = DeserializeJSon<Product>(Retorno);
                    if (wooProduct.images.Count > 0)
                    {
                        ActualizaIDsImagensProduto(ref wooProduct);
                    }
                    if (wooProduct.downloads.Count > 0)
                    {
                        ActualizaIDsDocumentosProduto(ref wooProduct);
                    }

                    // On create, the id assigned by the shop is recorded so that the next run
                    // takes the update path.
                    ActualizaSyncWordpress("Artigo", ProdutoWooCommerce.sku, wooProduct.id.ToString(), "", "", "");
                    DaLog("Artigo Sincronizado - " + ProdutoWooCommerce.sku);                    
                }

            }
            catch (Exception Ex)
            {
                // Errors in the request, parsing or recording are logged and do not propagate to
                // the caller.
                DaLog("Ocorreu um Erro - Artigo - " + ProdutoWooCommerce.sku + " - " +TrataErro(Ex.ToString()));
            }
        }

        /// <summary>
        /// Syncs every VAT code used by at least one exportable item. Each code is sent once
        /// because the query uses DISTINCT.
        /// </summary>
        void IntegraTaxasIva()
        {
            string Erros = "";
            string lSql = "";
            BasBEIva Iva = new BasBEIva();

            DaLog(" ***************** Sincronização de Taxas de Iva - Iniciada ***************** ");

            // Only items with TratamentoDim 0 or 2 and CDU_ExportaWordpress equal to 1 count. A
            // null flag is treated as 0, and NOLOCK reads do not wait on locks.
            lSql = " ";
            lSql += " select Distinct IVA.IVA";
            lSql += " from Iva WITH (NOLOCK)";
            lSql += " INNER JOIN Artigo WITH (NOLOCK) ON Iva.Iva=Artigo.Iva";
            lSql += " Where Artigo.TratamentoDim in (0,2)";
            lSql += " AND isnull(Artigo.CDU_ExportaWordpress,0)=1";
            lSql += " order by Iva.IVA";

            StdBELista objListaIva = Motor.Consulta(lSql);
            // The cursor is moved to the start before checking for an empty result, so an empty
            // list is logged instead of looping.
            objListaIva.NoInicio();
            if (objListaIva.NoFim())
                DaLog("Não existem Taxas de Iva para sincronizar");
            else
            {
                while (!(objListaIva.NoFim()))
                {
                    // Edita loads the full VAT record, including the user fields that IntegrateTax
                    // reads for the stored ids.
                    Iva = Motor.Base.Iva.Edita(objListaIva.Valor(0).ToString());
                    // The same Erros string is passed to every call, and IntegrateTax resets it
                    // each time.
                    IntegrateTax(Iva, ref Erros);
                    objListaIva.Seguinte();
                }
            }
            DaLog(" ***************** Sincronização de Taxas de Iva - Finalizada ***************** ");
        }

        /// <summary>
        /// Requires the class step to finish first, because the rate is sent under
        /// CDU_IDWordpressClass.
        /// </summary>
        private void IntegrateTax(BasBEIva Taxa, ref string Erros)
        {
            string Retorno = "";
            string CDU_IDWordpress = "";
            string CDU_IDWordpressClass = "";
            Erros = "";
            StdBECampos Campos = Taxa.CamposUtil;
            // Reads the stored rate id and class identifier, matching names case-insensitively as
            // for products.
            foreach (StdBECampo Campo in Campos)
            {
                if (Campo.Nome.ToUpper() == "CDU_IDWORDPRESS") CDU_IDWordpress = Campo.Valor.ToString();
                if (Campo.Nome.ToUpper() == "CDU_IDWORDPRESSCLASS") CDU_IDWordpressClass = Campo.Valor.ToString();

            }
            
            Tax_Class ClasseWoo = new Tax_Class();
            ClasseWoo.name = Taxa.Descricao;
            try
            {
                try
                {
                    // A class is created only when none is stored, so an existing class is never
                    // renamed.
                    if (CDU_IDWordpressClass.Length == 0)
                    {
                        Retorno = SendHttpClientRequest(clsDadosWordpress.wordpress_API + "taxes/classes", RequestMethod.POST, ClasseWoo);
                        Retorno = Retorno.Substring((Retorno.IndexOf(':') + 1), (Retorno.Length - Retorno.IndexOf(':') - 2));

                        Tax_Class ClasseWooCriada = DeserializeJSon<Tax_Class>(Retorno);
                        
                        // The class name returned by the shop, not a numeric id, is stored and
                        // used as the rate's class.
                        CDU_IDWordpressClass = ClasseWooCriada.name;

                        ActualizaSyncWordpress("IVAClasse", Taxa.IVA, CDU_IDWordpressClass, "", "", "");
                        DaLog("Classe de Iva Sincronizada - " + Taxa.IVA);
                    }
                }
                // A class that could not be created is logged by the outer catch, and no rate is
                // sent without it.
                catch (Exception) { throw; }

                Tax TaxaIvaWoo = new Tax();
                TaxaIvaWoo.@class = CDU_IDWordpressClass;
                TaxaIvaWoo.name = Taxa.Descricao;
                // Formatted with the current culture, as with product weight.
                TaxaIvaWoo.rate = Taxa.Taxa.ToString();
                // Every rate is sent for Portugal and is not applied to shipping.
                TaxaIvaWoo.country = "PT";
                TaxaIvaWoo.shipping = false;

                try
                {
                    // Uses the same rule as for products: a non-empty stored id other than "0"
                    // updates the rate, otherwise it is created.
                    if (CDU_IDWordpress.Length > 0 && CDU_IDWordpress != "0")
                    {
                        Retorno = SendHttpClientRequest(clsDadosWordpress.wordpress_API + "taxes/" + CDU_IDWordpress, RequestMethod.POST, TaxaIvaWoo);
                        Retorno = Retorno.Substring((Retorno.IndexOf(':') + 1), (Retorno.Length - Retorno.IndexOf(':') - 2));

                        Tax TaxaWoo = DeserializeJSon<Tax>(Retorno);
                        // The id from the response is recorded even on update.
                        CDU_IDWordpress= TaxaWoo.id.ToString();
                        ActualizaSyncWordpress("IVA", Taxa.IVA, CDU_IDWordpress, "", "", "");
                        DaLog("Taxa de Iva Atualizada - " + Taxa.IVA);
                    }
                    else
                    {
                        Retorno = SendHttpClientRequest(clsDadosWordpress.wordpress_API + "taxes", RequestMethod.POST, TaxaIvaWoo);
                        Retorno = Retorno.Substring((Retorno.IndexOf(':') + 1), (Retorno.Length - Retorno.IndexOf(':') - 2));

                        Tax TaxaWooCriada = DeserializeJSon<Tax>(Retorno);
                        CDU_IDWordpress = TaxaWooCriada.id.ToString();

                        ActualizaSyncWordpress("IVA", Taxa.IVA, CDU_IDWordpress, "", "", "");
                        DaLog("Taxa de Iva Sincronizada - " + Taxa.IVA);
                    }

                }
                catch (Exception Ex)
                {
                    // A failed rate is logged under "IVA" while the class result stays recorded.
                    DaLog("Ocorreu um Erro - IVA - " + Taxa.IVA + " - " + TrataErro(Ex.ToString()));
                }
            }
            catch (Exception Ex)
            {
                // Reached for errors creating the class and for errors outside the two inner blocks.
                DaLog("Ocorreu um Erro - IVAClasse - " + Taxa.IVA + " - " + TrataErro(Ex.ToString()));
            }

        }


        /// <summary>
        /// Records the file and name of each returned download against the product's SKU. Downloads
        /// without a file are skipped.
        /// </summary>
        private void ActualizaIDsDocumentosProduto(ref Product Produto)
        {
            foreach (var Download in Produto.downloads)
            {
                if (Download.file != null)
                {
                    ActualizaSyncWordpress("AnexosDocumentosUpdate", Produto.sku, Download.file, "", Download.name, "");
                }                
            }
        }

        /// <summary>
        /// Records the id and src the shop assigned to each image, matched by product, title and
        /// original file name. Images without an id, or with id 0, are skipped.
        /// </summary>
        private void ActualizaIDsImagensProduto(ref Product Produto)
        {
            foreach (var Imagem in Produto.images)
            {
                if (Imagem.id!=null && Imagem.id != 0)
                {
                    // Arguments are passed in the order src, id, SKU, title, alt, which differs
                    // from the product and download calls.
                    ActualizaSyncWordpress("AnexosImagensUpdate", Imagem.src, Imagem.id.ToString(), Produto.sku, Imagem.title,Imagem.alt);
                }
            }
        }

    }
}
