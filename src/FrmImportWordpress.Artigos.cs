/*
 * Sends the items flagged for export in the ERP database to the website, one item at a time. It
 * first syncs VAT rates when that option is on. It then queries each item with the site IDs of its
 * family, subfamily and brand and its VAT class. For each row it loads the item record and its
 * base-currency price and passes them to IntegrateProduct, together with an error string shared by
 * the whole run. When a family, subfamily or brand the item has lacks a site ID, the user may
 * integrate it on the spot, and the new ID is read back from its table.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using ErpBS100;
using StdBE100;
using StdPlatBS100;
using BasBE100;
using IIntBS100;
using CmpBE100;
using ICmpBS100;
using VndBE100;
using IVndBS100;
using InvBE100;
using IInvBS100;
using IntBE100;
using FluentFTP;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net.Mime;

namespace Drarotro.Wordpress.Extensibility
{
    public partial class FrmImportWordpress : Form
    {

        /// <summary>
        /// Integra os artigos do Artigo Sql no Site
        /// </summary>
        private void IntegraArtigos()
        {
            #region Variaveis

            // This step runs before the item query, so the query reads the VAT table after that
            // step has finished.
            if (clsDadosWordpress.IntegraTaxasIva)
            {
                IntegraTaxasIva();
            }


            // Erros is passed by reference to every Integrate call in this run, so messages from
            // all items accumulate in one string.
            string Erros = "";
            int Contador = 0;
            string Query = "";

            BasBEArtigo artBE = new BasBEArtigo();
            BasBEArtigoMoeda artMoedaBE = new BasBEArtigoMoeda();
            // These hold the site IDs for the current row, and 0 means the related record has no
            // site ID, because the query turns NULL into '0'.
            int v_IDWPFAMILIES = 0;
            int v_IDWPSUBFAMILIES = 0;
            int v_IDWPMARCAS = 0;
            string ClasseIva = "";
            #endregion Variaveis

            DaLog(" ***************** Sincronização de Artigos - Iniciada ***************** ");

            Query = " ";
            if (!clsDadosWordpress.IsDemoVersion)
            {
                // The full version keeps only flagged items whose TratamentoDim is 0 or 2 and that
                // are new or changed since their last recorded sync in TDU_SyncWordpress, so
                // unchanged items are skipped.
                Query += " select distinct Artigo.Artigo, isnull(Familias.CDU_IDWORDPRESS,'0') as IDFamilia, isnull(SubFamilias.CDU_IDWORDPRESS,'0') as IDSubFamilia, isnull(Marcas.CDU_IDWORDPRESS,'0') as IDMarca, ISNull(Iva.CDU_IDWORDPRESSCLASS,'') as ClasseIva";
                Query += " from Artigo WITH (NOLOCK)";
                Query += " LEFT JOIN Marcas WITH (NOLOCK) ON Artigo.Marca=Marcas.Marca";
                Query += " LEFT JOIN Familias WITH (NOLOCK) ON Artigo.Familia=Familias.Familia";
                Query += " LEFT JOIN SubFamilias WITH (NOLOCK) ON Artigo.Familia=SubFamilias.Familia AND Artigo.SubFamilia=SubFamilias.SubFamilia";
                Query += " LEFT JOIN [dbo].[TDU_SyncWordpress] TDU WITH (NOLOCK) on Artigo.Artigo=Tdu.CDU_Codigo AND TDU.CDU_Tabela='Artigo'";
                Query += " LEFT JOIN IVA WITH (NOLOCK) ON Iva.Iva=Artigo.Iva";
                Query += " Where Artigo.TratamentoDim in (0,2) ";
                Query += " AND isnull(Artigo.CDU_ExportaWordpress,0)=1";
                // Style 1 turns the 8-byte row version into a '0x' hex string of fixed length, so
                // a text comparison orders versions as numbers when the stored value uses the same
                // format.
                Query += " AND (CONVERT(NVARCHAR(MAX), CONVERT(BINARY(8), Artigo.VersaoUltAct), 1)>TDU.CDU_VersaoUltAct OR TDU.CDU_VersaoUltAct IS NULL)";
                Query += " order by Artigo.Artigo";
            }
            else
            {
                // The demo version takes at most ten flagged items with no change check against
                // TDU_SyncWordpress, so the same items are sent on every run.
                Query += " select Top 10 Artigo, isnull(Familias.CDU_IDWORDPRESS,'0') as IDFamilia, isnull(SubFamilias.CDU_IDWORDPRESS,'0') as IDSubFamilia, isnull(Marcas.CDU_IDWORDPRESS,'0') as IDMarca, ISNull(Iva.CDU_IDWORDPRESSCLASS,'') as ClasseIva";
                Query += " from Artigo WITH (NOLOCK)";
                Query += " LEFT JOIN Marcas WITH (NOLOCK) ON Artigo.Marca=Marcas.Marca";
                Query += " LEFT JOIN Familias WITH (NOLOCK) ON Artigo.Familia=Familias.Familia";
                Query += " LEFT JOIN SubFamilias WITH (NOLOCK) ON Artigo.Familia=SubFamilias.Familia AND Artigo.SubFamilia=SubFamilias.SubFamilia";
                Query += " LEFT JOIN IVA WITH (NOLOCK) ON Iva.Iva=Artigo.Iva";
                Query += " Where Artigo.TratamentoDim in (0,2)";
                Query += " AND isnull(Artigo.CDU_ExportaWordpress,0)=1";
                Query += " order by Artigo";
            }

            StdBELista objListaArtigos = Motor.Consulta(Query);

            // If NoFim is already true after NoInicio, the result is empty, so only the message is
            // logged and the loop body never runs.
            objListaArtigos.NoInicio();
            if (objListaArtigos.NoFim())
                DaLog("Não existem artigos, recentemente alterados, para sincronizar");
            while (!objListaArtigos.NoFim())
            {
                v_IDWPFAMILIES = Convert.ToInt32(objListaArtigos.Valor("IDFamilia").ToString());
                v_IDWPSUBFAMILIES = Convert.ToInt32(objListaArtigos.Valor("IDSubFamilia").ToString());
                v_IDWPMARCAS = Convert.ToInt32(objListaArtigos.Valor("IDMarca").ToString());
                ClasseIva = objListaArtigos.Valor("ClasseIva").ToString();

                // The full item record decides below which related records are needed, because an
                // empty Familia, SubFamilia or Marca code means that part does not apply.
                artBE = Motor.Base.Artigos.Edita(objListaArtigos.Valor("Artigo").ToString());

                // A part the item does not have (empty code) is not asked for nor integrated.
                bool SemFamilia = string.IsNullOrEmpty(artBE.Familia), SemSubFamilia = string.IsNullOrEmpty(artBE.SubFamilia), SemMarca = string.IsNullOrEmpty(artBE.Marca);

                //Verifica se os campos estao integrados com o Wordpress, caso não, dá a oportunidade de os integrar no momento
                if (!((v_IDWPFAMILIES != 0 || SemFamilia) && (v_IDWPSUBFAMILIES != 0 || SemSubFamilia) && (v_IDWPMARCAS != 0 || SemMarca)))
                {
                    string dadosIntegrar = "";
                    if (v_IDWPFAMILIES == 0 && !SemFamilia)
                        dadosIntegrar += "'Família',";
                    if (v_IDWPSUBFAMILIES == 0 && !SemSubFamilia)
                        dadosIntegrar += "'SubFamília',";

                    if (v_IDWPMARCAS == 0 && !SemMarca)
                        dadosIntegrar += "'Marca'";

                    // Answering No keeps the zero IDs, and the item is still integrated below with
                    // them.
                    if (MessageBox.Show("Os dados de " + dadosIntegrar + " do artigo '" + objListaArtigos.Valor("Artigo").ToString() + "' não estão integrados no Site." + Environment.NewLine + "Pretende proceder à sua integração?", "Ativar Elementos Relacionados", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        Query = "";
                        if (v_IDWPFAMILIES == 0 && !SemFamilia)
                        {
                            BasBEFamilia FamilBE = Motor.Base.Familias.Edita(artBE.Familia);

                            // This sets the same CDU_ExportaWordpress flag that the item query
                            // filters on, here for the family.
                            Query += "Update Familias Set CDU_ExportaWordpress='1' Where Familia='{0}'";

                            // Single quotes are doubled so that a code containing a quote stays a
                            // valid SQL string literal.
                            Query = string.Format(Query, (FamilBE.Familia ?? "").Replace("'", "''"));

                            Utils.ExecutaSql(Query);

                            IntegrateFamily(FamilBE, ref Erros);
                            // The site ID is read back from Familias after IntegrateFamily returns
                            // instead of being taken from the business object, and a NULL still
                            // yields '0'.
                            Query = "select isnull(CDU_IDWORDPRESS,'0') as Result from Familias Where Familia='{0}' ";
                            Query = string.Format(Query, (FamilBE.Familia ?? "").Replace("'", "''"));
                            v_IDWPFAMILIES = Convert.ToInt32(DaValorAtributo(Query));

                            FamilBE = null;
                        }

                        // The family block runs first, so IntegrateSubFamily receives the family's
                        // site ID, including one obtained just above.
                        if (v_IDWPSUBFAMILIES == 0 && !SemSubFamilia)
                        {
                            BasBESubFamilia SubFamilBE = Motor.Base.Familias.EditaSubFamilia(artBE.SubFamilia, artBE.Familia);

                            // A subfamily is identified by SubFamilia and Familia together,
                            // matching the join in the item query.
                            Query += "Update SubFamilias Set CDU_ExportaWordpress='1' Where SubFamilia='{0}' AND Familia='{1}'";

                            Query = string.Format(Query, (SubFamilBE.SubFamilia ?? "").Replace("'", "''"), (artBE.Familia ?? "").Replace("'", "''"));

                            Utils.ExecutaSql(Query);

                            IntegrateSubFamily(SubFamilBE, v_IDWPFAMILIES, artBE.Familia, ref Erros);
                            Query = "select isnull(CDU_IDWORDPRESS,'0') as Result from SubFamilias Where SubFamilia='{0}' AND Familia='{1}' ";
                            Query = string.Format(Query, (SubFamilBE.SubFamilia ?? "").Replace("'", "''"), (artBE.Familia ?? "").Replace("'", "''"));
                            v_IDWPSUBFAMILIES = Convert.ToInt32(DaValorAtributo(Query));

                            SubFamilBE = null;
                        }

                        if (v_IDWPMARCAS == 0 && !SemMarca)
                        {
                            BasBEMarca MarcaBE = Motor.Base.Marcas.Edita(artBE.Marca);
                            Query += "Update Marcas Set CDU_ExportaWordpress='1' Where Marca='{0}'";
                            Query = string.Format(Query, (MarcaBE.Marca ?? "").Replace("'", "''"));

                            Utils.ExecutaSql(Query);

                            // The brand follows the same pattern: flag it, integrate it, then read
                            // its site ID back from Marcas.
                            IntegrateBrand(MarcaBE, ref Erros);
                            Query = "select isnull(CDU_IDWORDPRESS,'0') as Result from Marcas Where Marca='{0}' ";
                            Query = string.Format(Query, (MarcaBE.Marca ?? "").Replace("'", "''"));
                            v_IDWPMARCAS = Convert.ToInt32(DaValorAtributo(Query));
                            MarcaBE = null;
                        }
                    }
                }

                //Carrega o preço do artigo
                artMoedaBE = Motor.Base.ArtigosPrecos.Edita(objListaArtigos.Valor("Artigo").ToString(), Motor.Contexto.MoedaBase, artBE.UnidadeBase);

                // ClasseIva is passed as text and is empty when the item's VAT code has no class.
                IntegrateProduct(artBE, artMoedaBE, v_IDWPFAMILIES, v_IDWPSUBFAMILIES, v_IDWPMARCAS, ClasseIva, ref Erros);

                // Seguinte advances before the count. In demo mode the loop stops once Contador
                // reaches 10, which matches the Top 10 of the demo query.
                objListaArtigos.Seguinte();
                Contador += 1;

                if (Contador > 9 && clsDadosWordpress.IsDemoVersion)
                {
                    break;
                }
            }

            DaLog(" ***************** Sincronização de Artigos - Finalizada ***************** ");
            // Reloads the "Artigos" list once the run has finished, so the form reflects the sync.
            CarregaLista("Artigos");
        }
        
    }
}
