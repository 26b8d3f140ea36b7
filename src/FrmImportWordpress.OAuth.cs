using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Drarotro.Wordpress.Extensibility
{
    public partial class FrmImportWordpress : Form
    {
        /// <summary>
        /// Devolve o endpoint com os parâmetros do pedido. Em http acrescenta a assinatura OAuth 1.0a
        /// (HMAC-SHA256, chave = segredo + "&amp;") que a API da loja exige; em https a autenticação
        /// vai nas credenciais do pedido.
        /// </summary>
        private string GetOAuthEndPoint(string method, string endpoint, Dictionary<string, string> parms)
        {
            var Parametros = new SortedDictionary<string, string>(StringComparer.Ordinal);
            if (parms != null)
                foreach (var Par in parms) Parametros[Uri.EscapeDataString(Par.Key)] = Uri.EscapeDataString(Par.Value);

            if (!clsDadosWordpress.wordpress_url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                Parametros["oauth_consumer_key"] = Uri.EscapeDataString(clsDadosWordpress.wordpress_key);
                Parametros["oauth_nonce"] = GetSHA1(GetUnixTime(true));
                Parametros["oauth_signature_method"] = "HMAC-SHA256";
                Parametros["oauth_timestamp"] = GetUnixTime(false);

                string Query = string.Join("&", Parametros.Select(p => p.Key + "=" + p.Value));
                string Base = method.ToUpper() + "&" + Uri.EscapeDataString(clsDadosWordpress.wordpress_url + endpoint) + "&" + Uri.EscapeDataString(Query);
                Parametros["oauth_signature"] = Uri.EscapeDataString(GetSHA256(clsDadosWordpress.wordpress_secret + "&", Base));
            }
            return Parametros.Count == 0 ? endpoint : endpoint + "?" + string.Join("&", Parametros.Select(p => p.Key + "=" + p.Value));
        }
    }
}
