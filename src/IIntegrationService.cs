/*
 * Declares a COM-visible interface that takes WordPress connection settings, an ErpBS100.ErpBS
 * engine, table names and flags, then runs ERP and intranet integrations, passing engine, platform
 * and Erros by ref.
 */
namespace Drarotro.Wordpress.Extensibility
{
    /// <summary>
    /// COM callers see members in declaration order, so reordering or changing signatures breaks
    /// existing ones.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface IIntegrationService
    {

        // Initializa Wordpress
        void Initialize(string URL, string Key, string Secret, string Username_Wordpress, string Password_Wordpress, ErpBS100.ErpBS Motor, string TabelaPVP, string TabelaPVPPromo, bool UtilizaIdiomas, bool IntegraStocks, bool IntegraTaxasIva);

        // Integra com ERP
        void IntegrateERP(ref ErpBS100.ErpBS Motor, ref StdPlatBS100.StdBSInterfPub Plataforma, string TipoDocEncomenda, string SerieDocEncomenda, ref string Erros);


        void DefineFTP(string FTPAddress, string FTPLogin, string FTPPassword, string FTPWebSite);

        // INTRANET
        void InitializeIntranet(string URL, string BDLojas, ErpBS100.ErpBS Motor, StdPlatBS100.StdBSInterfPub Plataforma);
        void IntegrateIntranet(ref ErpBS100.ErpBS Motor, ref StdPlatBS100.StdBSInterfPub Plataforma, ref string Erros);
    }
}
