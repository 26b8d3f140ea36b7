namespace Drarotro.Wordpress.Extensibility
{
    using System;

    /// <summary>
    /// Registo do plug-in em ficheiro (Drarotro.Wordpress.log na pasta temporária).
    /// </summary>
    public static class Extensions
    {
        public static string FicheiroLog = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Drarotro.Wordpress.log");

        public static void DaLogFx(string Texto)
        {
            try
            {
                System.IO.File.AppendAllText(FicheiroLog, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " - " + Texto + Environment.NewLine);
            }
            catch (Exception)
            {
                // O registo em ficheiro nunca interrompe a integração.
            }
        }
    }
}
