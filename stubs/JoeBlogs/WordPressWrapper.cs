// Stand-in for the JoeBlogs WordPress XML-RPC client (not the real product): only the media upload
// the plug-in calls, done for real as an XML-RPC wp.uploadFile POST to the url given.
using System;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Xml;

namespace JoeBlogs
{
    public class MediaObject
    {
        public byte[] Bits { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
    }

    public class MediaObjectInfo
    {
        public string URL { get; set; }
    }

    public class WordPressWrapper
    {
        private readonly string url, user, password;

        public WordPressWrapper(string url, string user, string password)
        {
            this.url = url; this.user = user; this.password = password;
        }

        // wp.uploadFile(blog_id, username, password, {name, type, bits}) answers {id, file, url, type},
        // of which the plug-in reads only url; a fault answer throws with its faultString.
        public MediaObjectInfo NewMediaObject(MediaObject media)
        {
            string Texto(string v) => "<value><string>" + SecurityElement.Escape(v ?? "") + "</string></value>";
            string Membro(string nome, string valor) => "<member><name>" + nome + "</name>" + valor + "</member>";
            string pedido = "<?xml version=\"1.0\" encoding=\"utf-8\"?><methodCall><methodName>wp.uploadFile</methodName><params>"
                + "<param><value><int>1</int></value></param><param>" + Texto(user) + "</param><param>" + Texto(password) + "</param>"
                + "<param><value><struct>" + Membro("name", Texto(media.Name)) + Membro("type", Texto(media.Type))
                + Membro("bits", "<value><base64>" + Convert.ToBase64String(media.Bits ?? new byte[0]) + "</base64></value>")
                + "</struct></value></param></params></methodCall>";

            XmlDocument resposta = new XmlDocument();
            using (WebClient web = new WebClient())
            {
                web.Headers[HttpRequestHeader.ContentType] = "text/xml";
                resposta.Load(new MemoryStream(web.UploadData(url, "POST", Encoding.UTF8.GetBytes(pedido))));
            }

            string Campo(string caminho, string nome) =>
                resposta.SelectSingleNode(caminho + "/value/struct/member[name='" + nome + "']/value")?.InnerText;
            string erro = Campo("/methodResponse/fault", "faultString");
            if (erro != null) throw new Exception(erro);
            return new MediaObjectInfo { URL = Campo("/methodResponse/params/param", "url") };
        }
    }
}
