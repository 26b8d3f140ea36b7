/*
 * Turns XML exports from a web intranet into ERP documents through the engine object Motor,
 * logging progress to TxtLog via DaLog. Each button handler disables the controls, checks that the
 * needed document combos hold a real choice, runs a Trata* routine and re-enables the controls. A
 * Trata* routine loads XML from UrlSite plus a relative path, reads fields by child position,
 * builds and saves one document per record, and reports it back with a GET whose body must be
 * "OK". Some paths also print PDFs, send e-mail, upload by FTP and call the ICP service inside a
 * TransactionScope. The four-argument constructor must run first, since it sets Motor, Plataforma
 * and UrlSite and fills the combos.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Threading;
using System.Transactions;
using System.Windows.Forms;
using System.Xml;
using FluentFTP;
using Drarotro.Wordpress.Extensibility.ICPService;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Drarotro.Wordpress.Extensibility.Globals;
using ErpBS100;
using StdBE100;
using StdPlatBS100;
using BasBE100;
using CmpBE100;
using VndBE100;
using InvBE100;
using IntBE100;
using System.IO;

namespace Drarotro.Wordpress.Extensibility
{
    public partial class FrmIntegrateIntranet : Form
    {
        /// <summary>
        /// ERP engine used for every query (Consulta), lookup, document build, save, print and
        /// cancel in this form. Only the four-argument constructor assigns it.
        /// </summary>
        ErpBS Motor;
        /// <summary>
        /// Platform interface; GetDataSet takes the company connection string from it and
        /// btnSincIntranet_Click takes the attachments folder from it.
        /// </summary>
        StdBSInterfPub Plataforma;

        /// <summary>
        /// Database name that btnSincIntranet_Click substitutes for each [BDLOJAS] placeholder in
        /// its sales query.
        /// </summary>
        string BDLojas;
        /// <summary>
        /// Base address of the intranet site, always ending in one slash after the constructor, so
        /// relative paths such as "orders/export.php" can be appended directly.
        /// </summary>
        string UrlSite;

        Globals.Wordpress clsDadosWordpress;

        object motor;
        object plataforma;

        /// <summary>
        /// HTTP verbs numbered from 1 to 6 in the order listed.
        /// </summary>
        public enum RequestMethod
        {
            HEAD = 1,
            GET = 2,
            POST = 3,
            PUT = 4,
            PATCH = 5,
            DELETE = 6
        }

        /// <summary>
        /// Combo entry that shows Name and carries Value. Document combos get Values of the form
        /// "Documento/Serie" from CarregaDocumentos; every combo starts with a " - Selecione - "
        /// entry whose Value is empty, which the handlers treat as no choice.
        /// </summary>
        private class ItemComboBox
        {
            public string Name;
            public string Value;

            public ItemComboBox(string name, string value)
            {
                Name = name;
                Value = value;
            }

            /// <summary>
            /// The ComboBox displays items through ToString, so the user sees Name.
            /// TrataXMLFornecedores also tests SelectedItem?.ToString(), which for the placeholder
            /// is " - Selecione - ", not an empty string.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// Order matters: InitializeComponent creates the controls, the fields are set next, and
        /// only then does Inicializa query through Motor and fill the combos.
        /// </summary>
        public FrmIntegrateIntranet(string URL, string BaseDadosLojas, ErpBS MotorERP, StdBSInterfPub PlataformaERP)
        {
            InitializeComponent();

            Motor = MotorERP;
            Plataforma = PlataformaERP;

            BDLojas = BaseDadosLojas;
            // TrimEnd removes every trailing slash before one is added back, so an address ending
            // in "//" or in none ends in exactly one. A null URL makes TrimEnd throw.
            UrlSite = URL.TrimEnd('/') + "/";

            // Must come after Motor is assigned, because CarregaDocumentos runs its queries
            // through it.
            Inicializa();
        }

        /// <summary>
        /// Stores the two untyped references only; it does not call InitializeComponent or
        /// Inicializa, and Motor, Plataforma and UrlSite stay unset.
        /// </summary>
        public FrmIntegrateIntranet(ref object motor, ref object plataforma)
        {
            this.motor = motor;
            this.plataforma = plataforma;
        }

        /// <summary>
        /// Fills every document, warehouse and supplier combo, then writes the assembly version
        /// into LblVersao.
        /// </summary>
        private void Inicializa()
        {

            CarregaDocumentos();

            System.Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            LblVersao.Text = string.Format(" - Ver.: {0} -  ", ver.Major + "." + ver.Minor + "." + ver.Build);

        }

        /// <summary>
        /// Rebuilds each selection combo from the database. Every combo is cleared and gets the
        /// empty-valued placeholder first, so index 0 is always "no choice". For the query-driven
        /// combos, column 0 ("Documento/Serie") becomes the Value and column 1 (description plus
        /// code) the shown Name.
        /// </summary>
        private void CarregaDocumentos()
        {
            string strSql = "";

            // Documentos Compra
            strSql = "select Documento + '/' + SC.Serie, DC.Descricao + ' - ' +  Documento + '/' + SC.Serie as Descricao, PagarReceber, TipoDocSTK, TipoDocumento ";
            // WITH (NOLOCK) reads without taking shared locks in SQL Server, so the list can
            // include uncommitted rows but never waits on other writers.
            strSql += "from DocumentosCompra DC WITH (NOLOCK) Inner Join SeriesCompras SC  WITH (NOLOCK) on DC.Documento=SC.TipoDoc ";
            // Only active series whose start year is last year or later are listed.
            strSql += "Where SC.SerieInactiva='0' AND YEAR(SC.DataInicial) >= Year(getdate())-1 ";
            strSql += "order by TipoDocumento, Descricao";

            // Columns are read by position below: 0 is "Documento/Serie", 1 the description, 2
            // PagarReceber, 3 TipoDocSTK and 4 TipoDocumento.
            StdBELista Linhas = Motor.Consulta(strSql);

            cmbDocFatura.Items.Clear();
            cmbDocFatura.Items.Add(new ItemComboBox(" - Selecione - ", ""));

            cmbDocCompra.Items.Clear();
            cmbDocCompra.Items.Add(new ItemComboBox(" - Selecione - ", ""));

            cmbDocCredito.Items.Clear();
            cmbDocCredito.Items.Add(new ItemComboBox(" - Selecione - ", ""));

            // StdBELista is walked as a cursor: NoInicio positions on the first row, NoFim reports
            // the end and Seguinte advances; without Seguinte the loop would never end.
            Linhas.NoInicio();

            while (!Linhas.NoFim())
            {

                // Rows with PagarReceber "P" feed the invoice and purchase combos; every other
                // value goes to the credit-note combo regardless of type. For example, "P" with
                // type 4 lands in cmbDocFatura, "P" with type 2 in cmbDocCompra, and "R" with type
                // 4 only in cmbDocCredito.
                if (Linhas.Valor(2).ToString() == "P")
                {
                    // Type 4 and the "<= 3" test below are exclusive, so a "P" row lands in at
                    // most one of the two combos; types 5 and above land in neither.
                    if (Linhas.Valor(4).ToString() == "4")
                    {
                        cmbDocFatura.Items.Add(new ItemComboBox(Linhas.Valor(1).ToString(), Linhas.Valor(0).ToString()));
                    }

                    // Convert.ToInt32 throws FormatException if TipoDocumento is not integer text,
                    // which ends the whole load.
                    if (Convert.ToInt32(Linhas.Valor(4).ToString()) <= 3)
                    {
                        cmbDocCompra.Items.Add(new ItemComboBox(Linhas.Valor(1).ToString(), Linhas.Valor(0).ToString()));
                    }
                }
                else
                {
                    // Credit-note documents are any non-"P" row, with no filter on document type.
                    cmbDocCredito.Items.Add(new ItemComboBox(Linhas.Valor(1).ToString(), Linhas.Valor(0).ToString()));
                }

                Linhas.Seguinte();
            }


            //Armazéns
            strSql = "select Armazem, Descricao ";
            // All warehouses are listed, with no active or series filter; the Value is the
            // warehouse code.
            strSql += "from Armazens ";
            strSql += "order by Descricao";

            Linhas = Motor.Consulta(strSql);

            cmbArmazem.Items.Clear();
            cmbArmazem.Items.Add(new ItemComboBox(" - Selecione - ", ""));

            Linhas.NoInicio();
            while (!Linhas.NoFim())
            {
                cmbArmazem.Items.Add(new ItemComboBox(Linhas.Valor(1).ToString(), Linhas.Valor(0).ToString()));
                Linhas.Seguinte();
            }

            // Documentos Internos
            strSql = "select Documento + '/' + SC.Serie, DC.Descricao + ' - ' +  Documento + '/' + SC.Serie as Descricao, PagarReceber, TipoDocSTK, TipoDocumento ";
            // Same active-series and start-year filter as the purchase query, applied to internal
            // documents.
            strSql += "from DocumentosInternos DC WITH (NOLOCK) Inner Join SeriesInternos SC  WITH (NOLOCK) on DC.Documento=SC.TipoDoc ";
            strSql += "Where SC.SerieInactiva='0'  AND YEAR(SC.DataInicial) >= Year(getdate())-1 ";
            strSql += "order by TipoDocumento, Descricao";

            Linhas = Motor.Consulta(strSql);

            cmbDocInterno.Items.Clear();
            cmbDocInterno.Items.Add(new ItemComboBox(" - Selecione - ", ""));

            Linhas.NoInicio();

            while (!Linhas.NoFim())
            {
                // Unlike purchases, every internal document row is added with no split by
                // PagarReceber or type.
                cmbDocInterno.Items.Add(new ItemComboBox(Linhas.Valor(1).ToString(), Linhas.Valor(0).ToString()));
                Linhas.Seguinte();
            }

            // Documentos Transferencias
            strSql = "select Documento + '/' + SS.Serie, SS.Descricao + ' - ' +  Documento + '/' + SS.Serie as Descricao ";
            // Stock documents use the series description (SS.Descricao) in the shown Name, not the
            // document description.
            strSql += " from DocumentosStk DS WITH (NOLOCK) Inner Join SeriesStocks SS  WITH (NOLOCK) on DS.Documento=SS.TipoDoc ";
            strSql += " Where SS.SerieInactiva='0'  AND YEAR(SS.DataInicial) >= Year(getdate())-1 ";
            strSql += " and DS.TipoDocumento='3' ";// Tipo Transferencia
            strSql += "order by TipoDocumento, Descricao";

            Linhas = Motor.Consulta(strSql);

            cmbDocTransf.Items.Clear();
            cmbDocTransf.Items.Add(new ItemComboBox(" - Selecione - ", ""));

            Linhas.NoInicio();

            while (!Linhas.NoFim())
            {
                cmbDocTransf.Items.Add(new ItemComboBox(Linhas.Valor(1).ToString(), Linhas.Valor(0).ToString()));
                Linhas.Seguinte();
            }

            // Fixed supplier entries; the Value is sent as the FORNECEDOR query parameter by
            // TrataXMLFornecedores.
            cmbFornecedor.Items.Clear();
            cmbFornecedor.Items.Add(new ItemComboBox(" - Selecione - ", ""));
            cmbFornecedor.Items.Add(new ItemComboBox("Cesman", "20"));
            cmbFornecedor.Items.Add(new ItemComboBox("Orniex", "1"));
            cmbFornecedor.Items.Add(new ItemComboBox("Propecuaria", "100"));

            //Documentos Venda Fatura
            strSql = "select Documento + '/' + SS.Serie, SS.Descricao + ' - ' +  Documento + '/' + SS.Serie as Descricao ";
            // The sale-invoice and sale-guide lists below differ only in the TipoDocumento filter,
            // so each sale document type appears in at most one of them.
            strSql += " from DocumentosVenda DS WITH (NOLOCK) Inner Join SeriesVendas SS  WITH (NOLOCK) on DS.Documento=SS.TipoDoc ";
            strSql += " Where SS.SerieInactiva='0'  AND YEAR(SS.DataInicial) >= Year(getdate())-1 ";
            strSql += " and DS.TipoDocumento='4' ";// Fatura
            strSql += "order by TipoDocumento, Descricao";

            Linhas = Motor.Consulta(strSql);

            cmbDocVenda.Items.Clear();
            cmbDocVenda.Items.Add(new ItemComboBox(" - Selecione - ", ""));

            Linhas.NoInicio();

            while (!Linhas.NoFim())
            {
                cmbDocVenda.Items.Add(new ItemComboBox(Linhas.Valor(1).ToString(), Linhas.Valor(0).ToString()));
                Linhas.Seguinte();
            }

            //Documentos Venda - Guia
            strSql = "select Documento + '/' + SS.Serie, SS.Descricao + ' - ' +  Documento + '/' + SS.Serie as Descricao ";
            strSql += " from DocumentosVenda DS WITH (NOLOCK) Inner Join SeriesVendas SS  WITH (NOLOCK) on DS.Documento=SS.TipoDoc ";
            strSql += " Where SS.SerieInactiva='0'  AND YEAR(SS.DataInicial) >= Year(getdate())-1 ";
            strSql += " and DS.TipoDocumento='3' ";// Guia
            strSql += "order by TipoDocumento, Descricao";

            // Reuses the same variable; the previous list is simply replaced.
            Linhas = Motor.Consulta(strSql);

            cmbDocVendaGuia.Items.Clear();
            cmbDocVendaGuia.Items.Add(new ItemComboBox(" - Selecione - ", ""));

            Linhas.NoInicio();

            while (!Linhas.NoFim())
            {
                cmbDocVendaGuia.Items.Add(new ItemComboBox(Linhas.Valor(1).ToString(), Linhas.Valor(0).ToString()));
                Linhas.Seguinte();
            }
        }

        /// <summary>
        /// Appends one line to TxtLog. Empty text adds only a line break, which callers use as a
        /// blank separator; other text is prefixed with the short time, e.g. "14:05 - Documento
        /// criado...". The whole Text is rebuilt on every call, so each call costs more as the log
        /// grows.
        /// </summary>
        private void DaLog(string Texto)
        {
            if (Texto.Length == 0)
                TxtLog.Text = TxtLog.Text + Environment.NewLine;
            else
                TxtLog.Text = TxtLog.Text + Environment.NewLine + DateTime.Now.ToShortTimeString() + " - " + Texto;

            // Moving the caret to the end makes the box scroll to the newest line.
            TxtLog.Select(TxtLog.Text.Length, 0);
            TxtLog.SelectionStart = TxtLog.TextLength + 1;

            // Pumps pending window messages so the log repaints during long runs on the UI thread.
            // It also lets clicks on enabled controls run, which is why the handlers disable them
            // first.
            Application.DoEvents();
        }

        /// <summary>
        /// Removes carriage returns, line feeds and tabs without inserting anything, e.g.
        /// "select\r\n\tA" becomes "selectA"; words separated only by a line break therefore run
        /// together.
        /// </summary>
        public string Transform(string data)
        {
            string Semquebras = data;
            Semquebras = Semquebras.Replace("\r", string.Empty);
            Semquebras = Semquebras.Replace("\n", string.Empty);
            Semquebras = Semquebras.Replace("\t", string.Empty);
            return Semquebras;
        }

        /// <summary>
        /// Passes the SQL through Transform before executing it on Motor.DSO, so multi-line SQL
        /// text needs explicit spaces between its words.
        /// </summary>
        private void ExecutaSql(string sql)
        {
            Motor.DSO.ExecuteSQL(Transform(sql));
        }

        /// <summary>
        /// Returns column 0 of the first row as text, or "" when the query returns no rows or
        /// reading the value throws. The loop stops after one row via break. Exceptions from
        /// Consulta itself are not caught here and reach the caller.
        /// </summary>
        private string DaValorAtributo(string sql)
        {
            string strRetorno = "";

            StdBELista objListaAux = Motor.Consulta(sql);

            objListaAux.NoInicio();
            while (!objListaAux.NoFim())
            {
                try
                {
                    strRetorno = objListaAux.Valor(0).ToString();
                }
                catch (Exception)
                {
                    strRetorno = "";
                }
                break;
            }
            return strRetorno;
        }

        private void CarregaLista (string Tipo)
        {
        }

        #region Métodos Eventos Click Botões

        // Mudar estado dos botões
        private void MudaEstadoBotoes(bool Estado)
        {
            // Disables the buttons and lists during a run (all but the ICP suppliers button), so a
            // second run cannot start from them mid-way. DoEvents makes the change visible at once.
            BtnFornecedores.Enabled = Estado;

            // The log-clear button is also disabled, so DaLog output cannot be wiped while a run
            // is writing to it.
            btnLimparLog.Enabled = Estado;

            BtnEncomendas.Enabled = Estado;

            BtnEncomendasInternet.Enabled = Estado;

            BtnCriarProdutos.Enabled = Estado;


            // The combos are disabled as well because the Trata* routines read SelectedItem again
            // for every record; changing one mid-run would switch document type or series between
            // records.
            cmbArmazem.Enabled = Estado;
            cmbDocCredito.Enabled = Estado;
            cmbDocFatura.Enabled = Estado;
            cmbDocInterno.Enabled = Estado;
            cmbDocTransf.Enabled = Estado;
            cmbDocCompra.Enabled = Estado;
            cmbDocVenda.Enabled = Estado;
            cmbDocVendaGuia.Enabled = Estado;

            // Repaints the controls immediately, before the long synchronous work that follows.
            Application.DoEvents();
        }

        // Fornecedores
        private void BtnFornecedores_Click(object sender, EventArgs e)
        {
            // Controls go back on at the end, but only WebException is caught below; any other
            // exception from TrataXMLFornecedores leaves the handler before the final
            // MudaEstadoBotoes(true).
            MudaEstadoBotoes(false);

            // "as" plus "?." makes both no selection and the placeholder yield a null or empty
            // Value. Both documents are required because the feed can contain credit notes ("NC")
            // and invoices, each using its own combo.
            if (string.IsNullOrEmpty((cmbDocCredito.SelectedItem as ItemComboBox)?.Value) || string.IsNullOrEmpty((cmbDocFatura.SelectedItem as ItemComboBox)?.Value))
            {
                MessageBox.Show("Deve seleccionar um documento de Fatura e de Nota de Crédito a ser gerado");
            }
            else
            {
                
                // ValidaTiposDoc returns true unconditionally, so this branch always runs once
                // both combos are filled.
                if (ValidaTiposDoc() == true)
                {
                    try
                    {
                        WebClient client = new WebClient();

                        DaLog("A descarregar Faturas dos fornecedores....");

                        // Downloads the supplier XML, creates the documents and marks them
                        // exported; per-document save errors are logged inside and do not end the
                        // run.
                        TrataXMLFornecedores();

                        DaLog("Processo de sincronização de Faturas terminado.");
                    }
                    catch (WebException webex)
                    {
                        // Shows the full exception text, including its stack trace, in a message
                        // box.
                        MessageBox.Show(webex.ToString());
                    }
                }

            }

            MudaEstadoBotoes(true);
        }

        /// <summary>
        /// Checks the chosen invoice document only when its Value contains "/" after the first
        /// character. It fails when the document has no stock link and its TipoDocumento is below
        /// 3: type 2 without link fails, type 2 with link passes, type 4 without link passes. The
        /// caller ensures a real selection first, since a null SelectedItem would throw here.
        /// </summary>
        private bool ValidaTiposDocICP()
        {
            bool bRes = true;

            ItemComboBox DocSel;
            string DocFat = "";
            int TipoDocCompra = 0;

            DocSel = (ItemComboBox)cmbDocFatura.SelectedItem;

            if (DocSel.Value.IndexOf("/") > 0)
            {
                DocFat = DocSel.Value.Split('/')[0];
                // The series part after "/" is ignored; attributes are read for the document code
                // only.
                TipoDocCompra = (int)Motor.Compras.TabCompras.DaValorAtributo(DocFat, "TipoDocumento");

                if ((bool)Motor.Compras.TabCompras.DaValorAtributo(DocFat, "LigaStocks") != true && TipoDocCompra < 3)
                {
                    MessageBox.Show("O documento de Fatura '" + DocFat + "' não é de um tipo Stock/Trans ou Financeiro ou não possui ligação a Stocks. Altere por favor o documento.", "Atenção", MessageBoxButtons.OK);
                    bRes = false;
                }
            }

            return bRes;
        }

        /// <summary>
        /// Always true; BtnFornecedores_Click never stops at this check.
        /// </summary>
        private bool ValidaTiposDoc()
        {
            return true;
        }

        /// <summary>
        /// Returns the lowest warehouse code whose chosen fields contain campo, or "ERM" when campo
        /// is empty or nothing matches. procuracodigo searches the code and wins over procuranome,
        /// which searches the description; with both false it searches Morada, Localidade and
        /// CpLocalidade. For campo "Porto" in address mode, any warehouse whose locality contains
        /// "Porto" matches.
        /// </summary>
        private string DaArmazemDocumentos(string campo, bool procuracodigo = false, bool procuranome = false)
        {
            string codigoretorno = "ERM";
            string StrSql = "";

            if (campo.Length > 0)
            {
                // Doubling single quotes keeps the value inside its SQL literal, e.g. "D'Ouro"
                // becomes "D''Ouro". LIKE wildcards are not escaped, so "_" or "%" in campo still
                // act as patterns.
                string campoSql = campo.Replace("'", "''");

                StrSql += " select Top 1 Armazem ";
                StrSql += " from Armazens WITH (NOLOCK)";
                // "1=1 AND (" lets each branch append just its condition; the matching ")" is
                // added after the branches.
                StrSql += " Where 1=1 AND (";

                if (procuracodigo == true)
                    StrSql = StrSql + " isnull(armazem,'') like '%" + campoSql + "%'";
                else
                {
                    if (procuranome == true)
                        StrSql = StrSql + " isnull(Descricao,'') like '%" + campoSql + "%'";
                    else
                    {
                        StrSql = StrSql + " isnull(Morada,'') like '%" + campoSql + "%'";
                        StrSql = StrSql + " or isnull(Localidade,'') like '%" + campoSql + "%'";
                        StrSql = StrSql + " or isnull(CpLocalidade,'') like '%" + campoSql + "%'";
                    }
                }

                StrSql += " )";
                StrSql += " order by Armazem";

                StdBELista objListaArmazens = Motor.Consulta(StrSql);

                objListaArmazens.NoInicio();

                // An empty result keeps the "ERM" default set at the start.
                if (!objListaArmazens.NoFim())
                {
                    codigoretorno = objListaArmazens.Valor(0).ToString();
                }
            }

            return codigoretorno;
        }

        /// <summary>
        /// Downloads supplier documents and creates one purchase document per record. Records with
        /// any unresolved line are logged and skipped, neither saved nor marked exported; saved
        /// ones are then marked through MarcaDocumentoComoExportado. Load or parse errors from
        /// docxml.Load are not caught here and reach the click handler.
        /// </summary>
        private void TrataXMLFornecedores()
        {
            string StrIdWordpress = "";
            string StrCodDoc = "";
            string StrCentro = "";
            string StrCodGuia = "";
            string StrNumDoc = "";
            string StrData = "";
            string StrCodFornecedor = "";
            string StrNomeFornecedor = "";
            string StrRef = "";
            string StrEAN = "";
            string StrDescricao = "";
            string StrQuantidade = "";
            string StrPrecUnit = "";
            string StrPercentDesc = "";
            string StrTotal = "";
            string strPrecoCusto = "";
            string strNomeCentro = "";
            string strDataInsercao = "";
            string strIDFatura = "";
            string strObs = "";
            string strMorada = "";
            string strCodigoPostal = "";
            string strLocalidade = "";
            string strPais = "";
            string strContribuinte = "";
            string strCondPag = "";
            string StrCodArtigo = "";
            string StrTipoEntidade = "";
            string StrCodigoArmazem = "";

            string strArmazem = "";
            string strLocalidadeCP = "";

            XmlDocument docxml = new XmlDocument();

            // Both placeholders are always replaced below, with the choice or with nothing, so the
            // request always carries both parameters.
            string VarArmazem = "?ARMAZEM=[ARM]&FORNECEDOR=[FORN]";

            // The placeholder passes this test (its Name is not empty) but its Value is "", so no
            // choice yields "?ARMAZEM=&FORNECEDOR=". A chosen code "a1" gives "ARMAZEM=A1"; values
            // are upper-cased and not URL-encoded.
            if (string.IsNullOrEmpty(cmbArmazem.SelectedItem?.ToString()) == false)
            {
                ItemComboBox item = (ItemComboBox)cmbArmazem.SelectedItem;
                VarArmazem = VarArmazem.Replace("[ARM]", item.Value.ToUpper());
            }
            else
                VarArmazem = VarArmazem.Replace("[ARM]", "");

            if (string.IsNullOrEmpty(cmbFornecedor.SelectedItem?.ToString()) == false)
            {
                ItemComboBox item = (ItemComboBox)cmbFornecedor.SelectedItem;
                VarArmazem = VarArmazem.Replace("[FORN]", item.Value.ToUpper());
            }
            else
                VarArmazem = VarArmazem.Replace("[FORN]", "");

            // XmlDocument.Load fetches the URL itself; a network failure surfaces as WebException
            // and malformed XML as XmlException.
            docxml.Load(UrlSite + "suppliers/export.php" + VarArmazem);

            List<int> list = new List<int>();

            // Holds the default series found for a record; it is reset before each lookup.
            string SerieDefeitoFac = "";

            // A iterar através de todas as faturas do xml

            
                string StrTipoDoc = "";
            // Each child of the root is one supplier document. objDoc, BErro and StrCodArtigo
            // start fresh per record, so one failed record does not affect the next.
            foreach (XmlNode noderec in docxml.DocumentElement)
            {
                StrTipoDoc = "";
                StrCodArtigo = "";
                bool BErro = false;
                CmpBEDocumentoCompra objDoc = new CmpBEDocumentoCompra();
                string strDocOrigem = "";

                    // Fields are taken by position, not by element name; positions 2, 9 and 12 are
                    // not read. A record with too few children makes ChildNodes[n] null and
                    // throws, which ends the whole loop because nothing around these reads catches
                    // it.
                    StrIdWordpress = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[0].InnerText);//id
                    StrCodFornecedor = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[1].InnerText);//codigofornecedor

                    StrTipoDoc = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[3].InnerText);//tipodoc
                    StrCodDoc = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[4].InnerText);//coddoc
                    StrNumDoc= System.Net.WebUtility.UrlDecode(noderec.ChildNodes[5].InnerText);//numdoc
                    StrData = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[6].InnerText);//data
                    strNomeCentro= System.Net.WebUtility.UrlDecode(noderec.ChildNodes[7].InnerText);//nomecentro
                    StrCentro = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[8].InnerText);//codigocentro
                    StrCodGuia = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[10].InnerText);//codigoguia
                    strDataInsercao = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[11].InnerText);//datainsercao
                    strContribuinte = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[13].InnerText);//codigo contribuinte
                    StrNomeFornecedor = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[14].InnerText);//nomefornecedor
                    strObs = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[15].InnerText);//observacoes
                    strIDFatura = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[16].InnerText);//IDFatura
                    strCondPag = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[17].InnerText);

                    ItemComboBox DocSel;

                    // Only the exact text "NC" selects the credit-note document; any other value,
                    // including "nc" or empty, uses the invoice document.
                    if (StrTipoDoc == "NC")
                        DocSel = (ItemComboBox)cmbDocCredito.SelectedItem;
                    else
                        DocSel = (ItemComboBox)cmbDocFatura.SelectedItem;

                    // "FC/A" splits into type "FC" and series "A". Values loaded by
                    // CarregaDocumentos always contain the slash, so the default-series branch is
                    // reached only by a value without one.
                    if (DocSel.Value.IndexOf("/") > 0)
                    {
                        objDoc.Tipodoc = DocSel.Value.Split('/')[0];
                        objDoc.Serie = DocSel.Value.Split('/')[1];
                    }
                    else
                    {
                        objDoc.Tipodoc = DocSel.Value;
                        SerieDefeitoFac = "";

                        //Buscar Serie Documento Defeito
                        try
                        {
                            // Default series for module "C" at the document date; errors are
                            // swallowed so the next try can run.
                            SerieDefeitoFac = Motor.Base.Series.DaSerieDefeito("C", objDoc.Tipodoc, Utils.FData(StrData));
                        }
                        catch
                        { }
                        // Falls back to the default series with no date. If both lookups fail,
                        // Serie stays "".
                        if (string.IsNullOrEmpty(SerieDefeitoFac) == true)
                        {
                            try
                            {
                                SerieDefeitoFac = Motor.Base.Series.DaSerieDefeito("C", objDoc.Tipodoc, null);
                            }
                            catch
                            { }
                        }
                        objDoc.Serie = SerieDefeitoFac;
                    }

                    // TipoEntidade and Entidade are set before PreencheDadosRelacionados so it
                    // fills in data for this supplier.
                    objDoc.TipoEntidade = "F";//"Fornecedor";
                    objDoc.Entidade = StrCodFornecedor;   //Código do Fornecedor

                    objDoc.DataDoc = Utils.FData(StrData);                         //Data de Lançamento
                    // The document date is set just before this call; the remaining header fields
                    // (DataIntroducao, NumDocExterno, Observacoes) are written after it.
                    Motor.Compras.Documentos.PreencheDadosRelacionados(objDoc);

                    objDoc.DataIntroducao = Utils.FData(StrData);                         //Data de Introdução


                    // Se fatura de recurso, NumDocExterno = CodDoc do Forn. Spot
                    if (string.IsNullOrEmpty(StrCodGuia) || StrCentro == "14")
                    {
                        // Centre "14" always uses the document code, even when a guide code is
                        // present. For example, guide "G12" with centre "3" gives "G12", while the
                        // same guide with centre "14" gives StrCodDoc.
                        strDocOrigem = StrCodDoc;
                    }
                    else
                    {
                        strDocOrigem = StrCodGuia;
                    }

                    // The chosen external number is also written to the observations as "Doc.
                    // Orig.:" followed by it, and used in every log line for this record.
                    string strNumDocOriginal = strDocOrigem;
                    objDoc.NumDocExterno = strDocOrigem;
                    objDoc.Observacoes = "Doc. Orig.:" + strNumDocOriginal;

                    // An empty DaLog call writes a blank line, separating this record from the
                    // previous one in the log.
                    DaLog("");
                    DaLog("--------------------------------------------------------------------------------------------------------------------------------------------");
                    DaLog("Doc. Orig.:" + strNumDocOriginal);
                    DaLog("Destinatário:" + strNomeCentro);
                    

                    // Tenta encontrar o armazem de acordo com o código, descrição, morada
                    string codigoarmazem = "";
                    // The lookup tries the code first and then the description; no match gives "ERM".
                    codigoarmazem = DaArmazemDocumentos(strNomeCentro, true, false);//codigo
                    // Runs the description search only when the code search found nothing.
                    if (codigoarmazem == "ERM")
                        codigoarmazem = DaArmazemDocumentos(strNomeCentro, false, true);//descrição

                    // Se o armazem ainda não foi encontrado, associa o armazem de acordo com o fornecedor
                    if (codigoarmazem == "ERM")
                    {
                        // Supplier-specific text is stripped from the centre name before the
                        // address-field search. For example, the brackets around a name in
                        // parentheses are removed, and the result is trimmed at both ends.
                        switch (StrCodFornecedor)
                        {
                            // A supplier code from the feed, matched as exact text.
                            case "100": // Propecuária
                                // StrCodigoArmazem only feeds the error message further down. It
                                // is declared outside the loop and set only in these three cases,
                                // so in other cases it keeps the value from an earlier record.
                                StrCodigoArmazem = "Propecuaria";
                                codigoarmazem = strNomeCentro;
                                codigoarmazem = codigoarmazem.Replace("DALNOVEL, LDª", "");
                                codigoarmazem = codigoarmazem.Replace("DALNOVEL LDA", "");
                                codigoarmazem = codigoarmazem.Replace("(", "");
                                codigoarmazem = codigoarmazem.Replace(")", "");
                                codigoarmazem = codigoarmazem.Replace("P - ", "");
                                // Removes every occurrence of "P " anywhere in the name, not just
                                // a leading one; "P Braga" becomes "Braga".
                                codigoarmazem = codigoarmazem.Replace("P ", "");
                                codigoarmazem = codigoarmazem.Trim();
                                codigoarmazem = DaArmazemDocumentos(codigoarmazem, false, false);

                                break;

                            // Another supplier code; only the fixed company text and the brackets
                            // are stripped before the address search.
                            case "1": // Orniex
                                StrCodigoArmazem = "Orniex";
                                codigoarmazem = strNomeCentro;
                                codigoarmazem = codigoarmazem.Replace("DALNOVEL - COMERCIO DE PRODUTOS, LDA.", "");
                                codigoarmazem = codigoarmazem.Replace("(", "");
                                codigoarmazem = codigoarmazem.Replace(")", "");
                                codigoarmazem = codigoarmazem.Trim();
                                codigoarmazem = DaArmazemDocumentos(codigoarmazem, false, false);

                                break;

                            // For this code the trimmed name goes to the address search unchanged.
                            case "20": // Cesman
                                StrCodigoArmazem = "Cesman";
                                codigoarmazem = strNomeCentro;
                                codigoarmazem = codigoarmazem.Trim();
                                codigoarmazem = DaArmazemDocumentos(codigoarmazem, false, false);

                                break;

                            // An empty search term makes DaArmazemDocumentos return "ERM" without
                            // querying.
                            default:
                                codigoarmazem = DaArmazemDocumentos("", false, false);
                                break;
                        }
                    }

                    // a iterar através de todos os artigos de cada fatura
                    foreach (XmlNode noderef in noderec.ChildNodes[18])
                    {
                        // Lines come from child 18 of the record, read by position; position 0 is
                        // not read. If child 18 has no children the document gets no lines, BErro
                        // stays false and it is still saved.
                        StrRef = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[1].InnerText);//referencia
                        StrEAN = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[2].InnerText);//codbarras
                        StrDescricao = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[3].InnerText);//descricao
                        StrQuantidade = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[4].InnerText);//quantidade
                        StrPrecUnit = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[5].InnerText);//precoun
                        string StrPercentDesc1 = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[6].InnerText);//percentdesc1
                        string StrPercentDesc2 = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[7].InnerText);//percentdesc2
                        string StrPercentDesc3 = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[8].InnerText);//percentdesc3
                        StrTotal = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[9].InnerText);//preco total
                        strPrecoCusto = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[10].InnerText);//preco custo

                        // PNV receives the ERP article code matched for this line; an empty value
                        // means no article was found.
                        string PNV = ""; //Verificar se a Referencia é um PNV
                        // Both EAN and reference are required; a line missing either is logged as
                        // "sem EAN", even when only the reference is missing.
                        if (string.IsNullOrEmpty(StrEAN) == false && string.IsNullOrEmpty(StrRef) == false)
                        {
                            //Verifica se existe artigo com este EAN
                            PNV = Motor.Base.Artigos.DaArtigoComCodBarras(ref StrEAN);

                            // No article with that barcode: the supplier reference is used if an
                            // article with exactly that code exists. An empty string from the
                            // barcode lookup skips this fallback and counts as not found below.
                            if (PNV == null)
                            {
                                //se não existir artigo com este EAN, procura um artigo com a referencia enviada pelo operador
                                if ((bool)Motor.Base.Artigos.Existe(StrRef))
                                    PNV = StrRef;
                            }

                            // Only lines resolved to an article are added; unresolved ones mark
                            // the whole document as failed but the loop continues so every missing
                            // article is listed.
                            if (string.IsNullOrEmpty(PNV) == false)
                            {
                                double StrQuantidadeD = 0;
                                double StrPrecUnitD = 0;
                                double StrTotalD = 0;

                                // Dots become commas before Utils.FDbl, e.g. "2.5" becomes "2,5"
                                // for a comma-decimal format.
                                StrQuantidadeD = Utils.FDbl(StrQuantidade.Replace(".", ","));
                                StrPrecUnitD = Utils.FDbl(StrPrecUnit.Replace(".", ","));
                                StrTotalD = Utils.FDbl(StrTotal.Replace(".", ","));

                                // The same warehouse code is passed as both warehouse and
                                // location, and the line gets the feed's unit price, total and
                                // first discount.
                                Motor.Compras.Documentos.AdicionaLinha(objDoc, PNV, ref StrQuantidadeD, ref codigoarmazem, ref codigoarmazem, StrPrecUnitD, StrTotalD, StrPercentDesc1);

                                if (chkApresentaDetalhes.Checked)
                                    DaLog("Artigo adicionado - Artigo: '" + PNV + "' - Referência: '" + StrRef + "' - EAN: '" + StrEAN + "'" );
                            }
                            else
                            {
                                // The text is collected per record and printed in one log entry
                                // after all lines are read.
                                BErro = true;
                                StrCodArtigo += Environment.NewLine + "Artigo não encontrado - Referência: '" + StrRef + "' - EAN: '" + StrEAN + "' - Descrição: '" + StrDescricao + "'";
                            }
                        }
                        else
                        {
                            BErro = true;
                            StrCodArtigo += Environment.NewLine + "Artigo sem EAN: '" + StrRef + "' - Descrição: '" + StrDescricao + "'";
                        }
                    }
                    // A failed document is logged only; MarcaDocumentoComoExportado is not called
                    // for it here.
                    if (BErro == true)
                    {
                        // StrCodigoArmazem shows the supplier label from the warehouse switch, or
                        // an earlier record's label when this record set none.
                        DaLog("Erro ao criar documento - No documento '" + strNumDocOriginal + "', não foi possível encontra artigo(s) com o código de barras enviado pelo fornecedor '" + StrCodigoArmazem + "'." + Environment.NewLine + "Dados enviados pelo fornecedor: " + StrCodArtigo + Environment.NewLine + "Deve associar um código de barras ao(s) artigo(s) para que o documento possa ser gerado.");

                        DaLog("--------------------------------------------------------------------------------------------------------------------------------------------");

                    }
                    else
                    {
                        try
                        {
                            // Saves the document; strIDFatura from the feed is passed by
                            // reference.
                            Motor.Compras.Documentos.Actualiza(objDoc, ref strIDFatura);

                            DaLog("Documento criado com sucesso: " + objDoc.Tipodoc + "/" + objDoc.Serie + " " + objDoc.NumDoc + " (Doc. Forn. : " + strNumDocOriginal + ")");

                            bool bMarcou = false;

                            // Runs only after a successful save; a record whose save throws is
                            // never marked.
                            bMarcou = MarcaDocumentoComoExportado(StrIdWordpress);

                            // An exception from the marking request itself lands in the catch
                            // below and is logged as a save error, although Actualiza has already
                            // completed.
                            if (bMarcou == false)
                                DaLog("Ocorreu um erro ao marcar o documento (com o id: '" + StrIdWordpress + "') como exportado na intranet");

                        }

                        catch (Exception ex)
                        {
                            string strErro = "";

                            // The inner exception message is preferred, as it usually carries the
                            // specific cause; Common.TrataErro formats the text.
                            if (ex.InnerException != null)
                                strErro = Common.TrataErro(ex.InnerException.Message);
                            else
                                strErro = Common.TrataErro(ex.Message);

                            DaLog("Ocorreu um erro na gravação do documento - " + strErro);

                            
                        }

                        DaLog("--------------------------------------------------------------------------------------------------------------------------------------------");
                    }
            }
        }

        /// <summary>
        /// Reports one supplier document as exported with a GET on suppliers/export.php?IDDOC=id.
        /// Success is an exact, case-sensitive "OK" body; anything else, including "OK" with a
        /// trailing newline, returns false. Network errors throw to the caller.
        /// </summary>
        private bool MarcaDocumentoComoExportado(string iddoc)
        {
            bool bMarcou = false;
            string StrInfo = "";

            WebClient client = new WebClient();

            // The id is appended as given, without URL encoding.
            StrInfo = client.DownloadString(UrlSite + "suppliers/export.php?IDDOC=" + iddoc);

            if (StrInfo == "OK")
                bMarcou = true;

            return bMarcou;

        }
        /// <summary>
        /// Reports an order group as exported, sending the intranet id and the text of the ERP
        /// documents created for it; true only for an exact "OK" body.
        /// </summary>
        private bool MarcaEncomendaComoExportada(string iddoc, string iddocerp)
        {
            bool bMarcou = false;
            string StrInfo = "";

            WebClient client = new WebClient();

            // iddocerp contains spaces, brackets and commas (see TrataXMLEncomendas) and is
            // appended without URL encoding.
            StrInfo = client.DownloadString(UrlSite + "orders/export.php?IDDOC=" + iddoc + "&IDDOCERP=" + iddocerp);

            if (StrInfo == "OK")
                bMarcou = true;

            return bMarcou;
            
        }
        /// <summary>
        /// Same contract as MarcaEncomendaComoExportada, against internet/export.php.
        /// </summary>
        private bool MarcaEncomendaInternetComoExportada(string iddoc, string iddocerp)
        {
            bool bMarcou = false;
            string StrInfo = "";

            WebClient client = new WebClient();

            StrInfo = client.DownloadString(UrlSite + "internet/export.php?IDDOC=" + iddoc + "&IDDOCERP=" + iddocerp);

            if (StrInfo == "OK")
                bMarcou = true;

            return bMarcou;
        }

        /// <summary>
        /// Same contract, against orders/export_icp.php, used by TrataXMLEncomendasICP.
        /// </summary>
        private bool MarcaEncomendaICPComoExportada(string iddoc, string iddocerp)
        {
            bool bMarcou = false;
            string StrInfo = "";

            WebClient client = new WebClient();

            StrInfo = client.DownloadString(UrlSite + "orders/export_icp.php?IDDOC=" + iddoc + "&IDDOCERP=" + iddocerp);

            if (StrInfo == "OK")
                bMarcou = true;

            return bMarcou;

        }


        // Item Sincro Intranet
        private void btnSincIntranet_Click(object sender, EventArgs e)
        {
            // Exports sales lines from the stores database to an XML file and uploads it by FTP.
            // Errors are caught and logged, so MudaEstadoBotoes(true) below always runs.
            MudaEstadoBotoes(false);

            string StrSql = "";
            string StrInfo = "";
            
            try
            {
                StrSql += " Select Year(Cab.doc_datetime) as Ano, Month(Cab.doc_datetime) as Mes, Day(Cab.doc_datetime) as Dia";
                StrSql += " , '1' as Vendedor, Cab.lojcod as CodLoja, Lojas.lojnome as Loja, TD.docnome as Documento, cab.doc_number as NumDoc, convert(nvarchar(10), doc_datetime, 121) as Data";
                // Multi is -1 for document types flagged cash_flow 'S' and 1 otherwise, a sign for
                // whoever reads the export.
                StrSql += " , Case When TD.cash_flow = 'S' Then - 1 Else 1 END as Multi";
                StrSql += " , SUM(cab.doc_total) as TotalDoc";
                StrSql += " , Lin.art_code as Artigo, Lin.art_desc as Descricao, SUM(lin.DescTotal) as DescLinha, SUM(Lin.quantity) as Qtd, SUM(Lin.price) as PrecUnit, SUM(Lin.total - lin.DescTotal) as TotalLinha";
                StrSql += " , Fam.Familia as CodFamilia, Fam.Descricao as Familia";
                StrSql += " from [BDLOJAS]..PeT_Movim1 as Cab WITH(NOLOCK)";
                StrSql += " INNER JOIN [BDLOJAS]..Lojas WITH(NOLOCK) on Cab.lojcod = Lojas.lojsm";
                StrSql += " INNER JOIN [BDLOJAS]..PeT_TiposDocumentos as TD WITH(NOLOCK)";
                StrSql += "     ON Cab.lojcod = TD.lojcod";
                StrSql += "     AND Cab.doc_type = TD.doccod";
                // Only document types whose docsaft code is one of these five and whose Ano is not
                // '0' are included.
                StrSql += "     AND TD.docsaft in ('FR', 'FS', 'FT', 'NC', 'ND')";
                StrSql += "     AND TD.Ano<>'0'";
                StrSql += " INNER JOIN [BDLOJAS]..PeT_Movim2 as Lin WITH(NOLOCK)";
                StrSql += "     ON Cab.doc_type = Lin.doc_type";
                StrSql += "     AND Cab.doc_number = Lin.doc_number";
                StrSql += "     AND Cab.lojcod = lin.lojcod";
                StrSql += " INNER JOIN [BDLOJAS]..PeT_Artigos as Art WITH(NOLOCK)";
                StrSql += "     ON Lin.art_code = Art.procod";
                StrSql += "     and Lin.lojcod = Art.lojcod";
                StrSql += " INNER JOIN [BDLOJAS]..PeT_Familias as Fam WITH(NOLOCK)";
                StrSql += "     ON Art.profamilia = Fam.Familia";
                StrSql += "     AND Art.lojcod = Fam.LojCod";
                // The start is day 1 of the previous month, with the year taken from the shifted
                // date: a run in March starts at month 2, a run in January starts at month 12 of
                // the previous year. Month is not zero-padded, so the text reads like "YYYY-2-01".
                StrSql += " where cab.doc_datetime >= cast(Year(Dateadd(mm, -1, getdate())) as nvarchar(4)) + '-' + cast(Month(Dateadd(mm, -1, getdate())) as nvarchar(2)) + '-01' ";
                StrSql += " GROUP BY Year(Cab.doc_datetime), Month(Cab.doc_datetime), Day(Cab.doc_datetime)";
                StrSql += " , Cab.lojcod, Lojas.lojnome, TD.docnome, cab.doc_number, convert(nvarchar(10), doc_datetime, 121)";
                StrSql += " , Case When TD.cash_flow = 'S' Then - 1 Else 1 END";
                StrSql += " , Lin.art_code, Lin.art_desc";
                StrSql += " , Fam.Familia, Fam.Descricao";

                // Replaces every [BDLOJAS] occurrence (five joins) with the configured database
                // name.
                StrSql = StrSql.Replace("[BDLOJAS]", BDLojas);
                
                DaLog("Processo de Sincronização com a Intranet - Iniciado....");

                DaLog("A recolher Vendas....");

                // Runs the query on its own SqlConnection, producing a DataSet that WriteXml can
                // serialise directly.
                DataSet dados = GetDataSet(StrSql);

                // The file name is appended directly to the folder returned by the platform.
                string ficheirovendas = Plataforma.RegistryDrarotro.DaPercursoAnexos + @"vendaslojas.xml";

                // WriteXml overwrites any earlier file at that path.
                dados.WriteXml(ficheirovendas);

                DaLog("A enviar Vendas....");

                // "OK" means the upload succeeded; any other return is an error text that is
                // logged as-is.
                StrInfo = Common.UploadLargeFiletoFTP(ficheirovendas, "/melribex/sales/vendaslojas.xml");

                if (StrInfo == "OK")
                    DaLog("Vendas enviadas com sucesso....");
                else
                    DaLog(StrInfo);

                DaLog("Processo de Sincronização com a Intranet - Terminado");
            }
            catch (Exception E)
            {
                DaLog("Ocorreu um erro ao Sincronizar as Vendas - " + Common.TrataErro(E.Message));

            }

            MudaEstadoBotoes(true);
        }

        // Item Limpar Log
        private void btnLimparLog_Click(object sender, EventArgs e)
        {
            // Controls are toggled around the clear like the other handlers, which has no effect
            // beyond a repaint here.
            MudaEstadoBotoes(false);

            TxtLog.Text = "";

            MudaEstadoBotoes(true);
        }

        // Construir a query a partir dos campos da tabela
        public static string BuildAllFieldsSQL(DataTable table)
        {
            // Joins column names with ", ", e.g. columns A, B, C give "A, B, C"; a table with no
            // columns gives "". Names are not bracketed or quoted.
            string sqlStr = "";

            foreach (DataColumn c in table.Columns)
            {
                if (sqlStr.Length > 0)
                    sqlStr += ", ";

                    sqlStr += c.ColumnName;
            }

            return sqlStr;
        }

        /// <summary>
        /// Strips every single quote and backslash, e.g. "it's\a" becomes "itsa".
        /// </summary>
        private string cleanSQL(string SQL)
        {
            string temp = SQL;
            temp = temp.Replace("'", "");
            temp = temp.Replace("\\", "");
            return temp;
        }

        // buscar Dataset claro
        private DataSet GetDataSet(string sqlCommand)
        {
            string connectionString = "";
            // Connects to the current company's database, named through Motor.Contexto.CodEmp,
            // with the "DEFAULT" profile.
            connectionString = Plataforma.BaseDados.DaConnectionStringNETEx(Motor.DSO.Plat.BaseDados.DaNomeBDdaEmpresa(Motor.Contexto.CodEmp), "DEFAULT", "");

            DataSet dados = new DataSet();
            // The using blocks dispose the connection and command even when the query throws.
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand command = new SqlCommand(sqlCommand, connection))
            {
                command.Connection.Open();
                DataTable datatable = new DataTable();
                // DataTable.Load reads every row into memory; the result holds exactly one table.
                datatable.Load(command.ExecuteReader());
                dados.Tables.Add(datatable);
            }
            return dados;
        }

        #endregion

        #region Métodos Encomendas

        // Encomendas
        private void BtnEncomendas_Click(object sender, EventArgs e)
        {
            // All three document types must be chosen because each order record can become an
            // internal document, a stock transfer or a purchase document, each using its own
            // combo. Any exception is caught and logged, so the controls are always re-enabled.
            MudaEstadoBotoes(false);

            if (string.IsNullOrEmpty((cmbDocInterno.SelectedItem as ItemComboBox)?.Value) || string.IsNullOrEmpty((cmbDocTransf.SelectedItem as ItemComboBox)?.Value) || string.IsNullOrEmpty((cmbDocCompra.SelectedItem as ItemComboBox)?.Value))
            {
                MessageBox.Show("Deve seleccionar os documentos a serem utilizados");
            }
            else
            {
                try
                {
                    WebClient client = new WebClient();

                    DaLog("A descarregar Encomendas das Lojas....");

                    TrataXMLEncomendas();

                    DaLog("Processo de sincronização de Encomendas das Lojas terminado.");
                }
                catch (Exception E)
                {
                    string strErro = "";
                    if (E.InnerException != null)
                        strErro = Common.TrataErro(E.InnerException.Message);
                    else
                        strErro = Common.TrataErro(E.Message);

                    DaLog("Ocorreu um erro no processo de Encomendas das Lojas - " + strErro);
                }
            }

            MudaEstadoBotoes(true);
        }

        /// <summary>
        /// Creates ERP documents for store orders. Consecutive records with the same origin id form
        /// one group; when the origin changes, the documents made for the previous group are
        /// reported with MarcaEncomendaComoExportada, and the last group is reported after the
        /// loop. Grouping relies on records of one origin being adjacent; a repeated origin later
        /// in the feed starts a new group.
        /// </summary>
        private void TrataXMLEncomendas()
        {
            string StrIdWordpress = "";
            string StrOrigem = "";
            string StrLogin = "";
            string StrDocIdLoja = "";
            string StrDataEncomenda = "";
            string strNumDoc = "";
            string StrCodArtigo = "";
            string StrRef = "";
            string StrQuantidade = "";
            string StrPrecUnit = "";
            string StrTotalLinha = "";
            string strTipoEnc = "0";
            string strParaICP = "0";

            string strUserID = "";

            XmlDocument docxml = new XmlDocument();

            // Load failures throw to BtnEncomendas_Click, which logs them.
            docxml.Load(UrlSite + "orders/export.php");

            // Item3 of each tuple is the value returned by the create method; only Item3 goes into
            // the marking text.
            List<Tuple<string, string, string>> ListaEncomendas = new List<Tuple<string, string, string>>();

            string strNumDoc_Pai = "";
            string strDocOrigEnc = "";

            foreach (XmlNode noderec in docxml.DocumentElement)
            {
                StrOrigem = "";
                StrLogin = "";
                StrDocIdLoja = "";
                StrDataEncomenda = "";
                strNumDoc = "";
                StrCodArtigo = "";
                StrRef = "";
                StrQuantidade = "";
                StrPrecUnit = "";
                StrTotalLinha = "";
                strTipoEnc = "0";
                strParaICP = "0";
                
                // Read first so the group change is detected before this record's document is
                // created.
                StrOrigem = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[0].InnerText);//Origem Id
                
                // For origins A, A, B: nothing happens at the second A; at B, group A is reported
                // with both of its documents and the list is reset.
                if (strDocOrigEnc != StrOrigem)
                {
                    // On the first record strDocOrigEnc is still "", so there is no previous group
                    // to report.
                    if (strDocOrigEnc != "")
                    {
                        string StrEncs = "";
                        bool bMarcou = false;

                        foreach (Tuple<string, string, string> encomenda in ListaEncomendas)
                        {
                            if (!string.IsNullOrEmpty(StrEncs))
                                StrEncs += ", ";

                            // Each entry becomes " (X)" joined by ", ": documents d1 and d2 give "
                            // (d1),  (d2)". A failed internal or purchase document returns "",
                            // which shows as " ()".
                            StrEncs = StrEncs + " (" + encomenda.Item3 + ")";
                        }

                        bMarcou = false;

                        // The group is reported whether or not its documents were saved.
                        bMarcou = MarcaEncomendaComoExportada(strDocOrigEnc, StrEncs);

                        // A fresh list so the next group starts empty.
                        ListaEncomendas = new List<Tuple<string, string, string>>();

                        if (bMarcou == false)
                            DaLog("Ocorreu um erro ao marcar o documento (com o id: '" + strDocOrigEnc + "') como exportado na intranet");
                    }
                }
                
                StrOrigem = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[0].InnerText);//Origem Id
                StrLogin = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[1].InnerText);//Login
                StrDocIdLoja = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[2].InnerText);//CodDocLoja
                StrDataEncomenda = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[3].InnerText);//DataEncomenda
                strNumDoc = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[4].InnerText);//Num. Documento interno
                strTipoEnc = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[6].InnerText);//Tipo Encomenda
                strParaICP = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[7].InnerText);//Lançar no ICP
                string strEmailFornecedor = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[8].InnerText);
                string StrOrigemEncomendaSite = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[9].InnerText);

                // Remembers this origin for the group-change test on the next record.
                strDocOrigEnc = StrOrigem;

                // Type "0" without ICP makes an internal document, type "1" without ICP a stock
                // transfer, type "0" with ICP a purchase document. Any other pair creates nothing,
                // but the origin is still recorded, so its group is still reported.
                if (strTipoEnc == "0" && strParaICP == "0")
                {
                    strNumDoc_Pai = CriaDocumentoInternoEncomenda(noderec);
                    ListaEncomendas.Add(new Tuple<string, string, string>("INT", StrOrigem, strNumDoc_Pai));
                }
                else if (strTipoEnc == "1" && strParaICP == "0")
                {
                    // CriaDocumentoStockICP returns the origin id, not a document number, so the
                    // marking text carries that id for this case.
                    strNumDoc_Pai = CriaDocumentoStockICP(noderec);
                    ListaEncomendas.Add(new Tuple<string, string, string>("STK", StrOrigem, strNumDoc_Pai));
                }
                else if (strTipoEnc == "0" && strParaICP == "1")
                {
                    strNumDoc_Pai = CriaDocumentoCompraForn(noderec);
                    ListaEncomendas.Add(new Tuple<string, string, string>("STK", StrOrigem, strNumDoc_Pai));
                }

            }

            // Reports the last group; with an empty feed strDocOrigEnc is still "" and nothing is
            // sent.
            if (strDocOrigEnc != "")
            {
                string StrEncs = "";
                bool bMarcou = false;

                foreach (Tuple<string, string, string> encomenda in ListaEncomendas)
                {
                    if (!string.IsNullOrEmpty(StrEncs))
                        StrEncs += ", ";

                    StrEncs = StrEncs + " (" + encomenda.Item3 + ")";
                }

                bMarcou = false;

                bMarcou = MarcaEncomendaComoExportada(strDocOrigEnc, StrEncs);

                if (bMarcou == false)
                    DaLog("Ocorreu um erro ao marcar o documento (com o id: '" + StrOrigem + "') como exportado na intranet");
            }

            DaLog("--------------------------------------------------------------------------------------------------------------------------------------------");
        }


        // Encomendas Internet
        private void BtnEncomendasInternet_Click(object sender, EventArgs e)
        {
            // Unlike the other handlers, one of the two sale documents is enough. A record whose
            // kind maps to an empty combo reaches CriaDocumentoVenda with an empty document type
            // and fails there.
            MudaEstadoBotoes(false);

            // Only WebException is caught around the run; per-record errors are caught inside
            // TrataXMLEncomendasInternet.
            if (string.IsNullOrEmpty((cmbDocVenda.SelectedItem as ItemComboBox)?.Value) && string.IsNullOrEmpty((cmbDocVendaGuia.SelectedItem as ItemComboBox)?.Value))
            {
                MessageBox.Show("Deve seleccionar o documento a ser utilizado");
            }
            else
            {
                try
                {
                    WebClient client = new WebClient();

                    DaLog("A descarregar Encomendas da Internet....");

                    TrataXMLEncomendasInternet();

                    DaLog("Processo de sincronização de Encomendas da Internet terminado.");
                }
                catch (WebException webex)
                {
                    MessageBox.Show(webex.ToString());
                }
            }

            MudaEstadoBotoes(true);
        }

        /// <summary>
        /// Creates one sales document per internet order. Each record runs in its own try, so a
        /// failed record is logged with its stack trace and the loop moves on. A record is reported
        /// as exported only when CriaDocumentoVenda returns a non-empty name, which happens only
        /// after the PDF upload succeeded.
        /// </summary>
        private void TrataXMLEncomendasInternet()
        {
            string StrNumDoc = "";
            string StrOrigem = "";
            
            XmlDocument docxml = new XmlDocument();
            
            // Load errors are not inside the per-record try and reach BtnEncomendasInternet_Click.
            docxml.Load(UrlSite + "internet/export.php");

            string StrDocCriado = "";
            string StrDocOrigEnc = "";

            // A iterar através de todas as Encomendas da Internet do xml

            foreach (XmlNode noderec in docxml.DocumentElement)
            {
                try
                {
                    // Child 1 is the id used to report the order back; CriaDocumentoVenda reads
                    // the same child as the order number.
                    StrNumDoc = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[0].InnerText);//Origem Id
                    StrOrigem = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[1].InnerText);//id
                    
                    StrDocOrigEnc = StrNumDoc;

                    // Returns the document's file name (type_series_number) on success, "" when
                    // saving, uploading or copying failed.
                    StrDocCriado = CriaDocumentoVenda(noderec);

                    if (string.IsNullOrEmpty(StrDocCriado) == false)
                    {
                        bool bMarcou = false;

                        // The created document name is sent as IDDOCERP.
                        bMarcou = MarcaEncomendaInternetComoExportada(StrOrigem, StrDocCriado);

                        if (bMarcou == false)
                            DaLog("Ocorreu um erro ao marcar o documento (com o id: '" + StrOrigem + "') como exportado na intranet");
                    }
                }
                catch (Exception e)
                {
                    string strErro = "";

                    if (e.InnerException != null)
                        strErro = Common.TrataErro(e.InnerException.Message);
                    else
                        strErro = Common.TrataErro(e.Message);
                    
                    // The stack trace is appended directly after the message, without a separator.
                    strErro += e.StackTrace;

                    DaLog("Ocorreu um erro na gravação do documento - " + strErro);
                }
            }

            DaLog("--------------------------------------------------------------------------------------------------------------------------------------------");
        }
        
        // Nota de Encomenda interna do ICP
        private string CriaDocumentoStockICP(XmlNode documento)
        {
            // Builds a stock transfer from warehouse "ICP" to the warehouse in child 7 and, inside
            // one TransactionScope, saves it, generates and saves the goods-circulation document,
            // calls ATComunicaDocumento, prints it to PDF, registers the order with the ICP
            // service and e-mails the store. Errors are logged, and the origin id is returned
            // either way.
            string strDocOrigEnc = "";
            // Documento de encomenda interna ao Armazem ICP
            string StrOrigem = "";
            string StrLogin = "";
            string StrDocIdLoja = "";
            string StrCodArtigo = "";
            string StrRef = "";
            string StrQuantidade = "";
            string StrPrecUnit = "";
            string StrTotalLinha = "";
            string StrArmazemDevolucao = "0";

            string StrOrigemEncomenda = "";

            // DateTime.Now, including the time, is used as the transfer date.
            DateTime DataEntregaEncomendaTransf = DateTime.Now;

            InvBEDocumentoTransf objDoc = new InvBEDocumentoTransf();

            string strArmazem = "";
            string strAvisos = "";
            string strSerieDefeito = "";
            string StrTextoDiscPLAF = "";

            // Ler Encomenda
            StrOrigem = System.Net.WebUtility.UrlDecode(documento.ChildNodes[0].InnerText);//Origem Id
            StrLogin = System.Net.WebUtility.UrlDecode(documento.ChildNodes[2].InnerText);//Login
            StrDocIdLoja = System.Net.WebUtility.UrlDecode(documento.ChildNodes[3].InnerText);//CodDocLoja
            strDocOrigEnc = System.Net.WebUtility.UrlDecode(documento.ChildNodes[5].InnerText);//Num. Documento interno
            StrOrigemEncomenda = System.Net.WebUtility.UrlDecode(documento.ChildNodes[6].InnerText);
            // Child 7 gives the destination warehouse; it is written over every destination line
            // below and is also the key for the store address lookups.
            StrArmazemDevolucao = System.Net.WebUtility.UrlDecode(documento.ChildNodes[7].InnerText);//Armazem destino, se for devolução

            // The transfer document comes from cmbDocTransf; the default-series fallback uses
            // module "S".
            ItemComboBox DocSel = (ItemComboBox)cmbDocTransf.SelectedItem;

            if (DocSel.Value.IndexOf("/") > 0)
            {
                objDoc.Tipodoc = DocSel.Value.Split('/')[0];
                objDoc.Serie = DocSel.Value.Split('/')[1];
            }
            else
            {
                objDoc.Tipodoc = DocSel.Value;

                // Buscar Serie Documento Defeito
                try
                {
                    strSerieDefeito = Motor.Base.Series.DaSerieDefeito("S", objDoc.Tipodoc, Utils.FData(DateTime.Now));
                }
                catch
                { }
                if (string.IsNullOrEmpty(strSerieDefeito) == true)
                {
                    try
                    {
                        strSerieDefeito = Motor.Base.Series.DaSerieDefeito("S", objDoc.Tipodoc, null);
                    }
                    catch
                    { }
                }
                objDoc.Serie = strSerieDefeito;
            }

            // The date is set before PreencheDadosRelacionados and again after it.
            objDoc.Data = DataEntregaEncomendaTransf;

            objDoc.TipoEntidade = "C";//"Cliente";
            objDoc.Entidade = "4";   //Loja --- NÃO PODE SER ARMAZEM, PORQUE O DOCUMENTO GERADO NÃO É VALIDO, Código do Cliente, “Fantasma” = FAN, se entrega no Armazém para clientes particulares

            // Runs once the entity fields above are set; the observations and lines are added
            // after it.
            Motor.Inventario.Transferencias.PreencheDadosRelacionados(objDoc);

            if (!string.IsNullOrEmpty(StrArmazemDevolucao))
            {
                StrTextoDiscPLAF = StrArmazemDevolucao;
            }

            // Reapplied after PreencheDadosRelacionados so the transfer keeps DateTime.Now as its
            // date.
            objDoc.Data = DataEntregaEncomendaTransf;

            string strObservacoes = "";

            // Observations carry the intranet origin id, e.g. "Enc. Intranet (ICP) - 381".
            strObservacoes = "Enc. Intranet (ICP) - " + StrOrigem;

            objDoc.Observacoes = strObservacoes;

            DaLog("");
            DaLog("--------------------------------------------------------------------------------------------------------------------------------------------");
            DaLog(strObservacoes);

            // a iterar através de todos os artigos na encomenda
            foreach (XmlNode noderef in documento.ChildNodes[10])
            {
                // Lines come from child 10; the unit price is read but not passed to the transfer
                // line.
                StrRef = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[0].InnerText);//Referencia
                StrQuantidade = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[1].InnerText);//Qtd. Encomenda
                StrPrecUnit = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[2].InnerText);//Preco Unitario

                double StrQuantidadeD = 0;

                // Dots become commas before Utils.FDbl, e.g. "3.0" becomes "3,0".
                StrQuantidadeD = Utils.FDbl(StrQuantidade.Replace(".", ","));

                // Every line leaves warehouse "ICP", location "ICP", with stock state "DISP"; the
                // destination is set right after.
                Motor.Inventario.Transferencias.AdicionaLinhaOrigem(objDoc, StrRef, "ICP", "ICP", "DISP", StrQuantidadeD, "");
                // GetEdita(NumItens) addresses the origin line just added; the collection index
                // runs from 1 to NumItens.
                foreach (InvBELinhaDestinoTransf linhaDestino in objDoc.LinhasOrigem.GetEdita(objDoc.LinhasOrigem.NumItens).LinhasDestino)
                {
                    // Every destination line of that origin line gets the warehouse from child 7
                    // as both warehouse and location.
                    linhaDestino.Armazem = StrArmazemDevolucao;
                    linhaDestino.Localizacao = StrArmazemDevolucao;
                }

                if (chkApresentaDetalhes.Checked)
                    DaLog("Artigo adicionado - Artigo: '" + StrRef + "'");

            }

            try
            {
                // Everything up to scope.Complete runs in one ambient transaction. An exception
                // before Complete disposes the scope uncompleted, rolling back work that enlisted
                // in it; the e-mail, the FTP upload and the service call are not undone.
                using (TransactionScope scope = GetNewTransaction())
                {
                    // strAvisos receives warnings from the save by reference.
                    Motor.Inventario.Transferencias.Actualiza(objDoc, ref strAvisos);

                    DaLog("Documento criado com sucesso: " + objDoc.Tipodoc + "/" + objDoc.Serie + " " + objDoc.NumDoc + " (" + strObservacoes + ")");

                    string strErros = string.Empty;

                    // Derives the goods-circulation sales document from the saved transfer.
                    VndBEDocumentoVenda objDocBensCirculacao = Motor.Inventario.Transferencias.GeraDocumentoBensCirculacao(objDoc, "", -1);

                    // These five lookups read the alternative address of client "4" whose key is
                    // the destination warehouse code.
                    string StrMoradaLoja = Motor.Base.MoradasAlternativas.DaValorAtributo("C", "4", StrArmazemDevolucao, "Morada");
                    string StrCpLoja = Motor.Base.MoradasAlternativas.DaValorAtributo("C", "4", StrArmazemDevolucao, "Cp");
                    string StrCpLocalidadeLoja = Motor.Base.MoradasAlternativas.DaValorAtributo("C", "4", StrArmazemDevolucao, "CpLocalidade");
                    string StrCodigoLoja = Motor.Base.MoradasAlternativas.DaValorAtributo("C", "4", StrArmazemDevolucao, "CodigoLocal");
                    string strEmailLoja = Motor.Base.MoradasAlternativas.DaValorAtributo("C", "4", StrArmazemDevolucao, "CDU_EmailLoja");

                    // The load side reuses the generated document's own address; the delivery side
                    // uses the store's alternative address.
                    objDocBensCirculacao.CargaDescarga.TipoEntidadeEntrega = "C";
                    objDocBensCirculacao.CargaDescarga.EntidadeDescarga = "4";
                    objDocBensCirculacao.CargaDescarga.UsaMoradaAlternativaEntrega = true;
                    objDocBensCirculacao.CargaDescarga.MoradaAlternativaEntrega = StrArmazemDevolucao;
                    objDocBensCirculacao.CargaDescarga.MoradaCarga = objDocBensCirculacao.Morada;
                    objDocBensCirculacao.CargaDescarga.CodPostalCarga = objDocBensCirculacao.CodigoPostal;
                    objDocBensCirculacao.CargaDescarga.CodPostalLocalidadeCarga = objDocBensCirculacao.LocalidadeCodigoPostal;
                    objDocBensCirculacao.CargaDescarga.LocalidadeCarga = objDocBensCirculacao.LocalidadeCodigoPostal;
                    // Both countries are fixed to "PT".
                    objDocBensCirculacao.CargaDescarga.PaisCarga = "PT";
                    objDocBensCirculacao.CargaDescarga.MoradaEntrega = StrMoradaLoja;
                    objDocBensCirculacao.CargaDescarga.CodPostalEntrega = StrCpLoja;
                    objDocBensCirculacao.CargaDescarga.CodPostalLocalidadeEntrega = StrCpLocalidadeLoja;
                    objDocBensCirculacao.CargaDescarga.LocalidadeEntrega = StrCpLocalidadeLoja;
                    objDocBensCirculacao.CargaDescarga.PaisEntrega = "PT";

                    // Warnings from this save come back in strErros and are logged if any.
                    Motor.Inventario.Transferencias.ActualizaDocumentoBensCirculacao(objDocBensCirculacao, ref strErros);

                    if (!string.IsNullOrEmpty(strErros))
                        DaLog("A gravação do documento de acompanhamento de bens gerou avisos:" + Environment.NewLine + strErros);

                    // Module "V" is passed because the goods-circulation document is a sales
                    // document. strErros is passed again by reference, so warnings from the
                    // previous call may still be present and logged twice.
                    Motor.Internos.Documentos.ATComunicaDocumento(objDocBensCirculacao.Filial, objDocBensCirculacao.Tipodoc, objDocBensCirculacao.Serie, objDocBensCirculacao.NumDoc, "V", ref strErros);

                    if (!string.IsNullOrEmpty(strErros))
                        DaLog("A comunicação à AT do documento de acompanhamento de bens gerou avisos:" + Environment.NewLine + strErros);

                    string DocFinal = "";
                    // The underscore form is used as the PDF file name and as the ICP delivery
                    // code.
                    DocFinal = objDocBensCirculacao.Tipodoc + "_" + objDocBensCirculacao.Serie + "_" + objDocBensCirculacao.NumDoc;

                    // Imprimir o documento em PDF
                    string Path1 = System.IO.Path.GetTempPath() + DocFinal + ".pdf";
                    // Prints to Path1 using the document's own default report.
                    Motor.Vendas.Documentos.ImprimeDocumento(objDocBensCirculacao.Tipodoc, objDocBensCirculacao.Serie, objDocBensCirculacao.NumDoc, objDocBensCirculacao.Filial, 3, "", false, Path1, 1);
                    // When printing produced "_1" files instead of Path1, parts _1, _2 and _3 are
                    // merged into Path1. MergePDFs opens all three, so a missing part throws and
                    // ends the scope uncompleted.
                    if (!System.IO.File.Exists(Path1))
                    {
                        if (System.IO.File.Exists(Path1.Replace(".pdf", "_1.pdf")))
                        {
                            string[] partes = { Path1.Replace(".pdf", "_1.pdf"), Path1.Replace(".pdf", "_2.pdf"), Path1.Replace(".pdf", "_3.pdf") };
                            MergePDFs(Path1, partes);
                        }
                    }

                    // CriaEncomendaNoICP logs its own failures and returns "", so a failed ICP
                    // order does not stop the scope from completing. strErros now holds the
                    // request id.
                    strErros = CriaEncomendaNoICP(objDocBensCirculacao, DocFinal, Path1, StrCodigoLoja);

                    string strRefDoc = "";

                    strRefDoc = objDoc.Tipodoc + "/" + objDoc.Serie + " " + objDoc.NumDoc + " - " + objDocBensCirculacao.Tipodoc + "/" + objDocBensCirculacao.Serie + " " + objDocBensCirculacao.NumDoc;
                    string EmailAssunto = "";
                    // StrCodigoLoja is the store's CodigoLocal from the address lookup above.
                    EmailAssunto = "AlvoRa - Nova Encomenda de Loja " + StrCodigoLoja;

                    string EmailConteudo = "";
                    EmailConteudo = EmailConteudo + "Bom dia," + Environment.NewLine;
                    EmailConteudo += Environment.NewLine;
                    EmailConteudo = EmailConteudo + "Foi realizada a encomenda em anexo ao Operador Logístico ICP para a loja " + StrCodigoLoja + Environment.NewLine;
                    EmailConteudo += Environment.NewLine;
                    EmailConteudo = EmailConteudo + "Atentamente" + Environment.NewLine;
                    EmailConteudo += Environment.NewLine;
                    EmailConteudo += "AlvoRa";

                    string emailcopia = "";
                    bool bEmailEnviado = false;

                    // No To address is given (both the supplier and ICP arguments are empty); the
                    // store e-mail and the fixed address go in CC.
                    bEmailEnviado = EnviarEmailFornecedor("", EmailAssunto, EmailConteudo, strEmailLoja, Path1, emailcopia);

                    if (bEmailEnviado == false)
                    {
                        DaLog("Ocorreu um erro no envio do email da encomenda Operador Logístico ICP, do documento " + DocFinal);
                    }

                    // Reached only when every step above returned without throwing.
                    scope.Complete();
                }
            }
            catch (Exception E)
            {
                string strErro = "";

                if (E.InnerException != null)
                    strErro = Common.TrataErro(E.InnerException.Message);
                else
                    strErro = Common.TrataErro(E.Message);

                DaLog("Ocorreu um erro na gravação do documento - " + strErro);
            }


            // The origin id is returned even when the catch ran, so TrataXMLEncomendas cannot tell
            // success from failure here.
            return StrOrigem;
        }
        
        // Nota de Encomenda interna de armazem central/Armazem loja
        private string CriaDocumentoInternoEncomenda(XmlNode documento)
        {
            // Creates an internal document for a store order, prints it to PDF and e-mails the
            // store. Returns "Tipodoc/Serie NumDoc", or "" when saving fails; e-mail failures are
            // only logged.
            string strDocCriado = "";
            // Documento de encomenda interna, entre lojas e armazem

            string StrOrigem = "";
            string StrLogin = "";
            string StrDocIdLoja = "";
            string StrCodArtigo = "";
            string StrRef = "";
            string StrQuantidade = "";
            string StrPrecUnit = "";
            string StrTotalLinha = "";
            string strTipoEnc = "0";
            string strParaICP = "0";
            string StrArmazemLoja = "";
            string StrCodFornecedor = "";
            string StrEmailFornecedor = "";
            string StrOrigemEncomenda = "0";

            // .Date gives today at midnight, used for the header, due date and every line.
            DateTime DataDocEncFornInt = DateTime.Now.Date;
            bool BErroEncFornInt = false;

            IntBEDocumentoInterno objDoc = new IntBEDocumentoInterno();

            string strArmazem = "";
            string strAvisos = "";
            string strSerieDefeito = "";

            // Ler Encomenda
            StrOrigem = System.Net.WebUtility.UrlDecode(documento.ChildNodes[0].InnerText);//Origem Id
            // Child 1 is the store warehouse; it decides the client entity and the warehouse of
            // every line.
            StrArmazemLoja = System.Net.WebUtility.UrlDecode(documento.ChildNodes[1].InnerText);//Armazem da loja
            StrLogin = System.Net.WebUtility.UrlDecode(documento.ChildNodes[2].InnerText);
            StrDocIdLoja = System.Net.WebUtility.UrlDecode(documento.ChildNodes[3].InnerText);
            StrCodFornecedor = System.Net.WebUtility.UrlDecode(documento.ChildNodes[4].InnerText);
            strTipoEnc = System.Net.WebUtility.UrlDecode(documento.ChildNodes[6].InnerText);//Tipo Encomenda
            strParaICP = System.Net.WebUtility.UrlDecode(documento.ChildNodes[7].InnerText);//Lançar no ICP
            StrEmailFornecedor = System.Net.WebUtility.UrlDecode(documento.ChildNodes[8].InnerText);
            StrOrigemEncomenda = System.Net.WebUtility.UrlDecode(documento.ChildNodes[9].InnerText);//Origem da encomenda

            // The internal document comes from cmbDocInterno; the default-series fallback uses
            // module "N".
            ItemComboBox DocSel = (ItemComboBox)cmbDocInterno.SelectedItem;

            if (DocSel.Value.IndexOf("/") > 0)
            {
                objDoc.Tipodoc = DocSel.Value.Split('/')[0];
                objDoc.Serie = DocSel.Value.Split('/')[1];
            }
            else
            {
                objDoc.Tipodoc = DocSel.Value;

                // Buscar Serie Documento Defeito
                try
                {
                    strSerieDefeito = Motor.Base.Series.DaSerieDefeito("N", objDoc.Tipodoc, Utils.FData(DateTime.Now));
                }
                catch
                { }
                if (string.IsNullOrEmpty(strSerieDefeito) == true)
                {
                    try
                    {
                        strSerieDefeito = Motor.Base.Series.DaSerieDefeito("N", objDoc.Tipodoc, null);
                    }
                    catch
                    { }
                }
                objDoc.Serie = strSerieDefeito;
            }

            objDoc.Data = DataDocEncFornInt;         //Data do Documento
            objDoc.DataVencimento = DataDocEncFornInt;

            objDoc.TipoEntidade = "C";//"Cliente";

            try
            {
                // With an empty store warehouse nothing here runs: Entidade stays unset,
                // PreencheDadosRelacionados is not called and strArmazem stays "".
                if (!string.IsNullOrEmpty(StrArmazemLoja))
                {
                    // The client code is "L" plus the warehouse code, e.g. warehouse "07" gives
                    // "L07" if that client exists. No match returns "" rather than throwing, so
                    // the fallback below is not taken in that case.
                    objDoc.Entidade = DaValorAtributo("select Cliente from Clientes where Cliente in (select distinct 'L'+Armazem from Armazens where Armazem='" + StrArmazemLoja.Replace("'", "''") + "')");

                    // A failure here or in the query enters the catch, which switches to the
                    // "LOJAS" client.
                    Motor.Internos.Documentos.PreencheDadosRelacionados(objDoc);

                    strArmazem = StrArmazemLoja;
                }
            }
            catch
            {
                // Fallback client; its name is replaced by the warehouse description when that
                // warehouse can be read.
                objDoc.Entidade = "LOJAS";

                Motor.Internos.Documentos.PreencheDadosRelacionados(objDoc);

                try
                {
                    // Edita failing throws into the inner catch; a null result leaves Nome and
                    // strArmazem unchanged.
                    InvBEArmazem objArmazem = Motor.Inventario.Armazens.Edita(StrArmazemLoja);

                    if (objArmazem != null)
                    {
                        objDoc.Nome = objArmazem.Descricao;
                        strArmazem = objArmazem.Armazem;
                    }
                }
                catch
                {
                    // Last resort: the raw warehouse code is used as both name and line warehouse.
                    objDoc.Nome = StrArmazemLoja;
                    strArmazem = StrArmazemLoja;
                }
            }

            // Date and due date are applied again after PreencheDadosRelacionados.
            objDoc.Data = DataDocEncFornInt;         //Data do Documento
            objDoc.DataVencimento = DataDocEncFornInt;

            // Condição de Pagamento
            if (string.IsNullOrEmpty(objDoc.CondicaoPagamento))
            {
                // No payment condition from the client: the first code in alphabetical order of
                // the CondPag table is used.
                objDoc.CondicaoPagamento = DaValorAtributo("select Top 1 CondPag as Result From CondPag order by CondPag");
            }
            
            string strObservacoes = "";

            // Origin "0" gives the plain label; any other value gives the "Cliente" label.
            if (StrOrigemEncomenda == "0")
                strObservacoes = "Enc. Intranet - " + StrOrigem;
            else
                strObservacoes = "Enc. Intranet Cliente - " + StrOrigem;

            // Referencia and Observacoes both carry the label, e.g. "Enc. Intranet - 381".
            objDoc.Referencia = strObservacoes;
            objDoc.Observacoes = strObservacoes;

            DaLog("");
            DaLog("--------------------------------------------------------------------------------------------------------------------------------------------");
            DaLog(strObservacoes);

            // a iterar através de todos os artigos na encomenda
            foreach (XmlNode noderef in documento.ChildNodes[10])
            {
                // Lines come from child 10: reference, quantity and an accounting text at position
                // 2.
                StrRef = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[0].InnerText);//Referencia
                StrQuantidade = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[1].InnerText);//Qtd. Encomenda
                string StrContaCBL = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[2].InnerText);

                double StrQuantidadeD = 0;

                StrQuantidadeD = Utils.FDbl(StrQuantidade.Replace(".", ","));

                // The store warehouse is used for both warehouse arguments of the line.
                Motor.Internos.Documentos.AdicionaLinha(objDoc, StrRef, strArmazem, strArmazem, "", 0, 0, StrQuantidadeD, 1, 1, 1);

                if (chkApresentaDetalhes.Checked)
                    DaLog("Artigo adicionado - Artigo: '" + StrRef + "'");

                // The last added line (index NumItens) gets the accounting text, the origin flag
                // and today's date.
                objDoc.Linhas.GetEdita(objDoc.Linhas.NumItens).ContaCBL = StrContaCBL;
                objDoc.Linhas.GetEdita(objDoc.Linhas.NumItens).FuncionalCBL = StrOrigemEncomenda;
                objDoc.Linhas.GetEdita(objDoc.Linhas.NumItens).Data = DataDocEncFornInt;
            }

            try
            {
                // A save failure skips printing and e-mail and leaves the return value "".
                Motor.Internos.Documentos.Actualiza(objDoc, ref strAvisos);

                DaLog("Documento criado com sucesso: " + objDoc.Tipodoc + "/" + objDoc.Serie + " " + objDoc.NumDoc + " (" + strObservacoes + ")");

                // The returned text uses a space between series and number, e.g. "ENC/A 15".
                strDocCriado = objDoc.Tipodoc + "/" + objDoc.Serie + " " + objDoc.NumDoc;
                
                string DocFinal = "";
                DocFinal = objDoc.Tipodoc + "_" + objDoc.Serie + "_" + objDoc.NumDoc;

                // Imprimir o documento em PDF
                string Path1 = System.IO.Path.GetTempPath() + DocFinal + ".pdf";
                // Prints with the named report "GCPILS01" straight to Path1. This path has no
                // merge of split "_1" files.
                Motor.Internos.Documentos.ImprimeDocumento(objDoc.Tipodoc, objDoc.Serie, objDoc.NumDoc, objDoc.Filial, 1, "GCPILS01", false, Path1);

                // Store e-mail and CodigoLocal come from client "4"'s alternative address keyed by
                // the store warehouse.
                string strEmailLoja = Motor.Base.MoradasAlternativas.DaValorAtributo("C", "4", strArmazem, "CDU_EmailLoja");
                string strEmailCodigoLoja = Motor.Base.MoradasAlternativas.DaValorAtributo("C", "4", strArmazem, "CodigoLocal");

                string EmailConteudo = "";
                EmailConteudo = EmailConteudo + "Bom dia," + Environment.NewLine;
                EmailConteudo += Environment.NewLine;
                EmailConteudo = EmailConteudo + "Foi realizada a encomenda ao armazém central para a loja " + strEmailCodigoLoja + Environment.NewLine;
                EmailConteudo += Environment.NewLine;
                EmailConteudo = EmailConteudo + "Atentamente" + Environment.NewLine;
                EmailConteudo += Environment.NewLine;
                EmailConteudo += "AlvoRa";

                string EmailAssunto = "AlvoRa - Nova Encomenda de Loja " + strEmailCodigoLoja;

                bool bEmailEnviado = false;
                // The store address is both To and CC. A missing PDF makes the attachment fail
                // inside EnviarEmailFornecedor, which then returns false.
                bEmailEnviado = EnviarEmailFornecedor(strEmailLoja, EmailAssunto, EmailConteudo, strEmailLoja, Path1, "");

                if (bEmailEnviado == false)
                {
                    DaLog("Ocorreu um erro no envio do email da encomenda ao armazém central, do documento " + DocFinal);
                }
            }
            catch (Exception E)
            {
                string strErro = "";

                if (E.InnerException != null)
                    strErro = Common.TrataErro(E.InnerException.Message);
                else
                    strErro = Common.TrataErro(E.Message);

                DaLog("Ocorreu um erro na gravação do documento - " + strErro);
            }
            

            // The document name is already set when the e-mail fails, so a saved document is still
            // reported.
            return strDocCriado;
        }

        // Nota de Encomenda Fornecedor
        private string CriaDocumentoCompraForn(XmlNode documento)
        {
            // Creates a purchase order for the supplier in child 4, adds the store's delivery
            // address as header data and comment lines, saves, prints, and e-mails the PDF to the
            // supplier with the store in CC. Returns "Tipodoc/Serie NumDoc" or "" if saving
            // failed.
            string strDocCriado = "";

            string StrOrigem = "";
            string StrLogin = "";
            string StrDocIdLoja = "";
            string StrCodArtigo = "";
            string StrRef = "";
            string StrQuantidade = "";
            string StrPrecUnit = "";
            string StrTotalLinha = "";
            string strTipoEnc = "0";
            string strParaICP = "0";
            string StrArmazemLoja = "";
            string StrDataEncomenda = "";
            string StrCodFornecedor = "";
            string StrEmailFornecedor = "";
            string StrOrigemEncomenda = "0";

            // Today's date is set first and then replaced by the order date from child 2 around
            // PreencheDadosRelacionados.
            DateTime DataDocEncFornInt = DateTime.Now.Date;
            bool BErroEncFornInt = false;

            CmpBEDocumentoCompra objDoc = new CmpBEDocumentoCompra();

            string strArmazem = "";
            string strAvisos = "";
            string strSerieDefeito = "";

            // Ler Encomenda
            StrOrigem = System.Net.WebUtility.UrlDecode(documento.ChildNodes[0].InnerText);//Origem Id
            StrArmazemLoja = System.Net.WebUtility.UrlDecode(documento.ChildNodes[1].InnerText);//Armazem da loja
            StrDataEncomenda = System.Net.WebUtility.UrlDecode(documento.ChildNodes[2].InnerText);//Data Encomenda
            StrDocIdLoja = System.Net.WebUtility.UrlDecode(documento.ChildNodes[3].InnerText);
            StrCodFornecedor = System.Net.WebUtility.UrlDecode(documento.ChildNodes[4].InnerText);//Fornecedor
            strTipoEnc = System.Net.WebUtility.UrlDecode(documento.ChildNodes[6].InnerText);//Tipo Encomenda
            strParaICP = System.Net.WebUtility.UrlDecode(documento.ChildNodes[7].InnerText);//Lançar no ICP
            StrEmailFornecedor = System.Net.WebUtility.UrlDecode(documento.ChildNodes[8].InnerText);//Email do Fornecedor
            StrOrigemEncomenda = System.Net.WebUtility.UrlDecode(documento.ChildNodes[9].InnerText);//Origem da encomenda

            // The purchase document comes from cmbDocCompra; the default-series fallback uses
            // module "C".
            ItemComboBox DocSel = (ItemComboBox)cmbDocCompra.SelectedItem;

            if (DocSel.Value.IndexOf("/") > 0)
            {
                objDoc.Tipodoc = DocSel.Value.Split('/')[0];
                objDoc.Serie = DocSel.Value.Split('/')[1];
            }
            else
            {
                objDoc.Tipodoc = DocSel.Value;

                // Buscar Serie Documento Defeito
                try
                {
                    strSerieDefeito = Motor.Base.Series.DaSerieDefeito("C", objDoc.Tipodoc, Utils.FData(DateTime.Now));
                }
                catch
                { }
                if (string.IsNullOrEmpty(strSerieDefeito) == true)
                {
                    try
                    {
                        strSerieDefeito = Motor.Base.Series.DaSerieDefeito("C", objDoc.Tipodoc, null);
                    }
                    catch
                    { }
                }
                objDoc.Serie = strSerieDefeito;
            }

            objDoc.DataDoc = DataDocEncFornInt;
            objDoc.DataIntroducao = DataDocEncFornInt;

            objDoc.TipoEntidade = "F";//"Fornecedor";
            objDoc.Entidade = StrCodFornecedor;

            // The order date from the feed replaces today's date before PreencheDadosRelacionados
            // runs.
            objDoc.DataDoc = Utils.FData(StrDataEncomenda);
            Motor.Compras.Documentos.PreencheDadosRelacionados(objDoc);

                // DataIntroducao also takes the order date after the fill.
                objDoc.DataIntroducao = Utils.FData(StrDataEncomenda);
            // The store warehouse from child 1 is used for every line and for the address lookups
            // below.
            strArmazem = StrArmazemLoja;

            string strObservacoes = "";

            if (StrOrigemEncomenda == "0")
                strObservacoes = "Enc. Intranet - " + StrOrigem;
            else
                strObservacoes = "Enc. Intranet Cliente - " + StrOrigem;

            // The label goes into the external number and the observations, e.g. "Enc. Intranet -
            // 381".
            objDoc.NumDocExterno = strObservacoes;
            objDoc.Observacoes = strObservacoes;

            DaLog("");
            DaLog("--------------------------------------------------------------------------------------------------------------------------------------------");
            DaLog(strObservacoes);

            // a iterar através de todos os artigos na encomenda
            foreach (XmlNode noderef in documento.ChildNodes[10])
            {
                StrRef = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[0].InnerText);//Referencia
                StrQuantidade = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[1].InnerText);//Qtd. Encomenda
                // The price is read, but StrPrecUnitD and StrPrecuCustoD stay 0, so lines are
                // added with zero price and cost arguments.
                StrPrecUnit = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[2].InnerText);

                double StrQuantidadeD = 0;
                double StrPrecUnitD = 0;
                double StrPrecuCustoD = 0;

                StrQuantidadeD = Utils.FDbl(StrQuantidade.Replace(".", ","));

                // strArmazem is passed by reference as both warehouse and location.
                Motor.Compras.Documentos.AdicionaLinha(objDoc, StrRef, ref StrQuantidadeD, ref strArmazem, ref strArmazem, StrPrecUnitD, StrPrecuCustoD);

                if (chkApresentaDetalhes.Checked)
                    DaLog("Artigo adicionado - Artigo: '" + StrRef + "'");
            }

            // Address of client "4"'s alternative address keyed by the store warehouse; the values
            // are cast to string.
            string StrMoradaLoja = (string)Motor.Base.MoradasAlternativas.DaValorAtributo("C", "4", strArmazem, "Morada");
            string StrCpLoja = (string)Motor.Base.MoradasAlternativas.DaValorAtributo("C", "4", strArmazem, "Cp");
            string StrCpLocalidadeLoja = (string)Motor.Base.MoradasAlternativas.DaValorAtributo("C", "4", strArmazem, "CpLocalidade");

            BasBECargaDescarga infoCargaDescarga = objDoc.CargaDescarga;

            infoCargaDescarga.TipoEntidadeEntrega = "C";//"Cliente";
            infoCargaDescarga.EntidadeDescarga = "4";
            // Unlike the transfer paths, no alternative-address key is used; the delivery fields
            // are written out below.
            infoCargaDescarga.UsaMoradaAlternativaEntrega = false;
            // The load address is the supplier address that PreencheDadosRelacionados put on the
            // document.
            infoCargaDescarga.MoradaCarga = objDoc.Morada;
            infoCargaDescarga.CodPostalCarga = objDoc.CodigoPostal;
            infoCargaDescarga.CodPostalLocalidadeCarga = objDoc.LocalidadeCodigoPostal;
            infoCargaDescarga.LocalidadeCarga = objDoc.LocalidadeCodigoPostal;
            infoCargaDescarga.PaisCarga = "PT";
            infoCargaDescarga.MoradaEntrega = StrMoradaLoja;
            infoCargaDescarga.CodPostalEntrega = StrCpLoja;
            infoCargaDescarga.CodPostalLocalidadeEntrega = StrCpLocalidadeLoja;
            infoCargaDescarga.LocalidadeEntrega = StrCpLocalidadeLoja;
            infoCargaDescarga.PaisEntrega = "PT";

            //Morada Loja
            string StrMoradaLojaEmail = "";
            StrMoradaLojaEmail = StrMoradaLojaEmail + "Morada de Entrega (em loja):" + Environment.NewLine;
            StrMoradaLojaEmail = StrMoradaLojaEmail + StrMoradaLoja + Environment.NewLine;
            StrMoradaLojaEmail = StrMoradaLojaEmail + StrCpLoja + " - " + StrCpLocalidadeLoja + Environment.NewLine;

            string strEmailLoja = Motor.Base.MoradasAlternativas.DaValorAtributo("C", "4", strArmazem, "CDU_EmailLoja");
            // CodigoLocal names the store in the e-mail, the subject and a comment line.
            string strEmailCodigoLoja = Motor.Base.MoradasAlternativas.DaValorAtributo("C", "4", strArmazem, "CodigoLocal");

            string EmailConteudo = "";
            EmailConteudo = EmailConteudo + "Bom dia," + Environment.NewLine;
            EmailConteudo += Environment.NewLine;
            EmailConteudo = EmailConteudo + "Em anexo enviamos a encomenda referente a nossa loja " + strEmailCodigoLoja + Environment.NewLine;
            EmailConteudo += Environment.NewLine;
            EmailConteudo = EmailConteudo + "Atentamente" + Environment.NewLine;
            EmailConteudo += Environment.NewLine;
            EmailConteudo += "AlvoRa";

            // Linhas ref Endereco Entrega
            Motor.Compras.Documentos.AdicionaLinhaEspecial(objDoc, BasBETiposGcp.compTipoLinhaEspecial.tlComentario, 0, "Morada de Entrega");
            // With no CodigoLocal the comment shows the warehouse code instead. The comment lines
            // are added after the item lines, so they appear at the end of the document.
            if (string.IsNullOrEmpty(strEmailCodigoLoja))
                Motor.Compras.Documentos.AdicionaLinhaEspecial(objDoc, BasBETiposGcp.compTipoLinhaEspecial.tlComentario, 0, "Loja - " + strArmazem);
            else
                Motor.Compras.Documentos.AdicionaLinhaEspecial(objDoc, BasBETiposGcp.compTipoLinhaEspecial.tlComentario, 0, "Loja - " + strEmailCodigoLoja);

            Motor.Compras.Documentos.AdicionaLinhaEspecial(objDoc, BasBETiposGcp.compTipoLinhaEspecial.tlComentario, 0, StrMoradaLoja);
            Motor.Compras.Documentos.AdicionaLinhaEspecial(objDoc, BasBETiposGcp.compTipoLinhaEspecial.tlComentario, 0, StrCpLoja + " - " + StrCpLocalidadeLoja);

            objDoc.CargaDescarga = infoCargaDescarga;

            try
            {
                // A save failure skips printing and e-mail and leaves the return value "".
                Motor.Compras.Documentos.Actualiza(objDoc, ref strAvisos);

                DaLog("Documento criado com sucesso: " + objDoc.Tipodoc + "/" + objDoc.Serie + " " + objDoc.NumDoc + " (Doc. Forn. : " + strObservacoes + ")");

                string DocFinal = "";
                DocFinal = objDoc.Tipodoc + "_" + objDoc.Serie + "_" + objDoc.NumDoc;

                // Imprimir o documento em PDF
                string Path1 = System.IO.Path.GetTempPath() + DocFinal + ".pdf";
                string Path2 = System.IO.Path.GetTempPath() + "Encomenda_" + DocFinal + ".pdf";
                // Prints with report "GCPCLS01" to Path1.
                Motor.Compras.Documentos.ImprimeDocumento(objDoc.Tipodoc, objDoc.Serie, objDoc.NumDoc, objDoc.Filial, 1, "GCPCLS01" ,false, Path1);

                // File.Copy does not overwrite, so an existing Path2 throws and the catch logs it
                // as a save error even though the document is saved.
                if (System.IO.File.Exists(Path1))
                    System.IO.File.Copy(Path1, Path2);

                // Enviar por email
                bool bEmailEnviado = false;
                // If Path1 was not printed, Path2 does not exist and the e-mail fails with false.
                bEmailEnviado = EnviarEmailFornecedor(StrEmailFornecedor, "AlvoRa - Nova Encomenda de Loja " + strEmailCodigoLoja , EmailConteudo, strEmailLoja, Path2, "");

                if (bEmailEnviado == false)
                {
                    DaLog("Ocorreu um erro no envio do email da encomenda ao Fornecedor " + StrCodFornecedor + ", do documento " + DocFinal);
                }

                // Assigned after the e-mail, so a failed e-mail (which returns false rather than
                // throwing) still returns the document number.
                strDocCriado = objDoc.Tipodoc + "/" + objDoc.Serie + " " + objDoc.NumDoc;
            }
            catch (Exception E)
            {
                string strErro = "";

                if (E.InnerException != null)
                    strErro = Common.TrataErro(E.InnerException.Message);
                else
                    strErro = Common.TrataErro(E.Message);

                DaLog("Ocorreu um erro na gravação do documento - " + strErro);
            }

            return strDocCriado;
        }

        // Criar documento de venda na passagem da encomenda da internet
        private string CriaDocumentoVenda(XmlNode documento)
        {
            // Creates a sale or guide document for an internet order, uploads its PDF, and sends
            // e-mails by store label. Returns the PDF base name only when the upload succeeded; if
            // the upload fails the document is annulled and "" is returned.
            string strDocCriado = "";

            string StrOrigem = "";
            string StrLogin = "";
            string StrDocIdLoja = "";
            string StrCodArtigo = "";
            string StrRef = "";
            string StrQuantidade = "";
            string StrPrecUnit = "";
            string StrTotalLinha = "";
            string strTipoEnc = "0";

            DateTime DataDocEncFornInt = DateTime.Now.Date;
            bool BErroEncFornInt = false;

            VndBEDocumentoVenda objDoc = new VndBEDocumentoVenda();

            string strArmazem = "";
            string strAvisos = "";
            string strSerieDefeito = "";

            // Ler Encomenda
            StrOrigem = System.Net.WebUtility.UrlDecode(documento.ChildNodes[0].InnerText);//Origem Id
            // Order number from the shop, used in observations, e-mails and the upload message.
            string DocNum = System.Net.WebUtility.UrlDecode(documento.ChildNodes[1].InnerText);//NumDoc
            string DocData = System.Net.WebUtility.UrlDecode(documento.ChildNodes[2].InnerText);//Data
            string strCliente = System.Net.WebUtility.UrlDecode(documento.ChildNodes[3].InnerText);//Cliente
            string strCampo4 = System.Net.WebUtility.UrlDecode(documento.ChildNodes[4].InnerText);
            string strMoradaFac = System.Net.WebUtility.UrlDecode(documento.ChildNodes[5].InnerText);//Morada Faturação
            string strCodigoPostalFac = System.Net.WebUtility.UrlDecode(documento.ChildNodes[6].InnerText);//CodigoPostal Faturação
            string strLocalidadeFac = System.Net.WebUtility.UrlDecode(documento.ChildNodes[7].InnerText);//Localidade Faturação
            string strPaisFac = System.Net.WebUtility.UrlDecode(documento.ChildNodes[8].InnerText);//Pais Faturação
            string strClienteEntrega = System.Net.WebUtility.UrlDecode(documento.ChildNodes[9].InnerText);//Cliente Entrega
            string strCampo10 = System.Net.WebUtility.UrlDecode(documento.ChildNodes[10].InnerText);
            string strMorada = System.Net.WebUtility.UrlDecode(documento.ChildNodes[11].InnerText);//Morada Entrega
            string strCodigoPostal = System.Net.WebUtility.UrlDecode(documento.ChildNodes[12].InnerText);//CodigoPostal Entrega
            string strLocalidade = System.Net.WebUtility.UrlDecode(documento.ChildNodes[13].InnerText);//Localidade Entrega
            string strPais = System.Net.WebUtility.UrlDecode(documento.ChildNodes[14].InnerText);//Pais Entrega
            string strCondPag = System.Net.WebUtility.UrlDecode(documento.ChildNodes[15].InnerText);
            string strContribuinte = System.Net.WebUtility.UrlDecode(documento.ChildNodes[16].InnerText);//Contribuinte
            // Shipping fee text from the feed, turned into a transport line below.
            string strTaxaPortes = System.Net.WebUtility.UrlDecode(documento.ChildNodes[17].InnerText);//Campo de Taxa Portes
            string strNumInternoEnc = System.Net.WebUtility.UrlDecode(documento.ChildNodes[18].InnerText);//Nº Interno
            string strLoja = System.Net.WebUtility.UrlDecode(documento.ChildNodes[19].InnerText);//Loja Origem
            // Decides which combo supplies the document type.
            string strTipoDocFI = System.Net.WebUtility.UrlDecode(documento.ChildNodes[20].InnerText);//Tipo Doc Fatura ou Guia
            string strArmazemLoja = System.Net.WebUtility.UrlDecode(documento.ChildNodes[21].InnerText);//Armazem Loja

            ItemComboBox DocSel;

            // Only the exact text "FA" uses the invoice combo; anything else uses the guide combo.
            if (strTipoDocFI == "FA")
                DocSel = (ItemComboBox)cmbDocVenda.SelectedItem;
            else
                DocSel = (ItemComboBox)cmbDocVendaGuia.SelectedItem;

            if (DocSel.Value.IndexOf("/") > 0)
            {
                objDoc.Tipodoc = DocSel.Value.Split('/')[0];
                objDoc.Serie = DocSel.Value.Split('/')[1];
            }
            else
            {
                objDoc.Tipodoc = DocSel.Value;

                //Buscar Serie Documento Defeito
                try
                {
                    // Default series uses module "V" at today's date, then with no date.
                    strSerieDefeito = Motor.Base.Series.DaSerieDefeito("V", objDoc.Tipodoc, Utils.FData(DateTime.Now));
                }
                catch
                { }
                if (string.IsNullOrEmpty(strSerieDefeito) == true)
                {
                    try
                    {
                        strSerieDefeito = Motor.Base.Series.DaSerieDefeito("V", objDoc.Tipodoc, null);
                    }
                    catch
                    { }
                }
                objDoc.Serie = strSerieDefeito;
            }

            objDoc.DataDoc = DataDocEncFornInt;         //Data do Documento

            // Se Contribuinte = Consumidor Final, Regime Simplificado
            string strCodCliente = "";
            // Looks up an existing client by tax number; no tax number or no match leaves the code
            // empty.
            if (!string.IsNullOrEmpty(strContribuinte))
                strCodCliente = (string)Motor.Base.Clientes.ExisteContribuinte(strContribuinte);

            // Falls back to client "FS".
            if (string.IsNullOrEmpty(strCodCliente))
                strCodCliente = "FS";

            objDoc.TipoEntidade = "C";//"Cliente";
            objDoc.Entidade = strCodCliente;   //Cliente Final (Consumidor Final/Fatura Simplificada) Se contribuinte for nulo

            // Today's date again, converted through Utils.FData, just before the fill.
            objDoc.DataDoc = Utils.FData(DataDocEncFornInt);
            Motor.Vendas.Documentos.PreencheDadosRelacionados(objDoc);

            // Written after PreencheDadosRelacionados so the order's own name and addresses
            // replace the client's, which matters when the generic "FS" client is used. Delivery
            // data goes to the main address, billing data to the Fac fields.
            objDoc.Nome = strCliente;
            objDoc.Morada = strMorada;
            objDoc.Localidade = strLocalidade;
            objDoc.CodigoPostal = strCodigoPostal;
            objDoc.LocalidadeCodigoPostal = strLocalidade;
            objDoc.Pais = strPais;
            // Without a tax number, whatever PreencheDadosRelacionados set is kept.
            if (!string.IsNullOrEmpty(strContribuinte))
                objDoc.NumContribuinte = strContribuinte;

            objDoc.NomeFac = strCliente;
            objDoc.MoradaFac = strMoradaFac;
            objDoc.LocalidadeFac = strLocalidadeFac;
            objDoc.CodigoPostalFac = strCodigoPostalFac;
            objDoc.LocalidadeCodigoPostalFac = strLocalidadeFac;
            objDoc.PaisFac = strPaisFac;
            if (!string.IsNullOrEmpty(strContribuinte))
                objDoc.NumContribuinteFac = strContribuinte;

            string strObservacoesUnica = "";
            // For store "home" and order "1052" this gives "Encomenda HOME - 1052".
            strObservacoesUnica = "Encomenda " + strLoja.ToUpper() + " - " + DocNum;

            objDoc.Observacoes = strObservacoesUnica;

            DaLog("");
            DaLog("--------------------------------------------------------------------------------------------------------------------------------------------");
            DaLog(strObservacoesUnica);

            // a iterar através de todos os artigos na encomenda
            foreach (XmlNode noderef in documento.ChildNodes[22])
            {
                // Lines come from child 22; the two discount fields read below are not passed to
                // the line.
                StrRef = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[0].InnerText);//Referencia
                StrQuantidade = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[1].InnerText);//Qtd. Encomenda
                StrPrecUnit = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[2].InnerText);//Preco Unitario
                string strDescArtPerc1 = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[3].InnerText);//Desc1
                string strDescArtPerc2 = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[4].InnerText);//Desc2

                double StrQuantidadeD = 0;
                double StrPrecUnitD = 0;

                // Dots become commas before Utils.FDbl, e.g. "9.99" becomes "9,99".
                StrQuantidadeD = Utils.FDbl(StrQuantidade.Replace(".", ","));
                StrPrecUnitD = Utils.FDbl(StrPrecUnit.Replace(".", ","));

                // Declared inside the loop, so every line starts from "ERM" even if AdicionaLinha
                // changes the variable through the ref argument.
                string strArmazemLinha = "ERM";
                Motor.Vendas.Documentos.AdicionaLinha(objDoc, StrRef, ref StrQuantidadeD, ref strArmazemLinha, ref strArmazemLinha, StrPrecUnitD, 0, "", 0, 0, 0, 0, 0, 2, 2, false, true);

                if (chkApresentaDetalhes.Checked)
                    DaLog("Artigo adicionado - Artigo: '" + StrRef + "'");

            }

            double dblTaxaPortes = 0;

            // The fee is converted the same way as the line values.
            dblTaxaPortes = Utils.FDbl(strTaxaPortes.Replace(".", ","));

            // A zero fee adds no transport line.
            if (dblTaxaPortes != 0)
            {
                // Divides by 1.23 and rounds to two decimals: 12.30 gives 10.00. The literal
                // "1,23" is parsed with the current culture, so it reads as 1.23 only where the
                // comma is the decimal separator.
                dblTaxaPortes = Math.Round(dblTaxaPortes / Convert.ToDouble("1,23"), 2);

                // The transport line carries the converted value with the text "Custos de Envio".
                Motor.Vendas.Documentos.AdicionaLinhaEspecial(objDoc, BasBETiposGcp.vdTipoLinhaEspecial.tlTransporte, dblTaxaPortes, "Custos de Envio");
            }

            // Two comment lines, order label and internal number, are added after the items and
            // the fee.
            Motor.Vendas.Documentos.AdicionaLinhaEspecial(objDoc, BasBETiposGcp.vdTipoLinhaEspecial.tlComentario, 0, strObservacoesUnica);
            Motor.Vendas.Documentos.AdicionaLinhaEspecial(objDoc, BasBETiposGcp.vdTipoLinhaEspecial.tlComentario, 0, "Nº Interno - " + strNumInternoEnc);

            BasBECargaDescarga infoCargaDescarga = objDoc.CargaDescarga;

            infoCargaDescarga.TipoEntidadeEntrega = "C";//"Cliente";
            // The delivery entity is the client chosen above, which may be "FS".
            infoCargaDescarga.EntidadeDescarga = objDoc.Entidade;
            infoCargaDescarga.UsaMoradaAlternativaEntrega = false;

            // The load address comes from warehouse "ERM". If Edita returns null, the next line
            // throws before the save, and TrataXMLEncomendasInternet logs it.
            InvBEArmazem objArmazemCarga = Motor.Inventario.Armazens.Edita("ERM");
            infoCargaDescarga.MoradaCarga = objArmazemCarga.Morada;
            infoCargaDescarga.CodPostalCarga = objArmazemCarga.CodigoPostal;
            infoCargaDescarga.CodPostalLocalidadeCarga = objArmazemCarga.LocalidadeCodigoPostal;
            infoCargaDescarga.LocalidadeCarga = objArmazemCarga.Localidade;
            infoCargaDescarga.PaisCarga = objArmazemCarga.Pais;
            // The delivery address is the one from the feed, not a stored address.
            infoCargaDescarga.MoradaEntrega = strMorada;
            infoCargaDescarga.CodPostalEntrega = strCodigoPostal;
            infoCargaDescarga.CodPostalLocalidadeEntrega = strLocalidade;
            infoCargaDescarga.LocalidadeEntrega = strLocalidade;
            infoCargaDescarga.PaisEntrega = strPais;

            objDoc.CargaDescarga = infoCargaDescarga;

            try
            {
                // A save failure goes to the outer catch and returns "".
                Motor.Vendas.Documentos.Actualiza(objDoc, ref strAvisos);

                DaLog("Documento criado com sucesso: " + objDoc.Tipodoc + "/" + objDoc.Serie + " " + objDoc.NumDoc + " (" + strObservacoesUnica + ")");

                string DocFinal = "";
                DocFinal = objDoc.Tipodoc + "_" + objDoc.Serie + "_" + objDoc.NumDoc;

                // Slashes become dashes because DocFinal is used as a file name and as the FTP
                // file name, e.g. "FA_A/B_12" becomes "FA_A-B_12".
                DocFinal = DocFinal.Replace("/", "-");

                // Imprimir o documento em PDF
                string Path1 = System.IO.Path.GetTempPath() + DocFinal + ".pdf";
                // A copy with a prefixed name is what gets uploaded; Path1 is what gets e-mailed.
                string Path2 = System.IO.Path.GetTempPath() + "Encomenda_Internet_" + DocFinal + ".pdf";
                bool bFicheiroEnviado = false;

                // Prints with report "GCPVLS01". A print split into _1, _2 and _3 is merged into
                // Path1; a missing part throws into the outer catch.
                Motor.Vendas.Documentos.ImprimeDocumento(objDoc.Tipodoc, objDoc.Serie, objDoc.NumDoc, objDoc.Filial, 3, "GCPVLS01", false, Path1, 1);
                if (!System.IO.File.Exists(Path1))
                {
                    if (System.IO.File.Exists(Path1.Replace(".pdf", "_1.pdf")))
                    {
                        string[] partes = { Path1.Replace(".pdf", "_1.pdf"), Path1.Replace(".pdf", "_2.pdf"), Path1.Replace(".pdf", "_3.pdf") };
                        MergePDFs(Path1, partes);
                    }
                }

                // Does not overwrite, and throws if Path1 is missing or Path2 exists; the outer
                // catch then logs it and returns "" without annulling.
                System.IO.File.Copy(Path1, Path2);

                // True only when the file exists and the FTP upload answered "OK".
                bFicheiroEnviado = EnviarFicheiroVenda(DocNum, DocFinal, Path2);

                if (bFicheiroEnviado)
                    strDocCriado = DocFinal;
                else
                {
                    // The saved document is cancelled by ID, so an order that failed to upload
                    // leaves no active document; "" keeps the caller from reporting it.
                    Motor.Vendas.Documentos.AnulaDocumentoID(objDoc.ID);

                    DaLog("Ocorreu um erro no envio do ficheiro da Encomenda da Internet nº: " + DocNum + ". O documento " + DocFinal + " foi anulado");
                    // The annulled document is not announced by e-mail.
                    return strDocCriado;

                }


                // Enviar mensagem email
                try
                {
                    // Errors in this e-mail block are caught below and do not change the return
                    // value, which is already DocFinal.
                    string EmailConteudo = "";
                    bool bEmailEnviado = false;

                    // The store label picks who is told: "INTERNET" e-mails the warehouse, "HOME"
                    // e-mails the warehouse and, when an address exists, the store; any other
                    // label sends nothing.
                    switch (strLoja.ToUpper())
                    {
                        case "INTERNET":

                            EmailConteudo = "";
                            EmailConteudo = EmailConteudo + "Bom dia," + Environment.NewLine;
                            EmailConteudo += Environment.NewLine;
                            EmailConteudo = EmailConteudo + string.Format("Foi emitida a fatura '{0}' da encomenda de internet com o nº: {1}", DocFinal, DocNum) + Environment.NewLine;
                            EmailConteudo += Environment.NewLine;
                            EmailConteudo += "Dados de Entrega:";
                            EmailConteudo = EmailConteudo + Environment.NewLine + string.Format("Cliente: {0}", strClienteEntrega);
                            EmailConteudo = EmailConteudo + Environment.NewLine + string.Format("Morada: {0} {1} - {2}", strMorada, strCodigoPostal, strLocalidade);
                            EmailConteudo += Environment.NewLine;
                            EmailConteudo += Environment.NewLine;
                            EmailConteudo = EmailConteudo + "Atentamente" + Environment.NewLine;
                            EmailConteudo += Environment.NewLine;
                            EmailConteudo += "AlvoRa";

                            // EnviarEmailArmazem uses fixed recipients and attaches Path1.
                            bEmailEnviado = EnviarEmailArmazem(string.Format("AlvoRa - Nova Encomenda de Internet com o numero {0}", DocNum), EmailConteudo, Path1);

                            if (bEmailEnviado == false)
                            {
                                DaLog("Ocorreu um erro no envio do email da encomenda para o armazém, com o documento " + DocFinal);
                            }

                            break;
                        case "HOME":

                            EmailConteudo = "";
                            EmailConteudo = EmailConteudo + "Bom dia," + Environment.NewLine;
                            EmailConteudo += Environment.NewLine;
                            EmailConteudo = EmailConteudo + string.Format("Foi emitida a fatura '{0}' da encomenda de entrega ao domicílio com o nº: {1}", DocFinal, DocNum) + Environment.NewLine;
                            EmailConteudo += Environment.NewLine;
                            EmailConteudo += "Dados de Entrega:";
                            EmailConteudo = EmailConteudo + Environment.NewLine + string.Format("Cliente: {0}", strClienteEntrega);
                            EmailConteudo = EmailConteudo + Environment.NewLine + string.Format("Morada: {0} {1} - {2}", strMorada, strCodigoPostal, strLocalidade);
                            EmailConteudo += Environment.NewLine;
                            EmailConteudo += Environment.NewLine;
                            EmailConteudo = EmailConteudo + "Atentamente" + Environment.NewLine;
                            EmailConteudo += Environment.NewLine;
                            EmailConteudo += "AlvoRa";

                            bEmailEnviado = EnviarEmailArmazem(string.Format("AlvoRa - Nova Encomenda de Internet com o numero {0}", DocNum), EmailConteudo, Path1);

                            if (bEmailEnviado == false)
                            {
                                DaLog("Ocorreu um erro no envio do email da encomenda para o armazém, com o documento " + DocFinal);
                            }

                            // The store e-mail comes from client "4"'s alternative address keyed
                            // by the store warehouse in child 21.
                            string strEmailLoja = Motor.Base.MoradasAlternativas.DaValorAtributo("C", "4", strArmazemLoja, "CDU_EmailLoja");

                            // Only a non-blank address gets the store message.
                            if (!string.IsNullOrEmpty(strEmailLoja.Trim()))
                            {
                                EmailConteudo = "";
                                EmailConteudo = EmailConteudo + "Bom dia," + Environment.NewLine;
                                EmailConteudo += Environment.NewLine;
                                EmailConteudo = EmailConteudo + "Foi expedida a encomenda ao domicílio com o nº " + DocNum + Environment.NewLine;
                                EmailConteudo += Environment.NewLine;
                                EmailConteudo = EmailConteudo + "Atentamente" + Environment.NewLine;
                                EmailConteudo += Environment.NewLine;
                                EmailConteudo += "AlvoRa";

                                // The store address is both To and CC.
                                bEmailEnviado = EnviarEmailFornecedor(strEmailLoja, string.Format("AlvoRa - Encomenda '{0}' ao domicílio - Expedida", DocNum), EmailConteudo, strEmailLoja, Path1);

                                if (bEmailEnviado == false)
                                {
                                    DaLog("Ocorreu um erro no envio do email para a loja, do documento " + DocFinal);
                                }
                            }
                            break;
                        default:
                            break;
                    }

                }
                catch
                {
                    // Any exception in the e-mail block is logged with this one fixed text,
                    // whatever the cause.
                    DaLog("Ocorreu um erro no envio do email da encomenda para o armazém, com o documento " + DocFinal);
                }
            }
            catch (Exception E)
            {
                string strErro = "";

                if (E.InnerException != null)
                    strErro = Common.TrataErro(E.InnerException.Message);
                else
                    strErro = Common.TrataErro(E.Message);

                // The stack trace is appended to the message before logging.
                strErro += E.StackTrace;

                DaLog("Ocorreu um erro na gravação do documento - " + strErro);
            }
            return strDocCriado;
        }

        #endregion

        // Enviar dados de ficheiro de Email
        #region Métodos envio de Email

        private bool RemoteServerCertificateValidationCallback(object sender, X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a server certificate only when the SSL check reported no errors.
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Sends one message and returns true only when Send completes. To gets emailforn and
        /// emailICP when not empty; CC gets emailloja when not empty plus one fixed address every
        /// time. ficheiro is one path or a comma-separated list; a list is merged into one PDF
        /// first. Any exception is logged and gives false.
        /// </summary>
        private bool EnviarEmailFornecedor(string emailforn, string assunto, string corpo, string emailloja = "", string ficheiro = "", string emailICP = "")
        {
            bool bRetorno = false;

            try
            {
                using MailMessage mail = new MailMessage();
                mail.From = new MailAddress("encomendas@mail.example");
                // Empty optional addresses are skipped instead of passed to
                // MailAddressCollection.Add, which would reject them.
                if (!string.IsNullOrEmpty(emailforn))
                    mail.To.Add(emailforn);

                if (!string.IsNullOrEmpty(emailICP))
                    mail.To.Add(emailICP);

                if (!string.IsNullOrEmpty(emailloja))
                    mail.CC.Add(emailloja);

                // This CC is always present, so the message has at least one recipient even when
                // every argument is empty.
                mail.CC.Add("emails@talravia.example");

                mail.Subject = assunto;
                mail.Body = corpo;

                if (!string.IsNullOrEmpty(ficheiro))
                {
                    // Comma splitting means a single path that itself contains a comma is treated
                    // as a list.
                    string[] ficheiros = ficheiro.Split(',');
                    if (ficheiros.Count() > 1)
                    {
                        string[] s = new string[ficheiros.Count()];

                        int i = 0;
                        // Removes every "_1" in the first path, not just the suffix: "x_1.pdf"
                        // gives "x.pdf", but "A_10_1.pdf" gives "A0.pdf".
                        var FicheiroJunto = ficheiros[0].Replace("_1", "");
                        // Copies the split paths in order; s ends up equal to ficheiros.
                        foreach (string item in ficheiros)
                        {
                            s[i] = item;
                            i++;
                        }
                        // The merged file overwrites any file at that name; a missing part throws
                        // into the catch below.
                        MergePDFs(FicheiroJunto, s);
                        mail.Attachments.Add(new Attachment(FicheiroJunto));
                    }
                    else
                        mail.Attachments.Add(new Attachment(ficheiro));
                }

                using SmtpClient smtp = new SmtpClient(Properties.Settings.Default.ServidorSMTP, Properties.Settings.Default.PortaSMTP);
                // Host and port repeat the values already given to the constructor.
                smtp.Host = Properties.Settings.Default.ServidorSMTP;
                smtp.Port = Properties.Settings.Default.PortaSMTP;
                smtp.EnableSsl = true;
                smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                smtp.Credentials = new NetworkCredential("encomendas@mail.example", "<SMTP_PASSWORD>");
                // Send is synchronous and blocks the UI thread until the server answers.
                smtp.Send(mail);

                // Reached only when Send returned without throwing.
                bRetorno = true;
            }
            catch (Exception E)
            {

                string strErro = "";

                if (E.InnerException != null)
                    strErro = Common.TrataErro(E.InnerException.Message);
                else
                    strErro = Common.TrataErro(E.Message);

                DaLog("Ocorreu um erro no envio de email da encomenda - " + strErro);

            }

            return bRetorno;
        }

        /// <summary>
        /// Sends to fixed warehouse recipients with fixed CC and BCC; the attachment rules match
        /// EnviarEmailFornecedor. True only when Send completes; errors are logged and give false.
        /// </summary>
        private bool EnviarEmailArmazem(string assunto, string corpo, string ficheiro = "")
        {
            bool bRetorno = false;

            try
            {
                using MailMessage mail = new MailMessage();
                mail.From = new MailAddress("encomendas@mail.example");
                mail.To.Add("armazem@mail.example");
                mail.CC.Add("gestao@mail.example");
                mail.Bcc.Add("copia@mail.example");
                mail.Subject = assunto;
                mail.Body = corpo;

                // An empty path sends the message with no attachment.
                if (!string.IsNullOrEmpty(ficheiro))
                {
                    string[] ficheiros = ficheiro.Split(',');
                    if (ficheiros.Count() > 1)
                    {
                        string[] s = new string[ficheiros.Count()];

                        int i = 0;
                        // Same "_1" removal as in EnviarEmailFornecedor, applied to the first
                        // path.
                        var FicheiroJunto = ficheiros[0].Replace("_1", "");
                        foreach (string item in ficheiros)
                        {
                            s[i] = item;
                            i++;
                        }
                        MergePDFs(FicheiroJunto, s);
                        mail.Attachments.Add(new Attachment(FicheiroJunto));
                    }
                    else
                        mail.Attachments.Add(new Attachment(ficheiro));
                }

                using SmtpClient smtp = new SmtpClient(Properties.Settings.Default.ServidorSMTP, Properties.Settings.Default.PortaSMTP);
                smtp.Host = Properties.Settings.Default.ServidorSMTP;
                smtp.Port = Properties.Settings.Default.PortaSMTP;
                smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                smtp.Credentials = new NetworkCredential("encomendas@mail.example", "<SMTP_PASSWORD>");
                smtp.EnableSsl = true;
                // SSL is enabled before sending, as in EnviarEmailFornecedor.
                smtp.Send(mail);

                bRetorno = true;
            }
            catch (Exception E)
            {

                string strErro = "";

                if (E.InnerException != null)
                    strErro = Common.TrataErro(E.InnerException.Message);
                else
                    strErro = Common.TrataErro(E.Message);

                DaLog("Ocorreu um erro no envio de email da encomenda - " + strErro);

            }

            return bRetorno;
        }

        // pdf - merge
        public static void MergePDFs(string targetPath, params string[] pdfs)
        {
            // Builds a new PDF holding every page of each input in order; nothing is written
            // unless every input opens.
            using (PdfDocument targetDoc = new PdfDocument())
            {
                foreach (string pdf in pdfs)
                {
                    // PdfSharp requires Import mode to copy pages into a different document. A
                    // missing or unreadable file throws here.
                    using (PdfDocument pdfDoc = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
                    {
                        for (int i = 0; i < pdfDoc.PageCount; i++)
                            targetDoc.AddPage(pdfDoc.Pages[i]);
                    }
                }
                // Save writes or overwrites targetPath once all pages are added.
                targetDoc.Save(targetPath);
            }
        }

        #endregion

        // Enviar dados de ficheiro venda para area de trabalho dos repositorios (FTP)
        #region Métodos envio para webserver

        public bool EnviarFicheiroVenda(string id_order, string DocFinal, string FicheiroFinal)
        {
            // Uploads the sales PDF by FTP under DocFinal + ".pdf". Returns true only when
            // DocFinal is set, the file exists and the upload answers "OK"; an empty name or a
            // missing file returns false without a log entry.
            bool bRetorno = false;

            try
            {
                if (!string.IsNullOrEmpty(DocFinal))
                {
                    if (System.IO.File.Exists(FicheiroFinal))
                    {
                        string strErro = "";

                        // Server comes from the FTP site setting; the file goes to the root
                        // folder.
                        strErro = Common.UploadFiletoICPFTP(Properties.Settings.Default.FTPSite, "ftp-site", "<FTP_SITE_PASSWORD>", FicheiroFinal, @"/" + DocFinal + ".pdf");

                        if (strErro == "OK")
                        {
                            DaLog("Ficheiro da Fatura carregado com sucesso....");
                            // Logs the public address where the uploaded file is expected.
                            DaLog("https://talravia.example/FATURAS/" + DocFinal + ".pdf");
                            bRetorno = true;
                        }
                        else
                            DaLog(strErro);
                    }
                }
            }
            catch (Exception Ex)
            {
                // Exceptions are logged with their stack trace and turned into false.
                DaLog("Erro ao Criar carregar documento da Fatura no FTP - " + Ex.Message + Environment.NewLine + Ex.StackTrace);
                bRetorno = false;
            }
            return bRetorno;
        }

        #endregion
        
        // Transferencia Armazem ICP
        #region Métodos Transferencia ICP

        private void BtnTranfsICP_Click(object sender, EventArgs e)
        {
            // Requires a transfer document, then runs TrataXMLEncomendasICP. Only WebException is
            // caught here; per-record failures are caught inside the routine.
            MudaEstadoBotoes(false);

            if (string.IsNullOrEmpty((cmbDocTransf.SelectedItem as ItemComboBox)?.Value))
            {
                MessageBox.Show("Deve seleccionar um documento de transferência a ser gerado");
            }
            else
            {
                try
                {
                    WebClient client = new WebClient();

                    DaLog("A descarregar Encomendas das Lojas ao ICP....");

                    TrataXMLEncomendasICP();

                    DaLog("Processo de sincronização de Encomendas das Lojas ao ICP terminado.");
                }
                catch (WebException webex)
                {
                    MessageBox.Show(webex.ToString());
                }
            }


            MudaEstadoBotoes(true);
        }

        /// <summary>
        /// Creates one stock transfer per record of orders/export_icp.php, from warehouse "ICP" to
        /// the warehouse in child 1, and inside a TransactionScope saves it, generates and reports
        /// the goods-circulation document, prints it, registers the ICP order and reports the
        /// record back. Unlike CriaDocumentoStockICP, it sends no e-mail and the marking happens
        /// inside the scope.
        /// </summary>
        private void TrataXMLEncomendasICP()
        {
            string StrOrigem = "";
            string StrLogin = "";
            string StrDocIdLoja = "";
            string StrCodArtigo = "";
            string StrRef = "";
            string StrQuantidade = "";
            string StrPrecUnit = "";
            string StrTotalLinha = "";
            string StrArmazemDevolucao = "0";

            string StrOrigemEncomenda = "";

            XmlDocument docxml = new XmlDocument();
            // Load errors reach the click handler, where only WebException is caught.
            docxml.Load(UrlSite + "orders/export_icp.php");

            List<int> list = new List<int>();

            string strDocOrigEnc = "";

            foreach (XmlNode noderec in docxml.DocumentElement)
            {
                // Per-record variables are declared inside the loop, so each record starts from a
                // new transfer object and empty strings.
                strDocOrigEnc = "";

                DateTime DataEntregaEncomendaTransf = DateTime.Now;

                bool BErroEncomendaTrans = false;

                InvBEDocumentoTransf objDoc = new InvBEDocumentoTransf();

                string strArmazem = "";
                string strAvisos = "";
                string strSerieDefeito = "";
                string StrTextoDiscPLAF = "";

                // Ler Encomenda
                StrOrigem = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[0].InnerText);//Origem Id
                // Child 1 holds the destination warehouse; child 3 holds the lines.
                StrArmazemDevolucao = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[1].InnerText);//Armazem_Central
                StrLogin = System.Net.WebUtility.UrlDecode(noderec.ChildNodes[2].InnerText);//Login

                // cmbDocTransf is read again for every record.
                ItemComboBox DocSel = (ItemComboBox)cmbDocTransf.SelectedItem;

                if (DocSel.Value.IndexOf("/") > 0)
                {
                    objDoc.Tipodoc = DocSel.Value.Split('/')[0];
                    objDoc.Serie = DocSel.Value.Split('/')[1];
                }
                else
                {
                    objDoc.Tipodoc = DocSel.Value;

                    // Buscar Serie Documento Defeito
                    try
                    {
                        strSerieDefeito = Motor.Base.Series.DaSerieDefeito("S", objDoc.Tipodoc, Utils.FData(DateTime.Now));
                    }
                    catch
                    { }
                    if (string.IsNullOrEmpty(strSerieDefeito) == true)
                    {
                        try
                        {
                            strSerieDefeito = Motor.Base.Series.DaSerieDefeito("S", objDoc.Tipodoc, null);
                        }
                        catch
                        { }
                    }
                    objDoc.Serie = strSerieDefeito;
                }
                
                objDoc.Data = DataEntregaEncomendaTransf;

                objDoc.TipoEntidade = "C";//"Cliente";
                objDoc.Entidade = "4";   //Loja --- NÃO PODE SER ARMAZEM, PORQUE O DOCUMENTO GERADO NÃO É VALIDO, Código do Cliente, “Fantasma” = FAN, se entrega no Armazém para clientes particulares

                // Runs once the entity fields above are set; the date is applied again after it.
                Motor.Inventario.Transferencias.PreencheDadosRelacionados(objDoc);

                if (!string.IsNullOrEmpty(StrArmazemDevolucao))
                {
                    StrTextoDiscPLAF = StrArmazemDevolucao;
                }

                objDoc.Data = DataEntregaEncomendaTransf;

                string strObservacoes = "";

                // Observations carry the intranet origin id.
                strObservacoes = "Enc. Intranet (ICP) - " + StrOrigem;

                objDoc.Observacoes = strObservacoes;

                DaLog("");
                DaLog("--------------------------------------------------------------------------------------------------------------------------------------------");
                DaLog(strObservacoes);

                // a iterar através de todos os artigos na encomenda
                foreach (XmlNode noderef in noderec.ChildNodes[3])
                {
                    // The unit price is read but not passed to the transfer line.
                    StrRef = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[0].InnerText);//Referencia
                    StrQuantidade = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[1].InnerText);//Qtd. Encomenda
                    StrPrecUnit = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[2].InnerText);//Preco Unitario

                    double StrQuantidadeD = 0;

                    StrQuantidadeD = Utils.FDbl(StrQuantidade.Replace(".", ","));

                    // Same origin warehouse, location and stock state as CriaDocumentoStockICP.
                    Motor.Inventario.Transferencias.AdicionaLinhaOrigem(objDoc, StrRef, "ICP", "ICP", "DISP", StrQuantidadeD, "");
                    // GetEdita(NumItens) addresses the origin line just added.
                    foreach (InvBELinhaDestinoTransf linhaDestino in objDoc.LinhasOrigem.GetEdita(objDoc.LinhasOrigem.NumItens).LinhasDestino)
                    {
                        linhaDestino.Armazem = StrArmazemDevolucao;
                        linhaDestino.Localizacao = StrArmazemDevolucao;
                    }

                }

                try
                {
                    // A failure anywhere below leaves the scope uncompleted and is logged by the
                    // catch; the loop then continues with the next record.
                    using (TransactionScope scope = GetNewTransaction())
                    {
                        Motor.Inventario.Transferencias.Actualiza(objDoc, ref strAvisos);

                        DaLog("Documento criado com sucesso: " + objDoc.Tipodoc + "/" + objDoc.Serie + " " + objDoc.NumDoc + " (" + strObservacoes + ")");

                        string strErros = string.Empty;

                        // The goods-circulation document is derived from the saved transfer.
                        VndBEDocumentoVenda objDocBensCirculacao = Motor.Inventario.Transferencias.GeraDocumentoBensCirculacao(objDoc, "", -1);

                        // Store address of client "4"'s alternative address keyed by the
                        // destination warehouse.
                        string StrMoradaLoja = Motor.Base.MoradasAlternativas.DaValorAtributo("C", "4", StrArmazemDevolucao, "Morada");
                        string StrCpLoja = Motor.Base.MoradasAlternativas.DaValorAtributo("C", "4", StrArmazemDevolucao, "Cp");
                        string StrCpLocalidadeLoja = Motor.Base.MoradasAlternativas.DaValorAtributo("C", "4", StrArmazemDevolucao, "CpLocalidade");

                        objDocBensCirculacao.CargaDescarga.TipoEntidadeEntrega = "C";
                        objDocBensCirculacao.CargaDescarga.EntidadeDescarga = "4";
                        objDocBensCirculacao.CargaDescarga.UsaMoradaAlternativaEntrega = true;
                        objDocBensCirculacao.CargaDescarga.MoradaAlternativaEntrega = StrArmazemDevolucao;
                        objDocBensCirculacao.CargaDescarga.MoradaCarga = objDocBensCirculacao.Morada;
                        objDocBensCirculacao.CargaDescarga.CodPostalCarga = objDocBensCirculacao.CodigoPostal;
                        objDocBensCirculacao.CargaDescarga.CodPostalLocalidadeCarga = objDocBensCirculacao.LocalidadeCodigoPostal;
                        objDocBensCirculacao.CargaDescarga.LocalidadeCarga = objDocBensCirculacao.LocalidadeCodigoPostal;
                        objDocBensCirculacao.CargaDescarga.PaisCarga = "PT";
                        objDocBensCirculacao.CargaDescarga.MoradaEntrega = StrMoradaLoja;
                        objDocBensCirculacao.CargaDescarga.CodPostalEntrega = StrCpLoja;
                        objDocBensCirculacao.CargaDescarga.CodPostalLocalidadeEntrega = StrCpLocalidadeLoja;
                        objDocBensCirculacao.CargaDescarga.LocalidadeEntrega = StrCpLocalidadeLoja;
                        objDocBensCirculacao.CargaDescarga.PaisEntrega = "PT";

                        Motor.Inventario.Transferencias.ActualizaDocumentoBensCirculacao(objDocBensCirculacao, ref strErros);

                        if (!string.IsNullOrEmpty(strErros))
                            DaLog("A gravação do documento de acompanhamento de bens gerou avisos:" + Environment.NewLine + strErros);

                        Motor.Internos.Documentos.ATComunicaDocumento(objDocBensCirculacao.Filial, objDocBensCirculacao.Tipodoc, objDocBensCirculacao.Serie, objDocBensCirculacao.NumDoc, "V", ref strErros);

                        if (!string.IsNullOrEmpty(strErros))
                            DaLog("A comunicação à AT do documento de acompanhamento de bens gerou avisos:" + Environment.NewLine + strErros);

                        string DocFinal = "";
                        DocFinal = objDocBensCirculacao.Tipodoc + "_" + objDocBensCirculacao.Serie + "_" + objDocBensCirculacao.NumDoc;

                        // Imprimir o documento em PDF
                        string Path1 = System.IO.Path.GetTempPath() + DocFinal + ".pdf";
                        // Prints with the default report; a split print is merged from parts _1 to
                        // _3.
                        Motor.Vendas.Documentos.ImprimeDocumento(objDocBensCirculacao.Tipodoc, objDocBensCirculacao.Serie, objDocBensCirculacao.NumDoc, objDocBensCirculacao.Filial, 3, "", false, Path1, 1);
                        if (!System.IO.File.Exists(Path1))
                        {
                            if (System.IO.File.Exists(Path1.Replace(".pdf", "_1.pdf")))
                            {
                                string[] partes = { Path1.Replace(".pdf", "_1.pdf"), Path1.Replace(".pdf", "_2.pdf"), Path1.Replace(".pdf", "_3.pdf") };
                                MergePDFs(Path1, partes);
                            }
                        }

                        // No store name is passed, so the ICP order is named after the document's
                        // own Nome.
                        strErros = CriaEncomendaNoICP(objDocBensCirculacao, DocFinal, Path1);

                        bool bMarcou = false;

                        // Marking happens before scope.Complete, so an exception from the request
                        // leaves the transaction uncompleted; a false result is only logged.
                        bMarcou = MarcaEncomendaICPComoExportada(StrOrigem, objDoc.Tipodoc + "/" + objDoc.Serie + " " + objDoc.NumDoc);
                        if (bMarcou == false)
                            DaLog("Ocorreu um erro ao marcar o documento (com o id: '" + StrOrigem + "') como exportado na intranet");

                        // Reached only when every step above returned without throwing.
                        scope.Complete();
                    }
                }
                catch (Exception E)
                {
                    // The error is logged and the loop continues with the next record.
                    string strErro = "";

                    if (E.InnerException != null)
                        strErro = Common.TrataErro(E.InnerException.Message);
                    else
                        strErro = Common.TrataErro(E.Message);

                    DaLog("Ocorreu um erro na gravação do documento - " + strErro);
                }
            }


            DaLog("--------------------------------------------------------------------------------------------------------------------------------------------");
        }

        /// <summary>
        /// Registers a delivery order with the ICP service for the non-zero-quantity lines of
        /// objDoc, first uploading the PDF by FTP. Returns the request id when the service answers
        /// CodResultado 0, otherwise "". Every failure, including a non-zero result, is logged and
        /// swallowed, so callers never see an exception.
        /// </summary>
        public string CriaEncomendaNoICP(VndBEDocumentoVenda objDoc, string DocFinal, string FicheiroFinal, string NomeLoja = null)
        {
            string strRetorno = "";

            // BasicHttpBinding talks SOAP 1.1 over HTTP.
            var binding = new BasicHttpBinding();
            binding.Name = "BasicHttpBinding_IServicios1";
            binding.Security.Mode = BasicHttpSecurityMode.Transport;

            // Transport security: the endpoint address must be HTTPS.
            var endpoint = new EndpointAddress(Properties.Settings.Default.EnderecoICP);

            try
            {
                Solicitud Enc_ICP = new Solicitud();

                // The request id is the current time to the second, so two requests within the
                // same second share an id.
                Enc_ICP.IdSolicitud = DateTime.Now.ToString("yyyyMMddHHmmss");
                Enc_ICP.Login = "<ICP_LOGIN>";
                Enc_ICP.Password = "<ICP_PASSWORD>";
                Enc_ICP.CodEntrega = DocFinal;
                Enc_ICP.TipoOrden = 1;
                Enc_ICP.TipoPedido = 1;
                Enc_ICP.Operacion = 1;
                Enc_ICP.SFID = "SFID";

                BasBECargaDescarga infoCargaDescarga = objDoc.CargaDescarga;

                // A null store name uses the document's Nome; otherwise "Loja " plus the given
                // code.
                Enc_ICP.NombreCliente = NomeLoja == null ? objDoc.Nome : "Loja " + NomeLoja;
                Enc_ICP.TelefonoContacto1 = "210000000";
                Enc_ICP.PersonaContacto = "Gerente loja";

                //Morada Loja
                Enc_ICP.DireccionEntrega = infoCargaDescarga.MoradaEntrega;
                Enc_ICP.CodigoPostal = infoCargaDescarga.CodPostalEntrega;
                Enc_ICP.Poblacion = infoCargaDescarga.CodPostalLocalidadeEntrega;
                Enc_ICP.Provincia = infoCargaDescarga.CodPostalLocalidadeEntrega;
                Enc_ICP.CodigoPais = "PT";
                Enc_ICP.EMail = "site@mail.example";
                // The agreed delivery date is two days from now, keeping the current time of day.
                Enc_ICP.FechaEntregaConcertada = DateTime.Now.AddDays(2);

                // Cash on delivery amount is always zero.
                Enc_ICP.ImporteContrareembolso = 0.00M;
                Enc_ICP.ServicioEntrega = 1;

                // The array starts empty and grows by one for each kept line; contador is the
                // 0-based slot and NumLinea the 1-based line number.
                Linea[] pedido = new Linea[0];
                int contador = -1;

                // For quantities 5, 0 and 2, two lines are sent, numbered 1 and 2.
                foreach (VndBELinhaDocumentoVenda LinhaD in objDoc.Linhas)
                {
                    double dblQuant = 0;

                    dblQuant = LinhaD.Quantidade;

                    // Apenas linhas de artigos (qtd!=0)
                    if (dblQuant != 0)
                    {
                        contador += 1;

                        Linea linhanovaencomenda = new Linea();

                        // Overwritten on every kept line, so the request ends up with the
                        // warehouse of the last non-zero line.
                        Enc_ICP.CodigoPuntoEntrega = LinhaD.Armazem;
                        linhanovaencomenda.NumLinea = contador + 1;
                        linhanovaencomenda.Referencia = LinhaD.Artigo;
                        // Convert.ToInt32 rounds half to even: 2.5 gives 2 and 3.5 gives 4.
                        linhanovaencomenda.Cantidad = Convert.ToInt32(LinhaD.Quantidade);
                        // Convert.ToDecimal of a double can throw OverflowException for values
                        // beyond the decimal range.
                        linhanovaencomenda.PrecioUnitario = Convert.ToDecimal(LinhaD.PrecUnit);

                        // Array.Resize copies the array into a new one with room for one more
                        // line.
                        System.Array.Resize(ref pedido, pedido.Length + 1);
                        pedido[contador] = linhanovaencomenda;

                    }
                }

                // Zero lines yield an empty array, which is still sent.
                Enc_ICP.Lineas = pedido;

                // Enviar ficheiro PDF via FTP para o ICP
                if (!string.IsNullOrEmpty(DocFinal))
                {
                    // The upload is attempted only when the PDF exists; a failed upload is only
                    // logged and the order is still sent.
                    if (System.IO.File.Exists(FicheiroFinal))
                    {
                        string strErro = "";

                        // The PDF goes under the "/GT/" folder as DocFinal + ".pdf".
                        strErro = Common.UploadFiletoICPFTP(Properties.Settings.Default.FTPICP, "ftp-icp", "<FTP_ICP_PASSWORD>", FicheiroFinal, @"/GT/" + DocFinal + ".pdf");

                        if (strErro == "OK")
                        {
                            DaLog("Ficheiro da GT enviado com sucesso....");
                        }
                        else
                            DaLog(strErro);
                    }
                }

                // Gravar Encomenda no ICP
                var client = new ServiciosClient(binding, endpoint);

                // GrabarPedido is a blocking call on the UI thread.
                Respuesta Resp = client.GrabarPedido(Enc_ICP);
                client.Close();
                
                // Only result code 0 counts as success.
                if (Resp.CodResultado == 0)
                {
                    strRetorno = Enc_ICP.IdSolicitud;
                }
                else
                {
                    // Throwing routes the service's error text into the catch below, so all
                    // failures are logged the same way.
                    throw new Exception(Resp.DescripcionError);
                }

            }
            catch (Exception E)
            {
                // Message and stack trace are logged; the return value stays "".
                DaLog("Erro ao Criar Pedido de Transferência no no ICP - " + E.Message + Environment.NewLine + E.StackTrace);
            }

            return strRetorno;
        }

        private TransactionScope GetNewTransaction()
        {
            // The transaction scope below takes TransactionManager.MaximumTimeout as its timeout,
            // and the machine-wide maximum caps any timeout asked for. This raises that cap to one
            // hour by writing the private static field "_maximumTimeout" ("maxTimeout" under Mono)
            // through reflection. Single throws if no field of either name exists in the runtime.
            // The write is process-wide, so it also affects every later transaction in this
            // process.
            if (TransactionManager.MaximumTimeout < TimeSpan.FromHours(1))
            {
                var maximumTimeoutField = typeof(TransactionManager).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                    .Single(item => item.Name == "_maximumTimeout" || item.Name == "maxTimeout");

                maximumTimeoutField.SetValue(null, TimeSpan.FromHours(1));
            }

            // ReadUncommitted lets reads inside the transaction see uncommitted data without
            // waiting on locks. The timeout is the maximum in effect, one hour after the raise
            // above.
            TransactionOptions transactionOptions = new TransactionOptions()
            {
                IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted,
                Timeout = TransactionManager.MaximumTimeout,
            };

            // Required joins an ambient transaction if one exists, otherwise starts a new one.
            return new TransactionScope(TransactionScopeOption.Required, transactionOptions);
        }

        #endregion

        // Obter dados dos documentos dos fornecedores ao ICP  a serem futuramente lidos
        #region Métodos Fornecedores ICP

        // Fornecedores ICP
        private void BtnFornecedoresICP_Click(object sender, EventArgs e)
        {
            // This handler's own button is not in MudaEstadoBotoes, so it stays enabled during the
            // run.
            MudaEstadoBotoes(false);

            // Only the invoice document is required here.
            if (string.IsNullOrEmpty((cmbDocFatura.SelectedItem as ItemComboBox)?.Value))
            {
                MessageBox.Show("Deve seleccionar um documento de Fatura a ser gerado");
            }
            else
            {
                // ValidaTiposDocICP shows its own message and returns false when the invoice
                // document does not fit.
                if (ValidaTiposDocICP() == true)
                {
                    try
                    {

                        // The FTP client is disposed when the block ends, even on error.
                        using (FluentFTP.FtpClient client = new FtpClient())
                        {
                            client.Host = Properties.Settings.Default.FTPICP;
                            client.Credentials = new NetworkCredential("ftp-icp", "<FTP_ICP_PASSWORD>");

                            // Connects with the host from settings; failure throws to the catch
                            // below.
                            client.Connect();

                            // Lists the "/EF" folder; files are neither deleted nor moved by this
                            // code, so they are listed again on every run.
                            FtpListItem[] items = client.GetListing("/EF");
                            foreach (FtpListItem itemFtp in items)
                            {
                                // Folders and links are skipped; only plain files are processed.
                                if (itemFtp.Type == FtpObjectType.File)
                                {
                                    // Each file is saved under its own name in the temp folder.
                                    string FicheiroFinal = System.IO.Path.GetTempPath() + itemFtp.Name;

                                    client.DownloadFile(FicheiroFinal, itemFtp.FullName);

                                    // A file without a matching purchase document is ignored
                                    // inside TrataFicheiroVGRICP.
                                    TrataFicheiroVGRICP(FicheiroFinal);
                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        // Any exception, from one file or the connection, ends the whole loop and
                        // is shown in a message box.
                        MessageBox.Show(ex.ToString());
                    }
                }

            }

            MudaEstadoBotoes(true);
        }

        /// <summary>
        /// Reads one ICP file and, if it matches a purchase document not yet used as an origin,
        /// creates a new purchase document of the chosen invoice type linked to it. Matching lines
        /// are added as transformed lines from that document; other lines are added as plain lines.
        /// Save errors are logged; a missing file or no match does nothing.
        /// </summary>
        private void TrataFicheiroVGRICP(string FicheiroFinal)
        {
            if (!string.IsNullOrEmpty(FicheiroFinal))
            {
                if (System.IO.File.Exists(FicheiroFinal))
                {
                    XmlDocument docxml = new XmlDocument();

                    // Load throws on malformed XML, which ends the listing loop in the caller.
                    docxml.Load(FicheiroFinal);

                    if (docxml != null)
                    {
                        // pegar em cabecalho
                        XmlNode nodecabecalho = docxml.DocumentElement.ChildNodes[0];
                        // Child 0 of the root is the header and child 1 the lines container.
                        XmlNode nodelinhas = docxml.DocumentElement.ChildNodes[1];

                        // The header's first child is the ICP document id, matched against
                        // CDU_IcpDocID below.
                        string strCodigoIDLoja = System.Net.WebUtility.UrlDecode(nodecabecalho.ChildNodes[0].InnerText);
                        string strReferenciaDocumentoLoja = System.Net.WebUtility.UrlDecode(nodecabecalho.ChildNodes[1].InnerText);

                        // The variable now holds the ERP document ID. Documents already named in
                        // any IdDocOrigem are excluded; of several matches only the first row is
                        // taken.
                        strCodigoIDLoja = DaValorAtributo(string.Format("select ID as Result from CabecCompras WITH (NOLOCK) where ID not in (select distinct IdDocOrigem from CabecCompras WITH (NOLOCK) where IdDocOrigem IS NOT NULL) AND CDU_IcpDocID='{0}'", strCodigoIDLoja.Replace("'", "''")));

                        // No match: the file is skipped without a log entry.
                        if (!string.IsNullOrEmpty(strCodigoIDLoja))
                        {
                            string StrAvisos = "";

                            string SerieDefeito = "";

                            // Loads the source purchase document whose lines can be transformed.
                            CmpBEDocumentoCompra Documento = (CmpBEDocumentoCompra)Motor.Compras.Documentos.EditaID(strCodigoIDLoja);

                            CmpBEDocumentoCompra objDoc = new CmpBEDocumentoCompra();

                            // The invoice combo is read for every file.
                            ItemComboBox DocSel = (ItemComboBox)cmbDocFatura.SelectedItem;

                            if (DocSel.Value.IndexOf("/") > 0)
                            {
                                objDoc.Tipodoc = DocSel.Value.Split('/')[0];
                                objDoc.Serie = DocSel.Value.Split('/')[1];
                            }
                            else
                            {
                                objDoc.Tipodoc = DocSel.Value;

                                //Buscar Serie Documento Defeito
                                try
                                {
                                    // DateTime.Now is passed directly here, where other paths go
                                    // through Utils.FData.
                                    SerieDefeito = Motor.Base.Series.DaSerieDefeito("C", objDoc.Tipodoc, DateTime.Now);
                                }
                                catch
                                { }
                                if (string.IsNullOrEmpty(SerieDefeito) == true)
                                {
                                    try
                                    {
                                        SerieDefeito = Motor.Base.Series.DaSerieDefeito("C", objDoc.Tipodoc, null);
                                    }
                                    catch
                                    { }
                                }
                                objDoc.Serie = SerieDefeito;
                            }

                            // The new document takes the entity of the source document.
                            objDoc.TipoEntidade = Documento.TipoEntidade;
                            objDoc.Entidade = Documento.Entidade;
                            // Date and introduction date are the current time.
                            objDoc.DataDoc = DateTime.Now;                         //Data de Lançamento
                            Motor.Compras.Documentos.PreencheDadosRelacionados(objDoc);

                            objDoc.DataIntroducao = DateTime.Now;

                            string StrOrigem = "";
                            // The external number names the source document, e.g. "ECF/A 12".
                            StrOrigem = Documento.Tipodoc + "/" + Documento.Serie + " " + Documento.NumDoc + "";
                            objDoc.NumDocExterno = StrOrigem;

                            // Links the new document to its source by ID, the same link the lookup
                            // query above excludes on.
                            objDoc.IdDocOrigem = Documento.ID;

                            // a iterar através de todos os artigos no documento
                            foreach (XmlNode noderef in nodelinhas)
                            {
                                // Each line gives the article reference at position 1 and the
                                // quantity at position 2.
                                string strRef = System.Net.WebUtility.UrlDecode(noderef.ChildNodes[1].InnerText);
                                // Parsed with the current culture, without the dot-to-comma swap
                                // used in the other paths.
                                double dblQuantidade = Convert.ToDouble(System.Net.WebUtility.UrlDecode(noderef.ChildNodes[2].InnerText));


                                int intLinhaT = 0;
                                // Position of the first source line with the same article, or 0
                                // when none.
                                intLinhaT = DaLinhaArtigo(Documento, strRef);

                                if (intLinhaT != 0)
                                {
                                    string CodFil = Documento.Filial;
                                    string Serie = Documento.Serie;
                                    // Filial and Serie are copied into locals because C# cannot
                                    // pass properties by ref; the source document's own fields are
                                    // left untouched.
                                    Motor.Compras.Documentos.AdicionaLinhaTransformada(objDoc, Documento.Tipodoc, Documento.NumDoc, intLinhaT, ref CodFil, ref Serie, dblQuantidade);

                                    // The transformed line is moved to warehouse and location
                                    // "ICP".
                                    objDoc.Linhas.GetEdita(objDoc.Linhas.NumItens).Armazem = "ICP";
                                    objDoc.Linhas.GetEdita(objDoc.Linhas.NumItens).Localizacao = "ICP";
                                }
                                else
                                {
                                    // Articles not in the source document become plain lines with
                                    // "ICP" as warehouse and location.
                                    string strLocalizacao = "ICP";
                                    Motor.Compras.Documentos.AdicionaLinha(objDoc, strRef, ref dblQuantidade, ref strLocalizacao, ref strLocalizacao);
                                }
                            }

                            try
                            {
                                // strAvisos collects save warnings by reference.
                                Motor.Compras.Documentos.Actualiza(objDoc, ref StrAvisos);

                                DaLog("Documento criado com sucesso: " + objDoc.Tipodoc + "/" + objDoc.Serie + " " + objDoc.NumDoc + " (Doc. Forn. : " + StrOrigem + ")");
                            }

                            catch (Exception E)
                            {

                                string strErro = "";

                                if (E.InnerException != null)
                                    strErro = Common.TrataErro(E.InnerException.Message);
                                else
                                    strErro = Common.TrataErro(E.Message);

                                DaLog("Ocorreu um erro na gravação do documento - " + strErro);

                            }

                        }
                    }
                }

            }
        }

        #endregion

        // Criar e editar produtos
        #region Métodos Artigos

        private int DaLinhaArtigo(CmpBEDocumentoCompra DocECF, string Artigo)
        {
            // Returns the 1-based position of the first line whose article equals Artigo ignoring
            // case, or 0 when none matches. Every line is counted, comment lines included, so
            // lines [A, comment, B] with Artigo "b" give 3.
            int numLinha = 0;

            foreach (CmpBELinhaDocumentoCompra linha in DocECF.Linhas)
            {
                numLinha++;

                // Case-insensitive comparison under the invariant culture.
                if (string.Equals(linha.Artigo, Artigo, StringComparison.InvariantCultureIgnoreCase))
                {
                    return numLinha;
                }
            }
            // Zero means not found, as a real position is never below 1.
            return 0;

        }

        /// <summary>
        /// Opens the product-creation window without waiting for it; each click opens a new one.
        /// </summary>
        private void BtnCriarProdutos_Click(object sender, EventArgs e)
        {
            // Motor and Plataforma are passed by reference, so FrmNewSKU can replace this form's
            // references.
            FrmNewSKU Novo = new FrmNewSKU(ref Motor, ref Plataforma);
            // Show is modeless, so this form stays usable while the new window is open.
            Novo.Activate();
            Novo.Show();
        }

        #endregion
    }
}
