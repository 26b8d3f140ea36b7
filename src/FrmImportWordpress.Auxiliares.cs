/*
 * Helper members of the WordPress import form. ActualizaSyncWordpress writes a WordPress ID or
 * link back into the ERP row a record came from, passing each value through SqlText into a
 * formatted SQL string run by Utils.ExecutaSql. For articles, customers and external entities it
 * also makes sure a TDU_SyncWordpress tracking row exists and stamps it with that row's current
 * VersaoUltAct. TrataErro pulls a readable message out of an error text, GeneratePassword builds
 * random 8-character passwords, and changing the selected tab reloads the matching list through
 * CarregaLista.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using System.Runtime.Serialization.Json;
using StdPlatBS100;
using FluentFTP;
using JoeBlogs;

namespace Drarotro.Wordpress.Extensibility
{
	public partial class FrmImportWordpress : System.Windows.Forms.Form
	{
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. Null stays null, and string.Format renders a null argument as empty, so
        /// the SQL gets ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Tipo picks the table and the statement. A Tipo that matches no case runs no SQL. The
        /// meaning of Codigo, Codigo2, Password and AltText changes from case to case, so callers
        /// must pass them in the order each case expects.
        /// </summary>
        private void ActualizaSyncWordpress(string Tipo, string Codigo, string IDWordPress, string Password = "", string Codigo2 = "", string AltText = "")
        {
            string SQL = "";
            
            switch (Tipo)
            {
                case "Anexos":
                    SQL = "Update Anexos Set CDU_LinkWordpress='{0}' Where ID='{1}'";
                    SQL = string.Format(SQL, SqlText(IDWordPress), SqlText(Codigo));
                    Utils.ExecutaSql(SQL);
                    break;
                case "IVAClasse":
                    SQL = "Update IVA Set CDU_IDWordpressClass='{0}' Where IVA='{1}'";
                    SQL = string.Format(SQL, SqlText(IDWordPress), SqlText(Codigo));
                    Utils.ExecutaSql(SQL);
                    break;
                case "IVA":
                    SQL = "Update IVA Set CDU_IDWORDPRESS='{0}' Where IVA='{1}'";
                    SQL = string.Format(SQL, SqlText(IDWordPress), SqlText(Codigo));
                    Utils.ExecutaSql(SQL);
                    break;
                // Matches on Chave and Descricao together, so every attachment row sharing that
                // pair gets the same link.
                case "AnexosDocumentosUpdate":
                    SQL = "Update Anexos Set CDU_LinkWordpress='{0}' where Chave='{1}' AND Descricao='{2}' ";
                    SQL = string.Format(SQL, SqlText(IDWordPress), SqlText(Codigo), SqlText(Codigo2));
                    Utils.ExecutaSql(SQL);
                    break;
                case "AnexosImagensUpdate":
                    SQL = "Update Anexos Set CDU_IDWordpress='{0}' , CDU_LinkWordpress='{1}' where Chave='{2}' AND Descricao='{3}' AND FicheiroOrig='{4}' ";
                    // In this case the parameters shift roles: IDWordPress fills CDU_IDWordpress,
                    // Codigo is the link, Password is the Chave, Codigo2 the Descricao and AltText
                    // the FicheiroOrig.
                    SQL = string.Format(SQL, SqlText(IDWordPress), SqlText(Codigo), SqlText(Password), SqlText(Codigo2), SqlText(AltText));
                    Utils.ExecutaSql(SQL);
                    break;
                case "Artigo":
                    SQL = "Update Artigo Set CDU_IDWordPress='{0}' Where Artigo='{1}'";
                    SQL = string.Format(SQL, SqlText(IDWordPress), SqlText(Codigo));
                    Utils.ExecutaSql(SQL);

                    // The LEFT JOIN with the "is null" test inserts a tracking row only when none
                    // exists yet for this article, so repeated calls never create duplicates.
                    SQL = "	INSERT INTO [dbo].[TDU_SyncWordpress](CDU_Tabela, CDU_Codigo, CDU_VersaoUltAct) ";
                    SQL = SQL + "	Select Distinct 'Artigo', Artigo, NULL ";
                    SQL = SQL + "	From Artigo WITH (NOLOCK) ";
                    SQL = SQL + "	LEFT JOIN [dbo].[TDU_SyncWordpress] TDU WITH (NOLOCK) on Artigo.Artigo=Tdu.CDU_Codigo AND TDU.CDU_Tabela='Artigo' ";
                    SQL = SQL + "	WHERE Artigo.Artigo='{0}' AND TDU.CDU_Tabela is null ";
                    SQL = string.Format(SQL, SqlText(Codigo));
                    Utils.ExecutaSql(SQL);

                    // Must run after the insert above so the row is there to update. The row
                    // version is cast to BINARY(8) and then to text with style 1, which yields a
                    // hexadecimal string with a 0x prefix. That string is stored as the version
                    // last sent.
                    SQL = "Update TDU_SyncWordpress Set CDU_VersaoUltAct=CONVERT(NVARCHAR(MAX), CONVERT(BINARY(8), Artigo.VersaoUltAct), 1)  ";
                    SQL = SQL + "From TDU_SyncWordpress INNER JOIN Artigo ON Artigo.Artigo=TDU_SyncWordpress.CDU_Codigo AND TDU_SyncWordpress.CDU_Tabela='Artigo' ";
                    SQL = SQL + "AND Artigo.Artigo='{0}' ";
                    SQL = string.Format(SQL, SqlText(Codigo));
                    Utils.ExecutaSql(SQL);
                    break;
                case "Clientes":
                    // An empty or whitespace-only Password leaves the stored WordPress password
                    // untouched and updates only the ID.
                    if (Password.Trim().Length == 0)
                    {
                        SQL = "Update Clientes Set CDU_IDWordPress='{0}' Where Cliente='{1}'";
                        SQL = string.Format(SQL, SqlText(IDWordPress), SqlText(Codigo));
                    }
                    else
                    {
                        SQL = "Update Clientes Set CDU_IDWordPress='{0}', CDU_PasswordWordPress='{1}' Where Cliente='{2}'";
                        SQL = string.Format(SQL, SqlText(IDWordPress), SqlText(Password), SqlText(Codigo));
                    }
                    Utils.ExecutaSql(SQL);

                    // Same insert-if-missing and version stamp as for articles, here keyed by the
                    // Clientes table name.
                    SQL = "	INSERT INTO [dbo].[TDU_SyncWordpress](CDU_Tabela, CDU_Codigo, CDU_VersaoUltAct) ";
                    SQL = SQL + "	Select Distinct 'Clientes', Cliente, NULL ";
                    SQL = SQL + "	From Clientes WITH (NOLOCK) ";
                    SQL = SQL + "	LEFT JOIN [dbo].[TDU_SyncWordpress] TDU WITH (NOLOCK) on Clientes.Cliente=Tdu.CDU_Codigo AND TDU.CDU_Tabela='Clientes' ";
                    SQL = SQL + "	WHERE Clientes.Cliente='{0}' AND TDU.CDU_Tabela is null ";
                    SQL = string.Format(SQL, SqlText(Codigo));
                    Utils.ExecutaSql(SQL);

                    SQL = "Update TDU_SyncWordpress Set CDU_VersaoUltAct=CONVERT(NVARCHAR(MAX), CONVERT(BINARY(8), Clientes.VersaoUltAct), 1)  ";
                    SQL = SQL + "From TDU_SyncWordpress INNER JOIN Clientes ON Clientes.Cliente=TDU_SyncWordpress.CDU_Codigo AND TDU_SyncWordpress.CDU_Tabela='Clientes' ";
                    SQL = SQL + "AND Clientes.Cliente='{0}' ";
                    SQL = string.Format(SQL, SqlText(Codigo));
                    Utils.ExecutaSql(SQL);
                    break;
                // External entities follow the same three steps: store the ID, add a tracking row
                // if missing, then stamp the current version.
                case "EntidadesExternas":
                    SQL = "Update EntidadesExternas Set CDU_IDWordPress='{0}' Where Entidade='{1}'";
                    SQL = string.Format(SQL, SqlText(IDWordPress), SqlText(Codigo));
                    Utils.ExecutaSql(SQL);

                    SQL = "	INSERT INTO [dbo].[TDU_SyncWordpress](CDU_Tabela, CDU_Codigo, CDU_VersaoUltAct) ";
                    SQL = SQL + "	Select Distinct 'EntidadesExternas', Entidade, NULL ";
                    SQL = SQL + "	From EntidadesExternas WITH (NOLOCK) ";
                    SQL = SQL + "	LEFT JOIN [dbo].[TDU_SyncWordpress] TDU WITH (NOLOCK) on EntidadesExternas.Entidade=Tdu.CDU_Codigo AND TDU.CDU_Tabela='EntidadesExternas' ";
                    SQL = SQL + "	WHERE EntidadesExternas.Entidade='{0}' AND TDU.CDU_Tabela is null ";
                    SQL = string.Format(SQL, SqlText(Codigo));
                    Utils.ExecutaSql(SQL);

                    SQL = "Update TDU_SyncWordpress Set CDU_VersaoUltAct=CONVERT(NVARCHAR(MAX), CONVERT(BINARY(8), EntidadesExternas.VersaoUltAct), 1)  ";
                    SQL = SQL + "From TDU_SyncWordpress INNER JOIN EntidadesExternas ON EntidadesExternas.Entidade=TDU_SyncWordpress.CDU_Codigo AND TDU_SyncWordpress.CDU_Tabela='EntidadesExternas' ";
                    SQL = SQL + "AND EntidadesExternas.Entidade='{0}' ";
                    SQL = string.Format(SQL, SqlText(Codigo));
                    Utils.ExecutaSql(SQL);
                    break;
                case "Familias":
                    SQL = "Update Familias Set CDU_IDWordPress='{0}' Where Familia='{1}'";
                    SQL = string.Format(SQL, SqlText(IDWordPress), SqlText(Codigo));
                    Utils.ExecutaSql(SQL);
                    break;
                case "SubFamilias":
                    // A subfamily is found by both its own code and its family, and Codigo2
                    // carries the family code.
                    SQL = "Update SubFamilias Set CDU_IDWordPress='{0}' Where SubFamilia='{1}' AND Familia='{2}'";
                    SQL = string.Format(SQL, SqlText(IDWordPress), SqlText(Codigo), SqlText(Codigo2));
                    Utils.ExecutaSql(SQL);
                    break;
                case "Marcas":
                    SQL = "Update Marcas Set CDU_IDWordPress='{0}' Where Marca='{1}'";
                    SQL = string.Format(SQL, SqlText(IDWordPress), SqlText(Codigo));
                    Utils.ExecutaSql(SQL);
                    break;
                case "CabecDoc":
                    SQL = "Update CabecDoc Set CDU_IDWordPress='{0}' Where ID='{1}'";
                    SQL = string.Format(SQL, SqlText(IDWordPress), SqlText(Codigo));
                    Utils.ExecutaSql(SQL);
                    break;
            }
        }

        /// <summary>
        /// Returns the message text embedded in a WordPress error string. Any failure while cutting
        /// or deserializing, including a null input, is caught, and the original text (or null) is
        /// returned unchanged.
        /// </summary>
        private string TrataErro(String MensagemErro)
        {
            String MensErr = "";
            String Err = MensagemErro;
            try {
               // Each of these two steps drops the text up to and including the first colon, plus
               // the last character. For example "A: B: [json]}}" becomes " B: [json]}" and then
               // " [json]".
               Err = Err.Substring(Err.IndexOf(':') + 1, Err.Length - Err.IndexOf(':') - 2);
               Err = Err.Substring(Err.IndexOf(':') + 1, Err.Length - Err.IndexOf(':') - 2);
               // Keeps only what follows the first '[', i.e. the contents of the JSON array.
               Err = Err.Substring(Err.IndexOf('[') + 1);

               // Keeps the text before the first ']'.
               Err = Err.Substring(0, Err.IndexOf(']'));

               // The bracket contents are treated as one JSON object, and only its message field
               // is returned.
               ErrorMessage Erro = DeserializeJSon<ErrorMessage>(Err);
               MensErr = Erro.message;
            }
            catch (Exception)
            {
                MensErr = MensagemErro;
            }
            return MensErr;
        }
        /// <summary>
        /// Builds an 8-character password from the 36 upper-case letters and digits. Each character
        /// takes 4 bytes from the cryptographic generator, read as an unsigned int and reduced
        /// modulo 36. For example a value of 100 gives 100 % 36 = 28, and index 28 is '2' because
        /// A–Z take 0–25 and the digits start at 26.
        /// </summary>
        private static string GeneratePassword()
        {
            string allowedChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            StringBuilder passwd = new StringBuilder();

            // The generator is disposed when the loop ends, and the same 4-byte buffer is refilled
            // for each character.
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[4];
                for (int i = 1; i <= 8; i++)
                {
                    random.GetBytes(buffer);
                    int nextPointer = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)allowedChars.Length);
                    passwd.Append(allowedChars.Substring(nextPointer, 1));
                }
            }
            return passwd.ToString();
        }

        /// <summary>
        /// Maps the selected tab's Name to the list key passed to CarregaLista. A tab whose name
        /// matches no case loads nothing, and renaming a tab in the designer breaks its mapping.
        /// </summary>
        private void Tabulador_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (Tabulador.SelectedTab.Name)
            {
                case "tabArtigos":
                    {
                        CarregaLista("Artigos");
                        break;
                    }

                case "tabFamilias":
                    {
                        CarregaLista("Familias");
                        break;
                    }
                case "tabSubFamilias":
                    {
                        CarregaLista("SubFamilias");
                        break;
                    }
                case "tabMarcas":
                    {
                        CarregaLista("Marcas");
                        break;
                    }
                case "tabClientes":
                    {
                        CarregaLista("Clientes");
                        break;
                    }
                case "tabEncomendas":
                    {
                        CarregaLista("Encomendas");
                        break;
                    }

            }
        }
    }
}
