/*
 * Fills the form's grids with the records that carry a WordPress id, one grid per kind of record.
 * CarregaLista picks a SQL query by a type string, runs it through Motor.Consulta and copies each
 * row of the resulting list into the matching DataGridView. Each load clears its grid first, so
 * calling it again replaces the rows instead of appending to them. For products, the two price
 * columns come from clsDadosWordpress settings. ColunaValida checks those settings before they are
 * spliced into the SQL text, and the same settings rename the grid headers.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using StdBE100;

namespace Drarotro.Wordpress.Extensibility
{
    public partial class FrmImportWordpress : Form
    {
        /// <summary>
        /// Atualiza as listas de dados 
        /// </summary>
        private void CarregaLista(string Tipo)
        {
            // Each case appends fragments that start with a space, so the pieces join without
            // running words together.
            string sql = "";

            // Tipo must match one of six exact, case-sensitive strings; anything else falls to
            // default and leaves every grid untouched.
            switch (Tipo)
            {
                case "Artigos":
                    sql += " select Artigo.Artigo, Artigo.Descricao ";
                    sql += " , Familias.Descricao as Familia, SubFamilias.Descricao as SubFamilia, Marcas.Descricao as Marca ";
                    // The configured column name is concatenated into the query, so it is used
                    // only when ColunaValida accepts it. Otherwise an empty-string column keeps
                    // the result at seven columns, which the row copy below reads by index.
                    // Example: "PVP1" gives ArtigoMoeda.PVP1, while "PVP1 x" fails the check and
                    // gives ''.
                    if (clsDadosWordpress.TabelaPVP.Length > 0 && ColunaValida(clsDadosWordpress.TabelaPVP))
                        sql += " , ArtigoMoeda." + clsDadosWordpress.TabelaPVP + " as PVP";
                    else
                        sql += " , '' as PVP";

                    // Same check for the promotional price column; the fallback alias is spelled
                    // differently, but rows are read by position, so it does not matter.
                    if (clsDadosWordpress.TabelaPVPPromo.Length > 0 && ColunaValida(clsDadosWordpress.TabelaPVPPromo))
                        sql += " , ArtigoMoeda." + clsDadosWordpress.TabelaPVPPromo + " as PVPromo";
                    else
                        sql += " , '' as PVPRomo";


                    // NOLOCK reads without waiting on locks, so the grid can show rows from
                    // transactions not yet committed.
                    sql += " from Artigo WITH (NOLOCK)";
                    sql += " LEFT JOIN Marcas WITH (NOLOCK) ON Artigo.Marca=Marcas.Marca";
                    sql += " LEFT JOIN Familias WITH (NOLOCK) ON Artigo.Familia=Familias.Familia";
                    // Subfamily codes are matched together with their family, so a subfamily code
                    // is not joined to a subfamily of another family.
                    sql += " LEFT JOIN SubFamilias WITH (NOLOCK) ON Artigo.Familia=SubFamilias.Familia AND Artigo.SubFamilia=SubFamilias.SubFamilia";
                    // Only the base currency and base unit price row is joined, the one the sync
                    // sends, so each product appears once in the grid.
                    sql += " LEFT JOIN ArtigoMoeda WITH (NOLOCK) ON ArtigoMoeda.Artigo=Artigo.Artigo AND ArtigoMoeda.Unidade=Artigo.UnidadeBase AND ArtigoMoeda.Moeda='" + Motor.Contexto.MoedaBase.Replace("'", "''") + "' ";
                    // Null ids become '0', so records with no id and records with id '0' are both
                    // excluded.
                    sql += " Where isnull(Artigo.CDU_IDWordpress,'0')<>'0'";
                    sql += " order by Artigo";

                    // The returned list acts as a cursor: NoInicio rewinds it, Valor reads a
                    // column by index, Seguinte advances it and NoFim ends the loop.
                    StdBELista dtArtigos = Motor.Consulta(sql);
                    LstArtigos.Rows.Clear();
                    dtArtigos.NoInicio();
                    while (!dtArtigos.NoFim())
                    {
                        // Values go in SELECT order: code, description, family, subfamily, brand,
                        // price and promo price, so the grid columns must follow that order.
                        LstArtigos.Rows.Add(dtArtigos.Valor(0).ToString(), dtArtigos.Valor(1).ToString(), dtArtigos.Valor(2).ToString(), dtArtigos.Valor(3).ToString(),
                                                dtArtigos.Valor(4).ToString(), dtArtigos.Valor(5).ToString(), dtArtigos.Valor(6).ToString());

                        dtArtigos.Seguinte();
                    }

                    // The header is renamed whenever the setting is non-empty, even if
                    // ColunaValida rejected it and the column holds blanks.
                    if (clsDadosWordpress.TabelaPVP.Length > 0)
                        this.ArtigoPVP.HeaderText = clsDadosWordpress.TabelaPVP; 
                    if (clsDadosWordpress.TabelaPVPPromo.Length > 0)
                        this.ArtigoPVPPromo.HeaderText = clsDadosWordpress.TabelaPVPPromo;

                    break;

                case "Familias":
                    sql += " select Familia, Descricao ";
                    sql += " from Familias WITH (NOLOCK)";
                    sql += " Where isnull(CDU_IDWordpress,'0')<>'0'";
                    sql += " order by Familia";

                    StdBELista dtFamilias = Motor.Consulta(sql);
                    LstFamilias.Rows.Clear();
                    dtFamilias.NoInicio();
                    while (!dtFamilias.NoFim())
                    {
                        LstFamilias.Rows.Add(dtFamilias.Valor(0).ToString(), dtFamilias.Valor(1).ToString());
                        dtFamilias.Seguinte();
                    }

                    break;

                case "SubFamilias":

                    // The INNER JOIN leaves out subfamilies whose family row is missing.
                    sql += " select Familias.Descricao as Familia, SubFamilias.SubFamilia, SubFamilias.Descricao ";
                    sql += " from SubFamilias WITH (NOLOCK)";
                    sql += " INNER JOIN Familias WITH (NOLOCK) ON SubFamilias.Familia=Familias.Familia";
                    sql += " Where isnull(SubFamilias.CDU_IDWordpress,'0')<>'0'";
                    sql += " order by Familia";

                    StdBELista dtSubFamilias = Motor.Consulta(sql);
                    LstSubFamilias.Rows.Clear();
                    dtSubFamilias.NoInicio();
                    while (!dtSubFamilias.NoFim())
                    {
                        LstSubFamilias.Rows.Add(dtSubFamilias.Valor(0).ToString(), dtSubFamilias.Valor(1).ToString(), dtSubFamilias.Valor(2).ToString());
                        dtSubFamilias.Seguinte();
                    }

                    break;

                case "Marcas":

                    sql += " select Marca, Descricao ";
                    sql += " from Marcas WITH (NOLOCK)";
                    sql += " Where isnull(CDU_IDWordpress,'0')<>'0'";
                    sql += " order by Marca";

                    StdBELista dtMarcas = Motor.Consulta(sql);
                    LstMarcas.Rows.Clear();
                    dtMarcas.NoInicio();
                    while (!dtMarcas.NoFim())
                    {
                        LstMarcas.Rows.Add(dtMarcas.Valor(0).ToString(), dtMarcas.Valor(1).ToString());
                        dtMarcas.Seguinte();
                    }

                    break;

                case "Clientes":
                    // Each address part is wrapped in isnull so that one missing part does not
                    // turn the whole concatenation into null; empty parts still leave their
                    // separating spaces.
                    sql += " select Cliente, Nome, isnull(Fac_Mor,'') + ' ' + isnull(Fac_Mor1,'') + ' '  + isnull(Fac_Mor2,'') + ' '  + isnull(Fac_Local,'') + ' '  + isnull(Fac_Cp,'') + ' '  + isnull(Fac_Cploc,'') ";
                    sql += " from clientes WITH (NOLOCK)";
                    sql += " WHERE isnull(Clientes.CDU_IDWordpress,'0')<>'0'";
                    sql += " order by Cliente";

                    StdBELista dtClientes = Motor.Consulta(sql);
                    LstClientes.Rows.Clear();
                    dtClientes.NoInicio();
                    while (!dtClientes.NoFim())
                    {
                        LstClientes.Rows.Add(dtClientes.Valor(0).ToString(), dtClientes.Valor(1).ToString(), dtClientes.Valor(2).ToString());
                        dtClientes.Seguinte();
                    }
                    break;

                case "Encomendas":
                    // Style 121 starts with year-month-day, and nvarchar(10) keeps just that date
                    // part. The customer master name is preferred, with the name stored on the
                    // document used when no customer matches.
                    sql += " select Documento, Convert(nvarchar(10),Data,121) as Data, ISnull(Clientes.Nome,CabecDoc.Nome) as Nome ";
                    sql += " from CabecDoc WITH (NOLOCK)";
                    sql += " LEFT JOIN Clientes WITH (NOLOCK) on CabecDoc.Entidade=Clientes.Cliente ";
                    sql += " WHERE isnull(CabecDoc.CDU_IDWordpress,'0')<>'0'";
                    // Newest documents come first.
                    sql += " order by Data Desc";

                    StdBELista dtEncomendas = Motor.Consulta(sql);
                    LstEncomendas.Rows.Clear();
                    dtEncomendas.NoInicio();
                    while (!dtEncomendas.NoFim())
                    {
                        LstEncomendas.Rows.Add(dtEncomendas.Valor(0).ToString(), dtEncomendas.Valor(1).ToString(), dtEncomendas.Valor(2).ToString());
                        dtEncomendas.Seguinte();
                    }
                    break;

                    default:
                        break;
            }



        }

        /// <summary>
        /// Verifica se o nome da coluna contém apenas letras, dígitos ou '_'
        /// </summary>
        private static bool ColunaValida(string nome)
        {
            // Null or empty names are rejected. char.IsLetterOrDigit also accepts non-ASCII
            // letters and digits, so "PVP_1" passes while "PVP 1" fails on the space.
            return !string.IsNullOrEmpty(nome) && nome.All(ch => char.IsLetterOrDigit(ch) || ch == '_');
        }
    }
}
