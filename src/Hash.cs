namespace Drarotro.Wordpress.Extensibility
{
    using System;
    using System.Text;

    /// <summary>
    /// Resumo SHA1 de um texto (UTF-8), em hexadecimal minúsculo.
    /// </summary>
    public class SHA1
    {
        private readonly string Mensagem;

        public SHA1(string message)
        {
            Mensagem = message;
        }

        public string GetHash()
        {
            using (var sha1 = System.Security.Cryptography.SHA1.Create())
                return BitConverter.ToString(sha1.ComputeHash(Encoding.UTF8.GetBytes(Mensagem))).Replace("-", "").ToLowerInvariant();
        }
    }

    /// <summary>
    /// Assinatura HMAC-SHA256 da mensagem com a chave, em Base64 (a forma da assinatura OAuth).
    /// </summary>
    public static class HMAC_SHA256
    {
        public static string HMAC(byte[] message, byte[] key)
        {
            using (var hmac = new System.Security.Cryptography.HMACSHA256(key))
                return Convert.ToBase64String(hmac.ComputeHash(message));
        }
    }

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
