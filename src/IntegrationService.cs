/*
 * The ERP creates IntegrationService through COM and calls it in two pairs: Initialize and
 * DefineFTP, then IntegrateERP, for the store; InitializeIntranet, then IntegrateIntranet, for the
 * intranet. Store settings go into one static Wordpress instance shared by every instance in the
 * process. The intranet address and database live in the instance itself, so IntegrateIntranet
 * must run on the same object that received InitializeIntranet. Each Integrate method opens a
 * modal window and, instead of throwing back across COM, appends any exception message to the
 * caller's Erros.
 */
namespace Drarotro.Wordpress.Extensibility
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A classe que o ERP cria por COM: guarda os dados da loja, do FTP e da intranet e abre as janelas de integração.
    /// </summary>
    [ComVisible(true)]
    [Guid(Guids.ServiceIntegration)]
    [ClassInterface(ClassInterfaceType.None)]
    public class IntegrationService : IIntegrationService
    {
        // Dados da loja e do FTP dados pelo ERP (Initialize e DefineFTP); a janela da loja parte deles.
        public static Globals.Wordpress clsDadosWordPress = new Globals.Wordpress();

        /// <summary>
        /// Both fields stay null until InitializeIntranet runs; IntegrateIntranet passes whatever
        /// they hold to the window.
        /// </summary>
        private string UrlIntranet;
        private string BDLojas;

        /// <summary>
        /// Each call overwrites the store fields; the FTP fields and the document type and series
        /// are left as they were.
        /// </summary>
        public void Initialize(string URL, string Key, string Secret, string Username_Wordpress, string Password_Wordpress, ErpBS100.ErpBS Motor, string TabelaPVP, string TabelaPVPPromo, bool UtilizaIdiomas, bool IntegraStocks, bool IntegraTaxasIva)
        {
            clsDadosWordPress.wordpress_url = URL;
            clsDadosWordPress.wordpress_key = Key;
            clsDadosWordPress.wordpress_secret = Secret;
            clsDadosWordPress.UserAdmin = Username_Wordpress;
            clsDadosWordPress.PasswordAdmin = Password_Wordpress;
            clsDadosWordPress.TabelaPVP = TabelaPVP;
            clsDadosWordPress.TabelaPVPPromo = TabelaPVPPromo;
            clsDadosWordPress.UtilizaIdiomas = UtilizaIdiomas;
            clsDadosWordPress.IntegraStocks = IntegraStocks;
            clsDadosWordPress.IntegraTaxasIva = IntegraTaxasIva;
        }

        public void DefineFTP(string FTPAddress, string FTPLogin, string FTPPassword, string FTPWebSite)
        {
            clsDadosWordPress.FTPAddress = FTPAddress;
            clsDadosWordPress.FTPLogin = FTPLogin;
            clsDadosWordPress.FTPPassword = FTPPassword;
            clsDadosWordPress.FTPWebSite = FTPWebSite;
        }

        /// <summary>
        /// TipoDoc and SerieDoc are stored before the window opens so that it finds them; using
        /// disposes the window once ShowDialog returns.
        /// </summary>
        public void IntegrateERP(ref ErpBS100.ErpBS Motor, ref StdPlatBS100.StdBSInterfPub Plataforma, string TipoDocEncomenda, string SerieDocEncomenda, ref string Erros)
        {
            try
            {
                clsDadosWordPress.TipoDoc = TipoDocEncomenda;
                clsDadosWordPress.SerieDoc = SerieDocEncomenda;
                using (FrmImportWordpress Janela = new FrmImportWordpress(Motor, Plataforma))
                    Janela.ShowDialog();
            }
            catch (Exception Ex)
            {
                // The message is added to whatever Erros already holds, so a reused string also
                // keeps earlier errors.
                Erros += Ex.Message;
            }
        }

        /// <summary>
        /// Motor and Plataforma are not kept; IntegrateIntranet uses the ones passed to it.
        /// </summary>
        public void InitializeIntranet(string URL, string BDLojas, ErpBS100.ErpBS Motor, StdPlatBS100.StdBSInterfPub Plataforma)
        {
            UrlIntranet = URL;
            this.BDLojas = BDLojas;
        }

        public void IntegrateIntranet(ref ErpBS100.ErpBS Motor, ref StdPlatBS100.StdBSInterfPub Plataforma, ref string Erros)
        {
            try
            {
                using (FrmIntegrateIntranet Janela = new FrmIntegrateIntranet(UrlIntranet, BDLojas, Motor, Plataforma))
                    Janela.ShowDialog();
            }
            catch (Exception Ex)
            {
                Erros += Ex.Message;
            }
        }
    }
}
