/*
 * Loads the shop connection and order settings from the first row of TDU_ConfigWordpress into the
 * settings object shared through IntegrationService, and keeps the form's checkbox choices in
 * application Settings between sessions. Inicializa drives startup: Utils is prepared first, the
 * configuration dialog opens when no site URL is stored, then settings are loaded, the article
 * list is filled, the version is shown and the checkboxes are restored. The checkbox states are
 * saved when the form closes. DaLog sends each message both to Extensions.DaLogFx and to the top
 * of the on-screen log.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Drarotro.Wordpress;
using Drarotro.Wordpress.Extensibility;
using System.Reflection;
using StdBE100;
using ErpBS100;
using StdPlatBS100;
using System.Drawing.Text;
using BasBE100;
using InvBE100;
using System.Xml.Linq;
using IBasBS100;
using CmpBE100;
using IInvBS100;

namespace Drarotro.Wordpress.Extensibility
{
    public partial class FrmImportWordpress : Form
    {
        void DaDadosWordPress()
        {
            string Sql = "select * From TDU_ConfigWordpress ";
            StdBELista Dados = Motor.Consulta(Sql);
            Dados.NoInicio();
            // The form's field takes IntegrationService.clsDadosWordPress before any row is read,
            // so it refers to that object even when the table has no rows.
            clsDadosWordpress = IntegrationService.clsDadosWordPress;
            // Only the first row of TDU_ConfigWordpress is read, because the return inside the
            // loop exits after one pass. With no rows, every field keeps what IntegrationService
            // was given (Initialize, DefineFTP).
            while (!Dados.NoFim())
            {
                clsDadosWordpress.wordpress_url = Utils.FStr(Dados.Valor("CDU_SiteURL"));
                clsDadosWordpress.wordpress_key = Utils.FStr(Dados.Valor("CDU_WooCommerceKey"));
                clsDadosWordpress.wordpress_secret = Utils.FStr(Dados.Valor("CDU_WooCommerceSecret"));
                clsDadosWordpress.UserAdmin = Utils.FStr(Dados.Valor("CDU_LoginWordPress"));
                clsDadosWordpress.PasswordAdmin = Utils.FStr(Dados.Valor("CDU_PasswordWordPress"));
                clsDadosWordpress.TabelaPVP = Utils.FStr(Dados.Valor("CDU_TabelaPVP"));
                clsDadosWordpress.TabelaPVPPromo = Utils.FStr(Dados.Valor("CDU_TabelaPVPPromocao"));
                clsDadosWordpress.UtilizaIdiomas = Utils.FBool(Dados.Valor("CDU_UtilizaIdiomas"));
                clsDadosWordpress.IntegraStocks = Utils.FBool(Dados.Valor("CDU_IntegraStocks"));
                clsDadosWordpress.IntegraTaxasIva = Utils.FBool(Dados.Valor("CDU_IntegraTaxasIva"));
                clsDadosWordpress.TipoDoc = Utils.FStr(Dados.Valor("CDU_TipoDocEncomenda"));
                clsDadosWordpress.SerieDoc = Utils.FStr(Dados.Valor("CDU_SerieDocEncomenda"));
                // The API value comes from the form's own wordpress_API, not from the table.
                clsDadosWordpress.wordpress_API = wordpress_API;
                return;
            }
        }

        private void Inicializa()
        {
            // Utils must be given the Motor first, because the query on the next lines goes
            // through Utils.
            Utils.Inicializa(Motor);
            Utils.CriaCamposBD();

            String Valor = Utils.DaValorAtributo("select CDU_SiteURL as Result from TDU_ConfigWordpress");
            // An empty site URL means nothing is configured yet, so the configuration dialog is
            // shown modally and blocks until it closes; anything it stores is then read by
            // DaDadosWordPress.
            if (Valor == "")
            {
                FrmConfigWordpress frmConfigWordpress = new FrmConfigWordpress(ref Motor, ref Plataforma );
                frmConfigWordpress.Activate();
                frmConfigWordpress.BringToFront();
                frmConfigWordpress.ShowDialog();
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here.
                frmConfigWordpress.Dispose();
            }
            DaDadosWordPress();
            CarregaLista("Artigos");
            var version = Assembly.GetExecutingAssembly().GetName().Version;

            LblVersao.Text = string.Format(" - Ver.: {0} -  ", version.Major + "." + version.Minor + "." + version.Build);

            // The saved checkbox states are applied last, after the list has been loaded.
            CarregaDefinicoes();
        }

        private void CarregaDefinicoes()
        {
            ChkArtigos.Checked = Drarotro.Wordpress.Extensibility.Properties.Settings.Default.SetChkArtigos;
            ChkArtigosDescricao.Checked = Drarotro.Wordpress.Extensibility.Properties.Settings.Default.SetChkArtigosDescricao;
            ChkArtigosPrecos.Checked = Drarotro.Wordpress.Extensibility.Properties.Settings.Default.SetChkArtigosPrecos;
            ChkFamilias.Checked = Drarotro.Wordpress.Extensibility.Properties.Settings.Default.SetChkFamilias;
            ChkMarcas.Checked = Drarotro.Wordpress.Extensibility.Properties.Settings.Default.SetChkMarcas;
            ChkClientes.Checked = Drarotro.Wordpress.Extensibility.Properties.Settings.Default.SetChkClientes;
            ChkEncomendas.Checked = Drarotro.Wordpress.Extensibility.Properties.Settings.Default.SetChkEncomendas;
            ChkEncomendasFechadas.Checked = Drarotro.Wordpress.Extensibility.Properties.Settings.Default.SetChkEncomendasFechadas;
            ChkArtigosRascunho.Checked = Drarotro.Wordpress.Extensibility.Properties.Settings.Default.SetChkArtigosRascunho;

        }

        private void GravaDefinicoes()
        {
            Drarotro.Wordpress.Extensibility.Properties.Settings.Default.SetChkArtigos = ChkArtigos.Checked;
            Drarotro.Wordpress.Extensibility.Properties.Settings.Default.SetChkArtigosDescricao = ChkArtigosDescricao.Checked;
            Drarotro.Wordpress.Extensibility.Properties.Settings.Default.SetChkArtigosPrecos = ChkArtigosPrecos.Checked;
            Drarotro.Wordpress.Extensibility.Properties.Settings.Default.SetChkFamilias = ChkFamilias.Checked;
            Drarotro.Wordpress.Extensibility.Properties.Settings.Default.SetChkMarcas = ChkMarcas.Checked;
            Drarotro.Wordpress.Extensibility.Properties.Settings.Default.SetChkClientes = ChkClientes.Checked;
            Drarotro.Wordpress.Extensibility.Properties.Settings.Default.SetChkEncomendas = ChkEncomendas.Checked;
            Drarotro.Wordpress.Extensibility.Properties.Settings.Default.SetChkArtigosRascunho = ChkArtigosRascunho.Checked;
            Drarotro.Wordpress.Extensibility.Properties.Settings.Default.SetChkEncomendasFechadas = ChkEncomendasFechadas.Checked;

            // Save writes the values to disk; without it the assignments above last only until the
            // program exits.
            Drarotro.Wordpress.Extensibility.Properties.Settings.Default.Save();

        }

        private void FrmImportWordpress_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Choices are saved on every close of the form, so the next Inicializa restores them
            // through CarregaDefinicoes.
            GravaDefinicoes();
        }
        private void DaLog(string Texto)
        {
            Extensions.DaLogFx(Texto);
            // New entries go at the top with a short time stamp, so the newest message is shown
            // first, e.g. "14:05 - text" above the older lines.
            TxtLog.Text = DateTime.Now.ToShortTimeString() + " - " + Texto + Environment.NewLine + TxtLog.Text;
        }

        /// <summary>
        /// Strips every carriage return, line feed and tab without putting a space in their place:
        /// "a\r\nb\tc" becomes "abc".
        /// </summary>
        public string Transform(string data)
        {
            string ret = data;
            ret = ret.Replace("\r", "");
            ret = ret.Replace("\n", "");
            ret = ret.Replace("\t", ""); 

            return ret;

        }

    }

}
