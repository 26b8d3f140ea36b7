/*
 * Creates a product category under a parent category for an ERP subfamily that has no stored
 * WordPress id. It reads the id from the user fields, posts the category, trims the reply and
 * records the new id with the family name.
 */
using System;
using System.Windows.Forms;

namespace Drarotro.Wordpress.Extensibility
{
    public partial class FrmImportWordpress : Form
    {
        private void IntegrateSubFamily(BasBE100.BasBESubFamilia SubFamilia, int IDFamilia, string Familia, ref string Erros)
        {
            string CDU_IDWordpress = "";

            Erros = "";

            // Pesquisa o valor do CDU_IDWordpress
            StdBE100.StdBECampos TodosCampos = SubFamilia.CamposUtil;
            foreach (StdBE100.StdBECampo UmCampo in TodosCampos)
            {
                // Names are compared in upper case, and if several fields match, the last one
                // wins.
                if (UmCampo.Nome.ToUpper() == "CDU_IDWORDPRESS") CDU_IDWordpress = UmCampo.Valor.ToString();
            }


            Product_Category Dados = new Product_Category();
            Dados.name = SubFamilia.SubFamilia;
            Dados.description = SubFamilia.Descricao;
            Dados.slug = SubFamilia.Descricao;
            Dados.parent = IDFamilia;

            try
            {
                // A subfamily that already has an id is left untouched, with no request sent.
                if (CDU_IDWordpress.Length == 0 || CDU_IDWordpress == "0")
                {
                    string Resultado = SendHttpClientRequest<Product_Category>(clsDadosWordpress.wordpress_API + "products/categories", RequestMethod.POST, Dados, null);
                    // Keeps the text after the first colon and drops the final character: for
                    // "a:bcd!" the start is 2 and the length is 6-1-2=3, giving "bcd".
                    Resultado = Resultado.Substring(Resultado.IndexOf(':') + 1, Resultado.Length - Resultado.IndexOf(':') - 2);
                    Product_Category JsonDados = DeserializeJSon<Product_Category>(Resultado);

                    ActualizaSyncWordpress("SubFamilias", Dados.name, JsonDados.id.ToString(), "", Familia, "");

                    DaLog("SubFamilia Sincronizada - " + Dados.name);
                }

            }
            catch (Exception Ex)
            {
                // Only the handled error text reaches the caller through Erros, which starts
                // empty.
                Erros = TrataErro(Ex.ToString());
                DaLog("Ocorreu um Erro - Marca - " + Dados.name + " - " + Erros);
            }
        }


    }
}
