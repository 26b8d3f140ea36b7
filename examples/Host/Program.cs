using System;
using System.Configuration;
using Drarotro.Wordpress.Extensibility;
using ErpBS100;
using StdPlatBS100;

// O papel do ERP: abre a empresa (a base de dados), cria a plataforma e chama o plug-in como o ERP o chama.
// Uso: Host.exe loja|intranet   (valores no Host.exe.config)
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var Cfg = ConfigurationManager.AppSettings;
        ErpBS Motor = new ErpBS(Cfg["BaseDados"]);
        StdBSInterfPub Plataforma = new StdBSInterfPub(Motor);
        IIntegrationService Servico = new IntegrationService();
        string Erros = "";

        if (args.Length > 0 && args[0] == "intranet")
        {
            Servico.InitializeIntranet(Cfg["UrlIntranet"], Cfg["BDLojas"], Motor, Plataforma);
            Servico.IntegrateIntranet(ref Motor, ref Plataforma, ref Erros);
        }
        else
        {
            Servico.Initialize(Cfg["UrlLoja"], Cfg["ChaveLoja"], Cfg["SegredoLoja"], Cfg["UtilizadorWordpress"], Cfg["PasswordWordpress"], Motor, "PVP1", "PVP1", false, true, true);
            Servico.DefineFTP(Cfg["FTPEndereco"], Cfg["FTPUtilizador"], Cfg["FTPPassword"], Cfg["FTPSite"]);
            Servico.IntegrateERP(ref Motor, ref Plataforma, Cfg["TipoDocEncomenda"], Cfg["SerieDocEncomenda"], ref Erros);
        }
        if (Erros.Length > 0) Console.Error.WriteLine(Erros);
        Motor.FechaEmpresa();
    }
}
