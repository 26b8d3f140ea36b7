/*
 * Builds a product's downloads and images lists from the attachment rows stored under its sku,
 * ready to send to WordPress. DocumentosProduto and ImagensProduto each query the Anexos table and
 * walk the rows in Descricao order. For each row they either reuse the link already stored in
 * CDU_LinkWordpress, or read the attachment file from the company data folder and upload it.
 * Documents go through the WordPress XML-RPC media call; images go through UploadFiletoFTP. Each
 * row has its own try block, so one failing file is logged and skipped while the rest continue.
 * The finished list replaces the product's list through the ref parameter.
 */
using FluentFTP;
using JoeBlogs;
using Microsoft.Win32;
using System;
using System.CodeDom;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Drarotro.Wordpress.Extensibility
{
    public partial class FrmImportWordpress : Form
    {
        /// <summary>
        /// Fills Produto.downloads with PDF, Word-like and Excel-like attachments of Tipo NOR; the
        /// product is changed through ref, so the caller's instance gets the new list.
        /// </summary>
        private void DocumentosProduto(ref Globals.Wordpress.Product Produto)
        {
            Globals.Wordpress.DownloadList clsFicheiros = new Globals.Wordpress.DownloadList();

            string StrSQL = "";

            if (chkLogCompleto.Checked) DaLog("Importação de Documentos do Artigo: " + Produto.sku);

            // The {0} placeholder takes the sku. Column order matters, because later reads use
            // Valor(1) for FicheiroOrig and Valor(2) for Descricao.
            StrSQL = " SELECT id, FicheiroOrig, Descricao, CDU_LinkWordpress, isnull(CDU_IDWordpress,'0') as CDU_IDWordpress FROM Anexos WHERE Tabela = 4 AND Chave = '{0}'";
            StrSQL = StrSQL + " AND (FicheiroOrig like '%.pdf' OR FicheiroOrig like '%.doc%' OR FicheiroOrig like '%.xls%')";
            StrSQL = StrSQL + " AND Tipo='NOR'";
            StrSQL = StrSQL + " Order By Descricao";

            // A null sku becomes an empty key, which matches rows whose Chave is empty. Single
            // quotes are doubled so a sku such as A'B is sent as 'A''B' and stays inside the
            // literal.
            StrSQL = String.Format(StrSQL, (Produto.sku ?? "").Replace("'", "''"));

            // The cursor must be moved to the start before the NoFim/Seguinte loop reads rows.
            StdBE100.StdBELista rs = Motor.Consulta(StrSQL);
            rs.NoInicio();

            while (!rs.NoFim())
            {
                Globals.Wordpress.Download clsFicheiro = new Globals.Wordpress.Download();

                string StrFicheiro = "";
                string StrMimeType = "";
                string StrNomeficheiro = "";
                string StrLink = "";
                string StrID = "";
                string StrExtensao = "";

                // The original file name supplies the extension for the stored copy and the name
                // given to the uploaded media.
                StrNomeficheiro = rs.Valor(1).ToString();
                StrLink = rs.Valor("CDU_LinkWordpress").ToString();
                StrID = rs.Valor("id").ToString();

                // The stored copy is named after the row id, not the original name: id 15 with
                // Manual.pdf is read from ANEXOS\15.pdf.
                StrExtensao = Path.GetExtension(StrNomeficheiro);

                try
                {
                    // A non-blank stored link means the file was published before, so it is reused
                    // as is and no upload or file check happens.
                    if (StrLink.Trim().Length > 0)
                    {
                        clsFicheiro.file = StrLink;
                        clsFicheiro.name = rs.Valor(2).ToString();
                        clsFicheiros.Add(clsFicheiro);
                    }
                    else
                    {

                        // A new XML-RPC client is built for each row that needs an upload, from
                        // the URL, user and password in clsDadosWordpress.
                        JoeBlogs.WordPressWrapper WordPress = new JoeBlogs.WordPressWrapper(clsDadosWordpress.wordpress_url + "xmlrpc.php", clsDadosWordpress.UserAdmin, clsDadosWordpress.PasswordAdmin);

                        StrFicheiro = Motor.DSO.Plat.RegistryDrarotro.DaPercursoDadosEx("GCP", "Default") + @"\ANEXOS\" + StrID + StrExtensao;
                        // Collapses the doubled separator left when the data path ends with a
                        // backslash, only when the path does not start with one, so a UNC prefix
                        // like \\server keeps its leading pair.
                        if (StrFicheiro.Substring(0, 1) != @"\")
                            StrFicheiro = StrFicheiro.Replace(@"\\", @"\");

                        if (chkLogCompleto.Checked) DaLog("Ficheiro a Sincronizar: " + StrFicheiro);
                        // A missing file is only logged, and the row adds nothing to the list.
                        if (File.Exists(StrFicheiro))
                        {
                            // Create a byte array of file stream length
                            byte[] DadosFicheiro = System.IO.File.ReadAllBytes(StrFicheiro);
                            // The extension is compared without its dot and in upper case, so
                            // ".Docx" matches DOCX.
                            switch (StrExtensao.Replace(".", "").ToUpper())
                            {
                                case "DOC":
                                case "DOCX":
                                    StrMimeType = "application/msword";
                                    break;
                                case "XLS":
                                case "XLSX":
                                    StrMimeType = "application/excel";
                                    break;

                                case "PDF":
                                    StrMimeType = "application/pdf";
                                    break;

                            }

                            if (chkLogCompleto.Checked) DaLog("Inicio da importação do Ficheiro: " + StrFicheiro);

                            // The whole file goes in the request as bytes. The URL returned by
                            // WordPress becomes the download link.
                            JoeBlogs.MediaObjectInfo info = WordPress.NewMediaObject(new JoeBlogs.MediaObject
                            {
                                Bits = DadosFicheiro,
                                Name = StrNomeficheiro,
                                Type = StrMimeType
                            });

                            clsFicheiro.file = info.URL;

                            if (chkLogCompleto.Checked) DaLog("Importado com sucesso: " + StrFicheiro);

                            clsFicheiro.name = rs.Valor(2).ToString();
                            clsFicheiros.Add(clsFicheiro);
                        }
                        else
                        {
                            // Doubled backslashes are collapsed in the logged path, including a
                            // UNC prefix that was kept in StrFicheiro.
                            DaLog(String.Format("Importação de Documentos - Artigo ({0}) - Ficheiro Inexistente ({1})", Produto.sku, StrFicheiro.Replace(@"\\", @"\")));
                        }

                    }
                }
                catch (Exception Erro)
                {
                    // StrFicheiro is still "" if the error came before the path was built, for
                    // example while creating the client.
                    DaLog(String.Format("Ocorreu um Erro - Importação de Documentos - Artigo '{0}' - Documento '{1}' - {2}", Produto.sku, StrFicheiro, TrataErro(Erro.Message)));

                }

                // Seguinte sits outside the try, so the cursor moves on even after a failed row
                // and the loop cannot repeat it.
                rs.Seguinte();
            }



            // The list replaces any earlier downloads, even when empty because no rows matched or
            // every row failed.
            Produto.downloads = clsFicheiros;
            if (chkLogCompleto.Checked) DaLog("Importação de Documentos do Artigo (Fim): " + Produto.sku);

        }
        /// <summary>
        /// Fills Produto.images with the jpg, jpeg, png and gif attachments flagged Web='1', in
        /// Descricao order, each with a position index.
        /// </summary>
        private void ImagensProduto(ref Globals.Wordpress.Product Produto)
        {
            Globals.Wordpress.ImageList clsListaImagens = new Globals.Wordpress.ImageList();

            string StrSQL = "";
            // Counts every row read, not only the images added, so it is the row's place in the
            // query result.
            int IndexImagem = 0;

            if (chkLogCompleto.Checked) DaLog("Importação das Imagens: " + Produto.sku);

            StrSQL = " SELECT id, FicheiroOrig, Descricao, CDU_LinkWordpress, isnull(CDU_IDWordpress,'0') as CDU_IDWordpress FROM Anexos WHERE Tabela = 4 AND Chave = '{0}'";
            StrSQL = StrSQL + " AND (FicheiroOrig like '%.jpg' OR FicheiroOrig like '%.jpeg' OR FicheiroOrig like '%.png' OR FicheiroOrig like '%.gif')";
            StrSQL = StrSQL + " AND Web='1'";
            StrSQL = StrSQL + " Order By Descricao";

            StrSQL = String.Format(StrSQL, (Produto.sku ?? "").Replace("'", "''"));

            StdBE100.StdBELista rs = Motor.Consulta(StrSQL);
            rs.NoInicio();

            while (!rs.NoFim())
            {
                Globals.Wordpress.Image clsImagem = new Globals.Wordpress.Image();

                string StrCaminho = "";
                string StrIDAnexo = "";
                string StrMimeType = "";
                string StrNomeficheiro = "";
                string StrLink = "";
                string StrIDWordpress = "";
                string StrExtensao = "";

                StrNomeficheiro = rs.Valor(1).ToString();
                StrIDAnexo = rs.Valor("id").ToString();
                StrLink = rs.Valor("CDU_LinkWordpress").ToString();
                // The query maps a null CDU_IDWordpress to '0', so a linked image with no stored
                // id gets id 0.
                StrIDWordpress = rs.Valor("CDU_IDWordpress").ToString();

                StrExtensao = Path.GetExtension(StrNomeficheiro);
                try
                {
                    // As with documents, a stored link is reused and the file is not uploaded
                    // again.
                    if (StrLink.Trim().Length > 0)
                    {
                        clsImagem.src = StrLink;
                        clsImagem.title = rs.Valor(2).ToString();
                        clsImagem.alt = StrNomeficheiro;
                        clsImagem.position = IndexImagem;
                        // A non-numeric id makes Convert.ToInt32 throw; the catch logs it and the
                        // image is left out.
                        clsImagem.id = Convert.ToInt32(StrIDWordpress);
                        clsListaImagens.Add(clsImagem);
                    }
                    else
                    {

                        JoeBlogs.WordPressWrapper WordPress = new JoeBlogs.WordPressWrapper(clsDadosWordpress.wordpress_url + "xmlrpc.php", clsDadosWordpress.UserAdmin, clsDadosWordpress.PasswordAdmin);

                        // Same naming and separator handling as the documents: the anexo id plus
                        // the original extension, under ANEXOS.
                        StrCaminho = Motor.DSO.Plat.RegistryDrarotro.DaPercursoDadosEx("GCP", "Default") + @"\ANEXOS\" + StrIDAnexo + StrExtensao;
                        if (StrCaminho.Substring(0, 1) != @"\")
                            StrCaminho = StrCaminho.Replace(@"\\", @"\");
                        if (chkLogCompleto.Checked) DaLog("Imagem a Sincronizar: " + StrCaminho);
                        if (File.Exists(StrCaminho))
                        {
                            // Any other extension falls back to image/jpeg.
                            switch (StrExtensao.Replace(".", "").ToUpper())
                            {
                                case "JPG":
                                case "JPEG":
                                    StrMimeType = "image/jpeg";
                                    break;
                                case "PNG":
                                    StrMimeType = "image/png";
                                    break;
                                case "GIF":
                                    StrMimeType = "image/gif";
                                    break;
                                default:
                                    StrMimeType = "image/jpeg";
                                    break;
                            }

                            if (chkLogCompleto.Checked) DaLog("Inicio da importação da Imagem: " + StrCaminho);
                            // An upload failure does not throw here: UploadFiletoFTP logs it and
                            // returns "", and the image is left out.
                            string FileLocation = UploadFiletoFTP(StrCaminho, StrNomeficheiro);

                            // An empty location means the upload failed, and UploadFiletoFTP has
                            // already logged it.
                            if (FileLocation.Length > 0)
                            {
                                if (chkLogCompleto.Checked) DaLog("Importado com sucesso: " + StrCaminho);

                                // Uploaded images carry only the public URL from FTPWebSite; no id
                                // is set, unlike the linked branch.
                                clsImagem.src = FileLocation;
                                clsImagem.title = rs.Valor(2).ToString();
                                clsImagem.alt = StrNomeficheiro;
                                clsImagem.position = IndexImagem;

                                clsListaImagens.Add(clsImagem);
                            }
                        }
                        else
                        {
                            DaLog(String.Format("Importação de Imagens - Artigo ({0}) - Ficheiro Inexistente ({1})", Produto.sku, StrCaminho.Replace(@"\\", @"\")));
                        }

                    }
                }
                catch (Exception Erro)
                {
                    DaLog(String.Format("Ocorreu um Erro - Importação de Imagens - Artigo '{0}' - Imagem '{1}' - {2}", Produto.sku, StrCaminho, TrataErro(Erro.Message)));

                }

                rs.Seguinte();
                // Runs for skipped rows as well, so positions can have gaps. With three rows where
                // the second file is missing, the images added get positions 0 and 2.
                IndexImagem = IndexImagem + 1;
            }



            // As with downloads, the list replaces any earlier images even when it is empty.
            Produto.images = clsListaImagens;
            if (chkLogCompleto.Checked) DaLog("Importação de Imagens do Artigo (Fim): " + Produto.sku);

        }
        /// <summary>
        /// Uploads a file to FTPAddress + DestinationFile and returns FTPWebSite + DestinationFile as
        /// the public URL. Both settings must end with the separator the name needs. On any error
        /// it logs and returns "", never throws.
        /// </summary>
        private string UploadFiletoFTP(string OriginalFile, string DestinationFile)
		{
            string result = "";
			try
			{
                // The path actually read is the one this platform call returns, not OriginalFile
                // itself.
                var FicheiroAtualizar = Plataforma.Ficheiros.DaLocalizacaoFicheiro(OriginalFile);

                // The destination is a plain string join. With FTPAddress ending in "/" and a name
                // of a.jpg, the upload goes to that folder as a.jpg.
                string UploadPath = clsDadosWordpress.FTPAddress + DestinationFile;
                FtpWebRequest reqFTP;

                reqFTP = (FtpWebRequest)FtpWebRequest.Create(UploadPath);

                // Binary mode sends the bytes unchanged, with no text line-ending conversion that
                // would corrupt images.
                reqFTP.UseBinary = true;
                reqFTP.Method = WebRequestMethods.Ftp.UploadFile;
                reqFTP.Credentials = new NetworkCredential(clsDadosWordpress.FTPLogin, clsDadosWordpress.FTPPassword);
                byte[] DadosFicheiro = System.IO.File.ReadAllBytes(FicheiroAtualizar);
                // The declared length is the exact byte count read, and the whole array is written
                // in one call.
                reqFTP.ContentLength = DadosFicheiro.Length;
                using (Stream s = reqFTP.GetRequestStream())
                    s.Write(DadosFicheiro, 0, DadosFicheiro.Length);
                // Closing the request stream sends the data; the server's final reply is then read,
                // so a refusal that only shows there is caught here.
                reqFTP.GetResponse().Close();

                // The URL is built only after the server replied without error. A failure before
                // this point leaves result as "".
                result = clsDadosWordpress.FTPWebSite + DestinationFile;
			}
			catch (Exception Erro)
			{
				// Erro.ToString() is logged, so the full exception text goes to the log and not
				// only the message.
				DaLog("Ocorreu um Erro - Upload de Imagem - " + OriginalFile + " - " + TrataErro(Erro.ToString()));
			}

            return result;
		}
    }
}
